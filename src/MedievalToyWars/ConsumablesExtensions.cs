/*
 * Converts a consumable to the store package alias used to sell it: CompleteProjectileTrajectory
 * maps to its same-named package and Shield maps to SoldierShield.
 */
namespace peldador.MedievalToyWars
{
    public static class ConsumablesExtensions
    {
        public static ShopPackages ToShopPackageAlias(this Consumables consumable)
        {
            switch (consumable)
            {
                case Consumables.CompleteProjectileTrajectory:
                    return ShopPackages.CompleteProjectileTrajectory;

                case Consumables.Shield:
                    return ShopPackages.SoldierShield;

                default:
                    return ShopPackages.SoldierShield;
            }
        }
    }
}
