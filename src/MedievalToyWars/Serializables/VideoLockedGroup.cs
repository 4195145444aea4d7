/*
 * A Group that adds one serialized level index, set only through serialization and read through a
 * get-only property.
 */
using UnityEngine;
using peldador.NewToyWars.Serializables;

namespace peldador.MedievalToyWars.Serializables
{
	public class VideoLockedGroup : Group
	{
		[SerializeField]
		private int _lockedLevelIndex;

		public VideoLockedGroup()
		{
		}

		public int LockedLevelIndex
		{
			get
			{
				return _lockedLevelIndex;
			}
		}
	}
}
