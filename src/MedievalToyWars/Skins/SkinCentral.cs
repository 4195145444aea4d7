using UnityEngine;
using peldador.MedievalToyWars.GamingSocialNetwork;

namespace peldador.MedievalToyWars.Skins
{
	/// <summary>
	/// Static front over the saved skin state that also fires equip events and achievements.
	/// </summary>
	public static class SkinCentral
	{
		public delegate void OnSkinEquipHandler(string skinAlias);

		/// <summary>
		/// Issued when the player equips a skin
		/// </summary>
		public static event OnSkinEquipHandler OnSkinEquip;

		public static string GetActualCannon()
		{
			return SaveManagerAdditions.GetActualCannon();
		}

		/// <summary>
		/// The old value is read before saving so the comparison sees the previous choice.
		/// Equipping the same cannon again reports nothing and raises no event. With no cannon
		/// saved, the old value is the default Normal cannon.
		/// </summary>
		public static void SetActualCannon(string cannonAlias)
		{
			string oldActualCannon = GetActualCannon();

			SaveManagerAdditions.SetActualCannon(cannonAlias);

			if (!(oldActualCannon.Equals(cannonAlias)))
			{
				SocialNetwork.ReportAchievement(Achievements.WhoShootsThemAnyway);

				if (OnSkinEquip != null)
				{
					OnSkinEquip(cannonAlias);
				}
			}
		}

		public static bool IsCannonAvailable(string cannonAlias)
		{
			return SaveManagerAdditions.IsCannonAvailable(cannonAlias);
		}

		public static void SetIsCannonAvailable(string cannonAlias, bool isAvailable)
		{
			SaveManagerAdditions.SetIsCannonAvailable(cannonAlias, isAvailable);
		}

		public static string GetActualHat()
		{
			return SaveManagerAdditions.GetActualHat();
		}

		/// <summary>
		/// Same rule as for cannons: only a real change reports the achievement and raises
		/// OnSkinEquip.
		/// </summary>
		public static void SetActualHat(string hatAlias)
		{
			string oldActualHat = GetActualHat();

			SaveManagerAdditions.SetActualHat(hatAlias);

			if (!(oldActualHat.Equals(hatAlias)))
			{
				SocialNetwork.ReportAchievement(Achievements.DressedToKill);

				if (OnSkinEquip != null)
				{
					OnSkinEquip(hatAlias);
				}
			}
		}

		public static bool IsHatAvailable(string hatAlias)
		{
			return SaveManagerAdditions.IsHatAvailable(hatAlias);
		}

		public static void SetIsHatAvailable(string hatAlias, bool isAvailable)
		{
			SaveManagerAdditions.SetIsHatAvailable(hatAlias, isAvailable);
		}
	}
}
