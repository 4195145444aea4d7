using System;
using System.Collections.Generic;
using peldador.MedievalToyWars.Store;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Identification;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
    /// <summary>
    /// The map's skin sale, once the first level is accomplished: the first skin, hats then
    /// cannons, whose sale SaleView.CanShow allows and that was offered fewer than twice. It is
    /// offered first with IsFirstTime, then as the last time; each close is saved.
    /// </summary>
    public static class SaleOffer
    {
        private const int TIMES_OFFERED = 2;

        private static readonly LevelIdentification FIRST_LEVEL = new LevelIdentification(0, 0, 0);

        /// <summary>
        /// True when a sale is shown; onClosed runs once it is closed.
        /// </summary>
        public static bool TryToShow(Action onClosed)
        {
            if (LevelStateManager.GetLevelState(FIRST_LEVEL).LevelState != LevelStates.Accomplished)
            {
                return false;
            }
            List<SkinStoreItem> skins = new List<SkinStoreItem>();
            skins.AddRange(StoreConfiguration.HATS_ITEMS.Values);
            skins.AddRange(StoreConfiguration.CANNONS_ITEMS.Values);
            foreach (SkinStoreItem skin in skins)
            {
                string storeAlias = skin.StoreAlias;
                int timesOffered = SaveManagerAdditions.GetTimesSaleOffered(storeAlias);
                SaleDatapack datapack = new SaleDatapack(skin, timesOffered == 0, bought =>
                {
                    SaveManagerAdditions.SetTimesSaleOffered(storeAlias, timesOffered + 1);
                    onClosed();
                });
                if (timesOffered < TIMES_OFFERED && SaleView.CanShow(datapack))
                {
                    GameObject view = ViewLoader.Instance.LoadView(ViewsNames.SaleView);
                    LayerManager.Instance.AddLayerOnTop(view, true, datapack);
                    return true;
                }
            }
            return false;
        }
    }
}
