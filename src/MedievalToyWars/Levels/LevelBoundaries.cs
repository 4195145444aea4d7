using peldador.Utils;
using UnityEngine;

namespace peldador.MedievalToyWars.Levels
{
	/// <summary>
	/// The level's ground and side edges, just outside the main camera's view, so every shell
	/// that leaves the view collides and ends.
	/// </summary>
	public class LevelBoundaries : MonoBehaviour
	{
		private const float THICKNESS = 1f;
		private const float DEPTH = 100f;

		private void Awake()
		{
			var camera = Camera.main;
			var size = camera.GetOrtographicDrawingSize();
			var centre = camera.transform.position;
			var height = size.y + 2 * THICKNESS;

			AddEdge("Ground", new Vector3(centre.x, centre.y - (size.y + THICKNESS) / 2, 0), new Vector3(size.x + 2 * THICKNESS, THICKNESS, DEPTH));
			AddEdge("LeftEdge", new Vector3(centre.x - (size.x + THICKNESS) / 2, centre.y + THICKNESS, 0), new Vector3(THICKNESS, height, DEPTH));
			AddEdge("RightEdge", new Vector3(centre.x + (size.x + THICKNESS) / 2, centre.y + THICKNESS, 0), new Vector3(THICKNESS, height, DEPTH));
		}

		private void AddEdge(string name, Vector3 position, Vector3 size)
		{
			var edge = new GameObject(name);
			edge.transform.parent = transform;
			edge.transform.position = position;
			edge.AddComponent<BoxCollider>().size = size;
		}
	}
}
