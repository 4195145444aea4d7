using UnityEngine;

namespace peldador.MedievalToyWars.InterfaceElements
{
	/// <summary>
	/// A hand pointing at something to tap: it fades in, then taps in place (down and back up)
	/// until it fades out, and is then hidden.
	/// </summary>
	public class TutorialHand : MonoBehaviour
	{
		/// <summary>
		/// How far down the hand moves on each tap.
		/// </summary>
		private const float TAP_DEPTH = 0.03f;

		private TutorialHandAnimation mAnimation;
		private bool mIsAnimating;
		private float mPhaseTime;
		private float mElapsed;
		private float mTapTime;
		private Vector3 mRestPosition;
		private bool mHasRestPosition;

		public TutorialHandAnimation Animation
		{
			get { return mAnimation; }
		}

		/// <summary>
		/// Fades in over fadeInTime, then taps once every tapTime seconds.
		/// </summary>
		public void SetIndicatingAnimation(float fadeInTime, float tapTime)
		{
			Recover();
			mTapTime = tapTime;
			StartPhase(TutorialHandAnimation.FadingIn, fadeInTime);
			SetAlpha(0f);
		}

		/// <summary>
		/// Back to its place at full alpha, still.
		/// </summary>
		public void Recover()
		{
			if (!mHasRestPosition)
			{
				mRestPosition = transform.localPosition;
				mHasRestPosition = true;
			}
			mIsAnimating = false;
			transform.localPosition = mRestPosition;
			SetAlpha(1f);
		}

		public void SetFadingOutAnimation(float fadeOutTime)
		{
			StartPhase(TutorialHandAnimation.FadingOut, fadeOutTime);
		}

		private void StartPhase(TutorialHandAnimation animation, float time)
		{
			mAnimation = animation;
			mPhaseTime = time;
			mElapsed = 0f;
			mIsAnimating = true;
		}

		private void Update()
		{
			if (!mIsAnimating)
			{
				return;
			}
			mElapsed += Time.deltaTime;
			switch (mAnimation)
			{
				case TutorialHandAnimation.FadingIn:
					SetAlpha(Mathf.Clamp01(mElapsed / mPhaseTime));
					if (mElapsed >= mPhaseTime)
					{
						StartPhase(TutorialHandAnimation.Indicating, mTapTime);
					}
					break;

				case TutorialHandAnimation.Indicating:
					float depth = Mathf.PingPong(mElapsed * 2f / mPhaseTime, 1f) * TAP_DEPTH;
					transform.localPosition = new Vector3(mRestPosition.x, mRestPosition.y - depth, mRestPosition.z);
					break;

				case TutorialHandAnimation.FadingOut:
					SetAlpha(1f - Mathf.Clamp01(mElapsed / mPhaseTime));
					if (mElapsed >= mPhaseTime)
					{
						mIsAnimating = false;
						gameObject.SetActive(false);
					}
					break;
			}
		}

		private void SetAlpha(float alpha)
		{
			foreach (tk2dBaseSprite sprite in GetComponentsInChildren<tk2dBaseSprite>(true))
			{
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
			}
		}
	}
}
