using UnityEngine;

namespace peldador.NewToyWars.Levels.TrajectoryDrawers
{
	/// <summary>
	/// The points of a shell's parabola over its first seconds of flight, and their length.
	/// </summary>
	public class TrajectoryPayload
	{
		private readonly Vector3[] mPoints;
		private readonly float mParaboleSize;

		public TrajectoryPayload(Vector3 start, Vector2 velocity, float gravity, float time, int segments)
		{
			mPoints = new Vector3[segments + 1];
			for (var i = 0; i <= segments; i++)
			{
				var t = time * i / segments;
				mPoints[i] = new Vector3(start.x + velocity.x * t, start.y + velocity.y * t - 0.5f * gravity * t * t, start.z);
				if (i > 0)
				{
					mParaboleSize += Vector3.Distance(mPoints[i - 1], mPoints[i]);
				}
			}
		}

		public Vector3[] Points
		{
			get { return mPoints; }
		}

		/// <summary>
		/// The drawn length along the curve.
		/// </summary>
		public float ParaboleSize
		{
			get { return mParaboleSize; }
		}
	}
}
