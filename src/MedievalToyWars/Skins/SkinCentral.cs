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
		public static void SetActualCannon(string cannonName)
		{
			string oldActualCannon = GetActualCannon();

			SaveManagerAdditions.SetActualCannon(cannonName);

			if (!(oldActualCannon.Equals(cannonName)))
			{
				SocialNetwork.ReportAchievement(Achievements.WhoShootsThemAnyway);

				if (OnSkinEquip != null)
				{
					OnSkinEquip(cannonName);
				}
			}
		}

		public static bool IsCannonAvailable(string cannonName)
		{
			return SaveManagerAdditions.IsCannonAvailable(cannonName);
		}

		public static void SetIsCannonAvailable(string cannonName, bool isAvailable)
		{
			SaveManagerAdditions.SetIsCannonAvailable(cannonName, isAvailable);
		}

		public static string GetActualHat()
		{
			return SaveManagerAdditions.GetActualHat();
		}

		/// <summary>
		/// Same rule as for cannons: only a real change reports the achievement and raises
		/// OnSkinEquip.
		/// </summary>
		public static void SetActualHat(string hatName)
		{
			string oldActualHat = GetActualHat();

			SaveManagerAdditions.SetActualHat(hatName);

			if (!(oldActualHat.Equals(hatName)))
			{
				SocialNetwork.ReportAchievement(Achievements.DressedToKill);

				if (OnSkinEquip != null)
				{
					OnSkinEquip(hatName);
				}
			}
		}

		public static bool IsHatAvailable(string hatName)
		{
			return SaveManagerAdditions.IsHatAvailable(hatName);
		}

		public static void SetIsHatAvailable(string hatName, bool isAvailable)
		{
			SaveManagerAdditions.SetIsHatAvailable(hatName, isAvailable);
		}
	}
}
