using System;
using UnityEngine;

namespace peldador.NewToyWars.Map
{
    /// <summary>
    /// A map element's object, shown while the element is visible. Its pending animations
    /// (MapUnlocker's Show and Unlock) play as the animator's clips of the same names.
    /// </summary>
    [RequireComponent(typeof(tk2dSpriteAnimator))]
    public class MapElementShortcut : MonoBehaviour, IElementAnimationPlayer<string, MapElementIdentification>
    {
        [SerializeField]
        private string _identification;

        public MapElementIdentification Identification
        {
            get { return new MapElementIdentification(_identification); }
        }

        public void PrepareForPlayingMapElementAnimation(string firstAnimation)
        {
        }

        public bool PlayMapElementAnimation(string animation, Action dropHangUpHandler, int remainingNumberOfActions)
        {
            gameObject.SetActive(SaveManager.IsMapElementVisible(Identification));
            if (!gameObject.activeSelf)
            {
                return false;
            }
            GetComponent<tk2dSpriteAnimator>().Play(animation);
            return true;
        }

        public float GetMapElementPlayTime(string animation)
        {
            tk2dSpriteAnimationClip clip = GetComponent<tk2dSpriteAnimator>().GetClipByName(animation);
            return clip == null || clip.fps <= 0f || !gameObject.activeSelf ? 0f : clip.frames.Length / clip.fps;
        }
    }
}
