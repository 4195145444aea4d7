using System;
using System.Collections.Generic;
using peldador.Utils;

namespace peldador.NewToyWars
{
    /// <summary>
    /// Counter that works dealing with retries on something like cache control, login and any kind of middleware.
    /// When you add a counter for a flag, you'll need to choose the limit of retries. 
    /// Every time you retry, you'll add the value. When you hit the limit of retries, the method IsCounterReached
    /// will return true and the counter will be cleared (automatically, or, if you don't want to autoclear, you'll have
    /// to clear manually by calling ClearCounter).
    /// If you pass a flag to the counter and it's different from the last flag passed on AddCounter, the method 
    /// automatically clears the counter so you can use same counter for a lot of flags.
    /// </summary>
    public class RetryCounter<T>
    {
        /// <summary>
        /// Dictionary that stores lasts flags passed for every counter id.
        /// </summary>
        private Dictionary<string, T> mFlags = new Dictionary<string, T>();
        /// <summary>
        /// Dictionary that stores counters.
        /// </summary>
        private Dictionary<string, int> mCounters = new Dictionary<string, int>();
        /// <summary>
        /// Dictionary that stores limits of retries of counters.
        /// </summary>
        private Dictionary<string, int> mLimits = new Dictionary<string, int>();
        /// <summary>
        /// Dictionary that stores evaluators for counters. When the evaluator of a counter returns false,
        /// AddCounter doesn't change that counter.
        /// </summary>
        private Dictionary<string, Func<bool>> mEvaluators = new Dictionary<string, Func<bool>>();

        /// <summary>
        /// Adds a counter to the counters dictionary.
        /// </summary>
        /// <param name="identifier">Identifier of the counter.</param>
        /// <param name="limit">Max value the counter can assume</param>
        public void CreateCounter(string identifier, int? limit = null)
        {
            // Creating an existing counter resets it to 0. A null limit keeps any limit set
            // before.
            mCounters[identifier] = 0;

            if (limit != null)
            {
                mLimits[identifier] = (int)limit;
            }
        }

        protected void SetCounter(string identifier, int value)
        {
            mCounters[identifier] = value;
        }
        /// <summary>
        /// Clears a given counter.
        /// </summary>
        /// <param name="identifier">Counter to be cleared</param>
        private void ClearCounter(string identifier)
        {
            SetCounter(identifier, 0);
        }
        /// <summary>
        /// Adds one to a counter, inside a default implementation. It has to add one
        /// unless the evaluator of this counter prevents it. See SetEvaluator.
        /// </summary>
        /// <param name="flag">Flag need to be evaluated with the last one evaluated, to see
        /// if the new one is different from the last one. If it's different, it clears the
        /// counter. It's for avoiding same counter for some flags.</param>
        /// <param name="identifier">Identifier of the counter</param>
        public void AddCounter(T flag, string identifier)
        {
            int counter = 1;

            // When the last flag is different from this flag,
            // the counter will restart.
            if (mFlags.ContainsKey(identifier) && mFlags[identifier].Equals(flag))
            {
                // Only a repeat of the same flag increments the counter. A new flag restarts it at
                // 1, not 0.
                counter = mCounters[identifier] + 1;
            }
            else
            {
                // The new flag is stored even if the evaluator then blocks the update.
                mFlags[identifier] = flag;
            }

            // Only changes the counter when its evaluator allows it
            if (!mEvaluators.ContainsKey(identifier) || mEvaluators[identifier]())
            {
                // When the evaluator returns false, the counter keeps its old value.
                SetCounter(identifier, counter);
            }
        }

        /// <summary>
        /// Replaces any evaluator already set for this counter.
        /// </summary>
        public void SetEvaluator(string counter, Func<bool> evaluator)
        {
            mEvaluators[counter] = evaluator;
        }

        /// <summary>
        /// Gets the current value of a counter.
        /// </summary>
        /// <param name="counter">Identifier of the counter</param>
        /// <returns>The current value of the counter</returns>
        public int GetCounter(string counter)
        {
            // Identifiers that were never created throw KeyNotFoundException.
            return mCounters[counter];
        }
        /// <summary>
        /// Check if the counter reached its limit.
        /// </summary>
        /// <param name="counter">Identifier of the counter.</param>
        /// <param name="autoClear">If autoClear is true, it'll clear the counter when it has finished the check. Warning: if autoClear if false, you'll need to clear the counter manually to be able to use it again.</param>
        /// <returns>True in the case the counter reached its limit; otherwise, false.</returns>
        public bool IsCounterReached(string counter, bool autoClear = true)
        {
            // A limit must have been set for this counter. For example, with limit 3, three
            // AddCounter calls with the same flag make this return true.
            if (GetCounter(counter) >= mLimits[counter])
            {
                if (autoClear)
                    ClearCounter(counter);
                
                return true;
            }
            else
            {
                return false;
            }
        }

        public void ClearAllCounters()
        {
            // The keys are copied first because ClearCounter writes to the dictionary being
            // enumerated.
            foreach (var counter in mCounters.Keys.ToArray())
            {
                ClearCounter(counter);
            }
        }
    }
}
