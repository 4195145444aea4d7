/*
 * In Awake, reads the saved hat alias from SkinCentral, looks up that hat in the hat database and
 * sets this object's required tk2d sprite to the hat's SpriteId.
 */
using UnityEngine;
using peldador.MedievalToyWars.Databases;

namespace peldador.MedievalToyWars.Skins
{
	[DisallowMultipleComponent]
	[RequireComponent(typeof(tk2dBaseSprite))]
	public class HatReceiver : MonoBehaviour
	{
		private tk2dBaseSprite mSprite;
		
		private void Awake()
		{
			mSprite = GetComponent<tk2dBaseSprite>();
			string aliasName = SkinCentral.GetActualHat();
			
			SetHat(aliasName);
		}

		private void SetHat(string hatAlias)
		{
			HatSkin hatSkin = HatsDatabase.Instance.Entries[hatAlias];

			mSprite.spriteId = hatSkin.SpriteId;
		}
	}
}
