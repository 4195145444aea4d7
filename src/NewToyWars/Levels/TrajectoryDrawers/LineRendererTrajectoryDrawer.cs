/*
 * Draws the trajectory payload's points as a LineRenderer polyline of constant width, choosing the
 * available or unavailable colour pair on each call from canShoot. Clear empties and disables the
 * renderer, and Draw enables it again. Width and colours are serialized and can also be set from
 * code; new values take effect on the next Draw.
 */
using UnityEngine;

namespace peldador.NewToyWars.Levels.TrajectoryDrawers
{
	/// <summary>
	/// Draws the aimed parabola with a LineRenderer, in the available colours while a shot can be
	/// fired and in the unavailable ones otherwise.
	/// </summary>
	[RequireComponent(typeof(LineRenderer))]
	public class LineRendererTrajectoryDrawer : MonoBehaviour
	{
		[SerializeField]
		private float _startingWidth = 0.05f;
		[SerializeField]
		private Color _startColorAvailable = Color.white;
		[SerializeField]
		private Color _endColorAvailable = Color.white;
		[SerializeField]
		private Color _startColorUnavailable = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		/// <summary>
		/// The unavailable defaults are half grey, fading from half alpha at the start of the line
		/// to zero alpha at the end.
		/// </summary>
		[SerializeField]
		private Color _endColorUnavailable = new Color(0.5f, 0.5f, 0.5f, 0f);

		private LineRenderer mLineRenderer;

		public LineRenderer LineRenderer
		{
			get
			{
				// Cached on first access, so repeated draws skip the component lookup;
				// RequireComponent keeps a LineRenderer present.
				if (mLineRenderer == null)
				{
					mLineRenderer = GetComponent<LineRenderer>();
				}
				return mLineRenderer;
			}
		}

		public Material Material
		{
			get { return LineRenderer.material; }
		}

		public float StartingWidth
		{
			get { return _startingWidth; }
			set { _startingWidth = value; }
		}

		public Color StartColorAvailable
		{
			set { _startColorAvailable = value; }
		}

		public Color EndColorAvailable
		{
			set { _endColorAvailable = value; }
		}

		public virtual void Draw(TrajectoryPayload trajectoryPayload, bool canShoot)
		{
			var lPoints = trajectoryPayload.Points;
			LineRenderer.enabled = true;
			// The vertex count is reset to the payload's length on every call, so a shorter
			// trajectory leaves no vertices from the previous one.
			LineRenderer.SetVertexCount(lPoints.Length);
			for (var i = 0; i < lPoints.Length; i++)
			{
				LineRenderer.SetPosition(i, lPoints[i]);
			}
			// The same width is used at both ends, so the line never tapers.
			LineRenderer.SetWidth(_startingWidth, _startingWidth);
			if (canShoot)
			{
				LineRenderer.SetColors(_startColorAvailable, _endColorAvailable);
			}
			else
			{
				LineRenderer.SetColors(_startColorUnavailable, _endColorUnavailable);
			}
		}

		/// <summary>
		/// Hides the line until the next Draw.
		/// </summary>
		public void Clear()
		{
			LineRenderer.SetVertexCount(0);
			LineRenderer.enabled = false;
		}
	}
}
