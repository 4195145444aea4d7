/*
 * Blinks a forest eye on a random schedule. The Opening clip is followed after a short delay by
 * Closing, and after Closing the sprite stays hidden until the next timed opening. Delays run on
 * GameTimeScheduler, follow the pause state of the PausableBehaviour that must be on the same
 * object, and are stopped in OnDestroy.
 */
using System;
using UnityEngine;
using peldador.Utils;
using peldador.Utils.Pause;

namespace peldador.MedievalToyWars.Levels.Elements
{
	public class ForestEye : MonoBehaviour
	{
		private tk2dSpriteAnimator mAnimator;
		private SchedulePayload mOpenPayload;
		private SchedulePayload mClosePayload;
		private float mEyeOpenFirstTime;
		private float mEyeOpenNormalTime;
		private float mEyeCloseTime;
		private bool mIsForTheFirstTimeOpening;
		
		private void Awake()
		{
			mAnimator = GetComponent<tk2dSpriteAnimator>();
			mAnimator.AnimationCompleted = OnAnimationCompleted;
			var pausableBehaviour = GetComponent<PausableBehaviour>();
			pausableBehaviour.PauseStateChanged += OnPauseStateChanged;
			// The delays are drawn once and reused for every cycle. With 85% chance the eye starts
			// hidden and first opens after a delay of 0 to 40; otherwise it starts with a closing
			// 1 to 3 away, and later openings wait 20 to 40.
			var chance = UnityEngine.Random.Range(0f, 1f);
			mEyeOpenFirstTime = UnityEngine.Random.Range(0f, 40f);
			mEyeOpenNormalTime = UnityEngine.Random.Range(20F, 40F);
			mEyeCloseTime = UnityEngine.Random.Range(1f, 3f);
			
			if(chance <= 0.85f)
			{
				mIsForTheFirstTimeOpening = true;
				ScheduleEyeOpening();
			}
			else
			{
				mIsForTheFirstTimeOpening = false;
				ScheduleEyeClosing();
			}
		}
		
		private void OnPauseStateChanged(PausableBehaviour pausableBehaviour)
		{
			if(mOpenPayload != null)
			{
				mOpenPayload.Paused = pausableBehaviour.IsPaused;
			}
			if(mClosePayload != null)
			{
				mClosePayload.Paused = pausableBehaviour.IsPaused;
			}
		}
		
		/// <summary>
		/// The completion callback links the two clips into a loop, and each finished clip
		/// schedules the other one.
		/// </summary>
		private void OnAnimationCompleted(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
		{
			if(clip.name.Equals(ForestEyeAnimations.Closing.ToString()))
			{
				ScheduleEyeOpening();
			}
			else if(clip.name.Equals(ForestEyeAnimations.Opening.ToString()))
			{
				ScheduleEyeClosing();
			}
		}
		
		private void ScheduleEyeOpening()
		{
			mAnimator.renderer.enabled = false;
			var time = mIsForTheFirstTimeOpening ? mEyeOpenFirstTime : mEyeOpenNormalTime;
			mOpenPayload = GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, ()=>
			{
				// Cleared inside the callback, so only the very first opening uses the first-time
				// delay.
				mIsForTheFirstTimeOpening = false;
				mAnimator.renderer.enabled = true;
				mAnimator.Play(ForestEyeAnimations.Opening.ToString());
			}, 1, time);
		}
		
		private void ScheduleEyeClosing()
		{
			mClosePayload = GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, ()=>
			{ 
				mAnimator.Play(ForestEyeAnimations.Closing.ToString());
			}, 1, mEyeCloseTime);
		}
		
		private void OnDestroy()
		{
			if(mOpenPayload != null)
			{
				mOpenPayload.Stop();
			}
			if(mClosePayload != null)
			{
				mClosePayload.Stop();
			}
		}
	}
}
