/*
 * Base for level characters with an inspector-set faction and an Alive or Dead state; Die marks
 * the character dead and raises OnDie with it.
 */
using peldador.NewToyWars.Attributes;
using UnityEngine;

namespace peldador.NewToyWars.Levels.Elements
{
	public abstract class Character : MonoBehaviour
	{
		public event CharacterHandler OnDie;

		private CharacterState _mCurrentCharacterState;

		[FactionList] [SerializeField]
		private int _faction;
		
		public int Faction
		{
			get { return _faction; }
		}

		public CharacterState CurrentCharacterState
		{
			get { return _mCurrentCharacterState; }
		}

		protected virtual void Awake()
		{
			_mCurrentCharacterState = CharacterState.Alive;
		}

		public void Die()
		{
			_mCurrentCharacterState = CharacterState.Dead;
			OnDie(this);
		}

		public delegate void CharacterHandler(Character characterIdentifier);
	}
}
