/*
 * Drives a druid character tied to a DruidCube. It shares one group color with the cube and with
 * any DruidCubeEffect below it, and starts its idle clip through the RandomTimeActionMaker. When
 * it explodes, it sets the cube falling, plays its dying clip, turns off its particles and plays a
 * death sound.
 */
using UnityEngine;
using peldador.MedievalToyWars.Effects;
using peldador.Utils;
using peldador.Utils.Animations;

namespace peldador.MedievalToyWars.Levels.Elements
{
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(RandomTimeActionMaker))]
	public class Druid : StaticCharacter
	{
		[SerializeField]
		private DruidCube _cube;
		
		[SerializeField]
		private Color _groupColor = Color.white;
		
		private Animator mAnimator;
		
		/// <summary>
		/// Setting the color pushes it at once to the child effect and to the cube. Start and
		/// OnValidate do the same for the serialized value, so inspector edits also show in the
		/// editor.
		/// </summary>
		public Color GroupColor
		{
			get { return _groupColor; }
			set
			{
				_groupColor = value;
				UpdateColors();
			}
		}
		
		protected override void Awake()
		{
			base.Awake();
			mAnimator = GetComponent<Animator>();
			
			var actionMaker = GetComponent<RandomTimeActionMaker>();
			// The idle clip is played when the random-time action maker fires, at the level's start.
			actionMaker.DoActionDelegate = PlayStartAnimation;
		}
		
		private void PlayStartAnimation()
		{
			mAnimator.Play(DruidAnimations.DruidIdle.ToString());
		}
		
		private void UpdateColors()
		{
			var effect = GetComponentInChildren<DruidCubeEffect>();
			if(effect != null)
			{
				effect.Color = _groupColor;
			}
			if (_cube != null)
			{
				_cube.Color = _groupColor;
			}
		}
		
		private void Start()
		{
			UpdateColors();
		}
		
		private void OnValidate()
		{
			UpdateColors();
		}
		
		protected override void OnExplode(Vector3 point, float radius)
		{
			base.OnExplode(point, radius);
			_cube.TryBeginFalling();
			mAnimator.Play(DruidAnimations.DruidDying.ToString());
			GetComponentsInChildren<ParticleSystem>().ForEach(particleSystem => particleSystem.gameObject.SetActive(false));
			SoundController.PlayDeathSound(this);
		}
	}
}
