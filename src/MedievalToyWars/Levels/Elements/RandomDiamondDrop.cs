/*
 * Gives a dying character a chance to drop a diamond box that the player can catch. On the
 * Character's death event it saves the death position. One frame later it rolls against Chance,
 * but only if the level is running and no drop is cooling down. A success starts a cooldown shared
 * by all instances for 30 seconds of game time and shows a pooled box on the dynamic gameplay
 * layer. Catching the box credits DropQuantity diamonds and logs an analytics event; losing it
 * logs the same event marked false.
 */
using System;
using peldador.MedievalToyWars.Analytics;
using peldador.MedievalToyWars.Analytics.Events;
using peldador.MedievalToyWars.Views;
using peldador.NewToyWars;
using peldador.NewToyWars.Levels;
using peldador.NewToyWars.Levels.Elements;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Levels.Elements
{
    [RequireComponent(typeof(Character))]
    public class RandomDiamondDrop : MonoBehaviour
    {
        private Character mCharacter;
        private Vector2 mKilledGlobalPosition;

        private bool mDroppedDiamonds;
        private bool mReportedEvents;
        
        private BaseLevelController mLevelController;

        private const float MINIMUM_CHANCE = 0.0f;
        private const float MAXIMUM_CHANCE = 1f;

        #region Editor fields

        [Range(MINIMUM_CHANCE, MAXIMUM_CHANCE)]
        [SerializeField]
        private float _chance = 0.05f;

        [SerializeField]
        private float _dropQuantity = 5f;

        #endregion

        #region Static

        /// <summary>
        /// This is static, so one drop blocks drops from every enemy until RemoveCooldown runs.
        /// </summary>
        private static bool sIsInCooldown = false;

        #endregion

        #region Properties

        public float Chance
        {
            get
            {
                return _chance;
            }

            set
            {
                _chance = value;
            }
        }

        public float DropQuantity
        {
            get
            {
                return _dropQuantity;
            }

            set
            {
                _dropQuantity = value;
            }
        }

        #endregion

        #region Unity

        void Awake()
        {
            mReportedEvents = false;
            mDroppedDiamonds = false;
            mLevelController = FindObjectOfType<BaseLevelController>();
            mCharacter = GetComponent<Character>();
            mCharacter.OnDie += OnDie;
        }

        #endregion

        #region Private

        private void OnDie(Character character)
        {
            // The position is captured at the moment of death because the drop is decided a frame
            // later.
            mKilledGlobalPosition = character.transform.position;
            TryToDropDiamonds();
        }

        private void TryToDropDiamonds()
        {
            // Deferred by one frame; the roll and the placement then use the position saved in
            // OnDie.
            NextFrameScheduler.Schedule(() =>
            {
                if (WillDropDiamonds())
                {
                    mDroppedDiamonds = true;
                    sIsInCooldown = true;
                    // Schedules RemoveCooldown to run once, after 30 seconds of normal game time.
                    GameTimeScheduler.Schedule(
                        GameTimeScheduler.ScheduleType.Normal,
                        RemoveCooldown,
                        1,
                        30f);

                    var lSize = gameObject.GetSize(true, false);

                    var lParent = GetComponentInParent<IInputReceivable>();

                    // Makes the death point relative to the nearest parent that implements
                    // IInputReceivable. For example, a death at (5, 3) under a parent at (2, 1)
                    // gives (3, 2).
                    var lConvertedPosition = new Vector2(mKilledGlobalPosition.x - ((Component)lParent).transform.position.x,
                                                         mKilledGlobalPosition.y - ((Component)lParent).transform.position.y);

                    // Lowers the box by half of lSize.y. A size y of 1 moves y from 2 to 1.5.
                    var lConvertedY = lConvertedPosition.y - lSize.y / 2;

                    var lDiamondBox = PoolManager.Instance.PopWithoutPoolElement<DiamondBox>();
                    // The z is set just below this object's own z.
                    lDiamondBox.Show(
                        GameplayView.DynamicLayer,
                        new Vector3(lConvertedPosition.x, lConvertedY, transform.position.z - 0.0002f),
                        DropQuantity,
                        OnCatchDrop,
                        OnLostDrop
                    );
                }
            });

        }

        private static void RemoveCooldown()
        {
            sIsInCooldown = false;
        }

        private void OnLostDrop()
        {
            AnalyticsController.LogEventWithParameters(new DroppedADiamondChest(false));
        }

        private void OnCatchDrop()
        {
            // DropQuantity is a float and is truncated to int here, so 5.9 is credited as 5.
            ValuesAccountant.IncrementTotalDiamondsEarnedFromEnemies((int)DropQuantity);
            AnalyticsController.LogEventWithParameters(new DroppedADiamondChest(true));
        }

        private bool WillDropDiamonds()
        {
            if (mLevelController.State == LevelControllerState.Running && !sIsInCooldown)
            {
                // Float Random.Range includes both ends. A chance of 1 therefore always drops, and
                // a chance of 0 drops only on an exact roll of 0.
                var lGenerated = UnityEngine.Random.Range(MINIMUM_CHANCE, MAXIMUM_CHANCE);
                return lGenerated <= Chance;
            }

            return false;
        }

        private void OnDestroy()
        {
            // Unsubscribes so the Character no longer calls into a destroyed component.
            mCharacter.OnDie -= OnDie;
        }

        #endregion
    }
}
