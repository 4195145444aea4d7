using System;
using System.Collections.Generic;
using peldador.NewToyWars.Finance;
using peldador.Utils;
using peldador.Utils.Typing;
using UnityEngine;

namespace peldador.MedievalToyWars.Effects
{
    /// <summary>
    /// Pooled diamonds fly from the source to a currency counter; when the last arrives the counter
    /// counts up to the currency's value (already credited) and OnFinish is raised.
    /// </summary>
    public class CurrencyRewardEffect
    {
        /// <summary>
        /// At most this many diamonds fly, one per unit rewarded.
        /// </summary>
        private const int MAXIMUM_DIAMONDS = 5;
        private const float MOVE_TIME = 0.6f;
        private const float COUNTER_TIME = 0.5f;

        private readonly GameObject mSource;
        private readonly string mCurrencyName;
        private readonly float mQuantity;
        private readonly MarqueeBehaviour mCounter;
        private readonly List<DiamondEffect> mMovingEffects = new List<DiamondEffect>();
        private bool mCanceled;

        public event Action<CurrencyRewardEffect> OnFinish;

        public CurrencyRewardEffect(GameObject source, string currencyName, float quantity, MarqueeBehaviour counter)
        {
            mSource = source;
            mCurrencyName = currencyName;
            mQuantity = quantity;
            mCounter = counter;
        }

        /// <summary>
        /// Takes the diamonds from their pool and places them on the source.
        /// </summary>
        public void Prepare()
        {
            int count = Mathf.Clamp(Mathf.CeilToInt(mQuantity), 0, MAXIMUM_DIAMONDS);
            for (int i = 0; i < count; i++)
            {
                var effect = PoolManager.Instance.PopWithoutPoolElement<DiamondEffect>();
                effect.transform.position = mSource.transform.position;
                mMovingEffects.Add(effect);
            }
        }

        public void Run()
        {
            if (mMovingEffects.Count == 0)
            {
                Finish();
                return;
            }
            foreach (var effect in mMovingEffects.ToArray())
            {
                effect.MoveTo(mCounter.transform.position, MOVE_TIME, OnArrive);
            }
        }

        /// <summary>
        /// Takes back the diamonds still flying; OnFinish is not raised.
        /// </summary>
        public void Cancel()
        {
            mCanceled = true;
            foreach (var effect in mMovingEffects.ToArray())
            {
                effect.Remove();
            }
            mMovingEffects.Clear();
        }

        private void OnArrive(DiamondEffect effect)
        {
            mMovingEffects.Remove(effect);
            if (mMovingEffects.Count == 0 && !mCanceled)
            {
                Finish();
            }
        }

        private void Finish()
        {
            float value = CurrencyManager.Instance.GetCurrency<MonetaryCurrencyType>(mCurrencyName).Value;
            mCounter.StartRunning(mCounter.CurrentValue, value, COUNTER_TIME);
            if (OnFinish != null)
            {
                OnFinish(this);
            }
        }
    }
}
