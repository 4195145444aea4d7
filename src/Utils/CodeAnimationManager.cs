using System.Collections.Generic;
using UnityEngine;

namespace peldador.Utils
{
	/// <summary>
	/// Runs the code animations each frame, on an object that outlives scenes.
	/// </summary>
	public class CodeAnimationManager
	{
		private static CodeAnimationManager _sInstance;

		private readonly List<AbstractCodeAnimation> mActiveAnimations = new List<AbstractCodeAnimation>();
		private readonly HashSet<AbstractCodeAnimation> mPausedAnimations = new HashSet<AbstractCodeAnimation>();
		private GameObjectBridgeBehaviour mBridge;

		public static CodeAnimationManager Instance
		{
			get
			{
				if (_sInstance == null)
				{
					_sInstance = new CodeAnimationManager();
				}
				_sInstance.EnsureBridge();
				return _sInstance;
			}
		}

		private void EnsureBridge()
		{
			if (mBridge == null)
			{
				var lGameObject = new GameObject("CodeAnimationManager");
				Object.DontDestroyOnLoad(lGameObject);
				mBridge = lGameObject.AddComponent<GameObjectBridgeBehaviour>();
				mBridge.Initialize(Update);
			}
		}

		/// <summary>
		/// Starts the animation from its start value on the targets; an active one restarts.
		/// onlyWhileVisible is not used.
		/// </summary>
		public void ActivateAnimation(AbstractCodeAnimation animation, object[] targets, bool onlyWhileVisible)
		{
			mPausedAnimations.Remove(animation);
			if (!mActiveAnimations.Contains(animation))
			{
				mActiveAnimations.Add(animation);
			}
			animation.Begin(targets);
		}

		public void PauseAnimation(AbstractCodeAnimation animation)
		{
			if (mActiveAnimations.Contains(animation))
			{
				mPausedAnimations.Add(animation);
			}
		}

		public void ResumeAnimation(AbstractCodeAnimation animation)
		{
			mPausedAnimations.Remove(animation);
		}

		/// <summary>
		/// Does nothing for an animation that is not active.
		/// </summary>
		public void StopAndRemoveAnimation(AbstractCodeAnimation animation)
		{
			mActiveAnimations.Remove(animation);
			mPausedAnimations.Remove(animation);
		}

		private void Update(float deltaTime)
		{
			foreach (var lAnimation in mActiveAnimations.ToArray())
			{
				// An earlier handler of this frame may have stopped or paused it.
				if (!mActiveAnimations.Contains(lAnimation) || mPausedAnimations.Contains(lAnimation))
				{
					continue;
				}
				if (lAnimation.Advance(deltaTime))
				{
					mActiveAnimations.Remove(lAnimation);
					lAnimation.RaiseAnimationEnded();
				}
			}
		}
	}
}
