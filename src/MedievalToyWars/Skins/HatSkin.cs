/*
 * Serializable record of a hat's two sprite ids. SpriteId is the one HatReceiver applies in play,
 * and each id is read through a get-only property hidden from the inspector.
 */
using FullInspector;
using System;
using UnityEngine;

namespace peldador.MedievalToyWars.Skins
{
	/// <summary>
	/// Represents all graphical data for hats.
	/// </summary>
	[Serializable()]
	public class HatSkin
	{
		[SerializeField]
		private int _spriteId;

		[SerializeField]
		private int _storeSpriteId;

		[HideInInspector]
		public int SpriteId
		{
			get
			{
				return _spriteId;
			}
		}

		[HideInInspector]
		public int StoreSpriteId
		{
			get
			{
				return _storeSpriteId;
			}
		}
	}
}
