/*
 * Cycles a material's main texture through an array at a set rate, wrapping round. The material,
 * textures and rate come through write-only properties before Play, which shows the first texture
 * at once. Update advances by elapsed time, and Stop holds the current texture.
 */
using UnityEngine;

namespace peldador.Utils.MaterialImprovements
{
	/// <summary>
	/// Loops a material's main texture through a collection of textures.
	/// </summary>
	public class TextureCollectionMaterialAnimator : MonoBehaviour
	{
		private float mFramesPerSecond;
		private Material mTargetMaterial;
		private Texture[] mTextures;
		private bool mIsAnimationRunning;
		private float mFrameTime;
		private int mFrame;

		public float FramesPerSecond
		{
			set { mFramesPerSecond = value; }
		}

		public bool IsAnimationRunning
		{
			get { return mIsAnimationRunning; }
		}

		public Material TargetMaterial
		{
			set { mTargetMaterial = value; }
		}

		public Texture[] Textures
		{
			set { mTextures = value; }
		}

		/// <summary>
		/// Starts from the first texture.
		/// </summary>
		public void Play()
		{
			mFrame = 0;
			mFrameTime = 0f;
			mIsAnimationRunning = true;
			ShowFrame();
		}

		public void Stop()
		{
			mIsAnimationRunning = false;
		}

		private void Update()
		{
			if (!mIsAnimationRunning || mFramesPerSecond <= 0f || mTextures == null || mTextures.Length == 0)
			{
				return;
			}

			mFrameTime += Time.deltaTime;
			var lFrameDuration = 1f / mFramesPerSecond;
			// Every whole frame elapsed is skipped: at 10 fps a 0.25 s frame advances two textures
			// and carries 0.05 s.
			while (mFrameTime >= lFrameDuration)
			{
				mFrameTime -= lFrameDuration;
				mFrame = (mFrame + 1) % mTextures.Length;
			}
			ShowFrame();
		}

		private void ShowFrame()
		{
			if (mTargetMaterial != null && mTextures != null && mTextures.Length > 0)
			{
				// A null material or an empty array skips the swap without error.
				mTargetMaterial.mainTexture = mTextures[mFrame];
			}
		}
	}
}
