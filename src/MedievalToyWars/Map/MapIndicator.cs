using UnityEngine;

namespace peldador.MedievalToyWars.Map
{
    /// <summary>
    /// Points at a target on the map: hidden while the target is in the main camera's view, else
    /// at the view's edge towards it.
    /// </summary>
    public class MapIndicator : MonoBehaviour
    {
        [SerializeField]
        private tk2dBaseSprite _icon;

        /// <summary>
        /// Distance kept from the view's edges.
        /// </summary>
        [SerializeField]
        private float _margin = 0.5f;

        private Renderer mTarget;

        public void BeginTrack(Renderer target, MapIndicatorType type)
        {
            mTarget = target;
            _icon.SetSprite(type.ToString());
            LateUpdate();
        }

        private void LateUpdate()
        {
            Camera mapCamera = Camera.main;
            if (mTarget == null || mapCamera == null)
            {
                return;
            }
            Vector3 center = mapCamera.transform.position;
            float halfHeight = mapCamera.orthographicSize;
            float halfWidth = halfHeight * mapCamera.aspect;
            Vector3 target = mTarget.transform.position;
            bool inView = Mathf.Abs(target.x - center.x) <= halfWidth && Mathf.Abs(target.y - center.y) <= halfHeight;
            _icon.gameObject.SetActive(!inView);
            if (!inView)
            {
                transform.position = new Vector3(
                    Mathf.Clamp(target.x, center.x - halfWidth + _margin, center.x + halfWidth - _margin),
                    Mathf.Clamp(target.y, center.y - halfHeight + _margin, center.y + halfHeight - _margin),
                    transform.position.z);
            }
        }
    }
}
