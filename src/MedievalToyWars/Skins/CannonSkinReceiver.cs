/*
 * Once, on Start, reads the saved equipped cannon alias from SkinCentral, looks up its CannonSkin
 * in the cannon database and applies it to this object. It sets the base sprite id, copies the
 * bomb exit offset onto the required sibling Cannon, and moves the turret.
 */
using UnityEngine;
using peldador.NewToyWars.Levels.Elements;
using peldador.MedievalToyWars.Databases;

namespace peldador.MedievalToyWars.Skins
{
	/// <summary>
	/// Sets the actual cannon on the TK2D elements that constitute it
	/// </summary>
	[DisallowMultipleComponent]
	[RequireComponent(typeof(Cannon))]
	public class CannonSkinReceiver : MonoBehaviour
	{
		[SerializeField]
		private tk2dBaseSprite _base;

		[SerializeField]
		private Transform _turretTransform;

		private void Start()
		{
			string actualCannonAlias = SkinCentral.GetActualCannon();

			CannonSkin actualCannonSkin = CannonsDatabase.Instance.Entries[actualCannonAlias];

			_base.spriteId = actualCannonSkin.BaseSpriteId;

			Cannon cannon = GetComponent<Cannon>();
			cannon.BombExitOffset = actualCannonSkin.BombExitOffset;

			// Only x and y come from the skin; z is taken from the turret's current local
			// position, so a turret at z -1 stays at -1.
			_turretTransform.localPosition = new Vector3(actualCannonSkin.TurretOffset.x, actualCannonSkin.TurretOffset.y, _turretTransform.localPosition.z);
		}
	}
}
