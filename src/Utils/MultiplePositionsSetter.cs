using System;
using UnityEngine;

namespace peldador.Utils
{
	/// <summary>
	/// Named groups of local positions for some objects; setting a group moves each object to its
	/// position in that group.
	/// </summary>
	public class MultiplePositionsSetter : MonoBehaviour
	{
		[Serializable]
		public class PositionedObject
		{
			public Transform target;
			public Vector3 localPosition;
		}

		[Serializable]
		public class PositionsGroup
		{
			public string name;
			public PositionedObject[] positions = new PositionedObject[0];
		}

		[SerializeField]
		private PositionsGroup[] _groups = new PositionsGroup[0];

		public void SetPositionsOfGroup(string groupName)
		{
			foreach (PositionsGroup group in _groups)
			{
				if (group.name != groupName)
				{
					continue;
				}
				foreach (PositionedObject positioned in group.positions)
				{
					positioned.target.localPosition = positioned.localPosition;
				}
			}
		}
	}
}
