/*
 * Takes a snapshot of the skins still locked when Listen is called, then subscribes to the level's
 * OnEndGame. When that event fires, every skin in the snapshot that is now available gets its own
 * SkinUnlockView layer on top. Listen has to run before the level can unlock anything, or those
 * skins are missing from the snapshot.
 */
using System.Collections.Generic;
using peldador.MedievalToyWars.Skins;
using peldador.MedievalToyWars.Store;
using peldador.NewToyWars.Levels;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
    /// <summary>
    /// When a level ends, opens a SkinUnlockView for each skin that was not available when the
    /// level started and is now: the level's auto-buy unlocked it.
    /// </summary>
    public static class SkinUnlockAnnouncer
    {
        public static void Listen(BaseLevelController level)
        {
            // Hats and cannons share one list through their SkinStoreItem base; the end-game
            // handler tells them apart by type.
            List<SkinStoreItem> locked = new List<SkinStoreItem>();
            foreach (HatStoreItem hat in StoreConfiguration.HATS_ITEMS.Values)
            {
                if (!SkinCentral.IsHatAvailable(hat.Alias)) locked.Add(hat);
            }
            foreach (CannonStoreItem cannon in StoreConfiguration.CANNONS_ITEMS.Values)
            {
                if (!SkinCentral.IsCannonAvailable(cannon.Alias)) locked.Add(cannon);
            }
            level.OnEndGame += (won, numberOfStars, nextLevelToGo) =>
            {
                foreach (SkinStoreItem skin in locked)
                {
                    // A hat and a cannon can share an alias such as "Normal", so the type check
                    // decides which availability table to ask.
                    if (skin is HatStoreItem ? SkinCentral.IsHatAvailable(skin.Alias) : SkinCentral.IsCannonAvailable(skin.Alias))
                    {
                        GameObject view = ViewLoader.Instance.LoadView(ViewsNames.SkinUnlockView);
                        // The datapack carries the item's runtime type and its alias, for example
                        // HatStoreItem with "Wolf".
                        LayerManager.Instance.AddLayerOnTop(view, true, new SkinUnlockDatapack(skin.GetType(), skin.Alias));
                    }
                }
            };
        }
    }
}
