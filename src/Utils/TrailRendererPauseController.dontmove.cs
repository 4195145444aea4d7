/*
 * Pauses a trail by setting its TrailRenderer time to zero, and resumes it by restoring the time
 * that was read at construction.
 */
using UnityEngine;

namespace peldador.Utils
{
	public class TrailRendererPauseController
	{
		private TrailRenderer 	mTrailRenderer 	= null;
		private float 			mOriginalTime 	= 0.0f;
		
		private bool? _mIsPaused = false;
		
		public TrailRendererPauseController (TrailRenderer trailRenderer)
		{
			mTrailRenderer = trailRenderer;
			// This value is captured only once, so a resume overwrites any later change made
			// directly to the renderer's time.
			mOriginalTime = mTrailRenderer.time;
		}
		
		public bool IsPaused 
		{
			get { return this._mIsPaused ?? false;	}
			set	
			{
				this._mIsPaused = value;
				
				if (value)
				{
					mTrailRenderer.time = 0.0f;	
				}
				else 
				{
					mTrailRenderer.time = mOriginalTime;
				}
			}
		}
	}
}
