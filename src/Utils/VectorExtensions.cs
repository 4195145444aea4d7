using UnityEngine;

namespace peldador.Utils
{
	public static class VectorExtensions
	{
		public static float GetDistanceSquared(Vector2 v1, Vector2 v2)
		{
			// Skipping the square root makes this fit for comparing distances, for example (0,0)
			// to (3,4) gives 25.
			return Mathf.Pow(v1.x-v2.x,2.0f) + Mathf.Pow(v1.y-v2.y,2.0f);
		}

		public static float GetDistanceSquared(Vector3 v1, Vector3 v2)
		{
			return Mathf.Pow(v1.x-v2.x,2.0f) + Mathf.Pow(v1.y-v2.y,2.0f) + Mathf.Pow(v1.z-v2.z,2.0f);
		} 

		public static float GetAngle(this Vector2 vector)
		{
			float magnitude = Mathf.Sqrt(Mathf.Pow(vector.x, 2f) + Mathf.Pow(vector.y, 2f));
			// Acos returns 0 to pi only, so a vector below the x axis gets the negative angle; a zero
			// vector has no direction and gives 0.
			float angle = magnitude == 0f ? 0f : Mathf.Acos(vector.x / magnitude);
			return vector.y < 0 ? -angle : angle;
		}
	}
}
