using UnityEngine;
using System.Collections;
using FullInspector;
using System.Collections.Generic;

namespace peldador.MedievalToyWars.Serializables
{
	/// <summary>
	/// Serves as a basis for other classes that represent collections of Skins.
	/// </summary>
	/// <typeparam name="TSkin">The type of the skins.</typeparam>
	public abstract class Skins<TSkin> : BaseScriptableObject
	{
		/// <summary>
		/// Keyed by skin alias; the indexer and Contains look up the same keys, so aliases must be
		/// unique.
		/// </summary>
		[SerializeField]
		private Dictionary<string, TSkin> _skins = new Dictionary<string, TSkin>();

		protected Skins()
		{
		}

		public IEnumerable<string> GetAliases()
		{
			return _skins.Keys;
		}

		public TSkin this[string alias]
		{
			get
			{
				// Throws KeyNotFoundException for an unknown alias; call Contains first when the
				// alias may be missing.
				return _skins[alias];
			}
		}

		public bool Contains(string alias)
		{
			return _skins.ContainsKey(alias);
		}
	}
}
