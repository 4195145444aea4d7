/*
 * Serializable record of a cannon's graphics: two sprite ids and two 2D offsets, each stored in a
 * serialized private field and exposed through a get-only property hidden from the inspector.
 * CannonSkinReceiver reads the base sprite, bomb exit offset and turret offset from it.
 */
using FullInspector;
using System;
using UnityEngine;

namespace peldador.MedievalToyWars.Skins
{
	/// <summary>
	/// Represents the cannon graphics.
	/// </summary>
	[Serializable()]
	public class CannonSkin
	{
		[SerializeField]
		private int _storeSpriteId;

		[SerializeField]
		private int _baseSpriteId;

		[SerializeField]
		private Vector2 _bombExitOffset;

		[SerializeField]
		private Vector2 _turretOffset;

		[HideInInspector]
		public int StoreSpriteId
		{
			get
			{
				return _storeSpriteId;
			}
		}

		[HideInInspector]
		public int BaseSpriteId
		{
			get
			{
				return _baseSpriteId;
			}
		}

		[HideInInspector]
		public Vector2 BombExitOffset
		{
			get
			{
				return _bombExitOffset;
			}
		}

		[HideInInspector]
		public Vector2 TurretOffset
		{
			get
			{
				return _turretOffset;
			}
		}
	}
}
