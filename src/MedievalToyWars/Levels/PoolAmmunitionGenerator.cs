using peldador.MedievalToyWars.InterfaceElements;
using peldador.MedievalToyWars.Levels.Elements.Ammunitions;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Elements;
using peldador.Utils;
using System;

namespace peldador.MedievalToyWars.Levels
{
    /// <summary>
    /// This user-defined <see cref="IAmmunitionGenerator"/> specifies the respective <see cref="Ammunition"/>
    /// that will be generated.
    /// </summary>
    public class PoolAmmunitionGenerator : BaseAmmunitionGenerator
    {
        #region Public Static Properties

        /// <summary>
        /// Gets or sets the type of the ammunition to generate.
        /// </summary>
        /// <value>
        /// The type of the ammunition to generate.
        /// </value>
        public static Type AmmunitionToGenerate { get; set; }

        /// <summary>
        /// Gets the instance of this user-defined <see cref="IAmmunitionGenerator"/>.
        /// </summary>
        /// <value>
        /// The instance of this user-defined <see cref="IAmmunitionGenerator"/>.
        /// </value>
        public static PoolAmmunitionGenerator Instance
        {
            // Built lazily on first use. The constructor also creates the demo pools, so the first
            // access has a side effect.
            get
            {
                if (_sInstance == null)
                {
                    _sInstance = new PoolAmmunitionGenerator();
                }

                return _sInstance;
            }
        }

        #endregion Public Static Properties

        #region Private Static Fields

        private static PoolAmmunitionGenerator _sInstance;

        #endregion Private Static Fields

        #region Private Constructors

        private PoolAmmunitionGenerator()
            : base()
        {
            SetupDeselectedBombsPool();
        }

        #endregion Private Constructors

        #region Protected Methods

        /// <summary>
        /// Customized creation of the <see cref="Ammunition"/> that will be generated. This must be implemented by a
        /// conrete <see cref="IAmmunitionGenerator"/>.
        /// </summary>
        /// <returns>
        /// The <see cref="Ammunition"/> that will be generated.
        /// </returns>
        protected override Ammunition CustomizedCreateAmmunition()
        {
            //27/06/2013 alt #757: Reutilizar os objetos que tenham que ser criados e destruídos ao longo do jogo.
            return GetFromPool(AmmunitionToGenerate);
        }

        #endregion Protected Methods

        #region Private Methods

        private string GetDeselectedBombPrefabPath(DemoAmmunitionsPrefabs deselectedBombPrefab)
        {
            return string.Format("{0}/{1}/{2}", Folders.Prefabs, SpecialFolders.Ammunitions, deselectedBombPrefab);
        }

        private string GetDeselectedBombPrefabPath(string deselectedBombPrefabName)
        {
            return string.Format("{0}/{1}/{2}", Folders.Prefabs, SpecialFolders.Ammunitions, deselectedBombPrefabName);
        }

        /// <summary>
        /// Creates one pool of 5 for each DemoAmmunitionsPrefabs name. The path ends in the enum
        /// name, which makes the path strings built from the name and from the enum value the same.
        /// </summary>
        private void SetupDeselectedBombsPool()
        {
            foreach (var value in Enum.GetNames(typeof(DemoAmmunitionsPrefabs)))
            {
                PoolManager.Instance.CreatePool(GetDeselectedBombPrefabPath(value), 5);
            }
        }

        /// <summary>
        /// Only bomb, rock and fire bomb types are pooled. Any other type gives null, and a null
        /// type throws here.
        /// </summary>
        private Ammunition GetFromPool(Type type)
        {
            if (type.Equals(typeof(BombAmmunition)))
            {
                return PoolManager.Instance.PopWithoutPoolElement<BombAmmunition>();
            }
            else if (type.Equals(typeof(RockAmmunition)))
            {
                return PoolManager.Instance.PopWithoutPoolElement<RockAmmunition>();
            }
            else if (type.Equals(typeof(FireBombAmmunition)))
            {
                return PoolManager.Instance.PopWithoutPoolElement<FireBombAmmunition>();
            }

            return null;
        }

        /// <summary>
        /// Maps each live ammunition type to its demo prefab. Unknown types give null.
        /// </summary>
        public DemoAmmunition CreateDemoAmmunition(Type type)
        {
            if (type.Equals(typeof(BombAmmunition)))
            {
                return PoolManager.Instance.PopWithoutPoolElementOutsideDatabase<DemoAmmunition>(GetDeselectedBombPrefabPath(DemoAmmunitionsPrefabs.DemoBomb));
            }
            else if (type.Equals(typeof(RockAmmunition)))
            {
                return PoolManager.Instance.PopWithoutPoolElementOutsideDatabase<DemoAmmunition>(GetDeselectedBombPrefabPath(DemoAmmunitionsPrefabs.DemoRock));
            }
            else if (type.Equals(typeof(FireBombAmmunition)))
            {
                return PoolManager.Instance.PopWithoutPoolElementOutsideDatabase<DemoAmmunition>(GetDeselectedBombPrefabPath(DemoAmmunitionsPrefabs.DemoFireBomb));
            }

            return null;
        }

        #endregion Private Methods
    }
}
