/*
 * Limits video shows to a number of slots per cooldown window. Each slot holds the time of the
 * display that last used it. A slot is free when it is empty or older than the cooldown. Slot
 * times are loaded from the persistence manager at construction and saved as tick strings on each
 * display, so limits survive restarts.
 */
using UnityEngine;
using peldador.Utils.Persistence;
using System;

namespace peldador.Ads {
	public class SlotVideoCooldownManager : BaseVideoCooldownManager {
		private const string SLOT_KEY_FORMAT = "VideoSlot{0}";

		private int mNumberOfSlots;
		private long mCooldownInTicks;
		private PersistenceManager mPersistenceManager;
		private DateTime?[] mVideosSlots;

		public SlotVideoCooldownManager(int numberOfSlots, long cooldownInTicks, PersistenceManager persistenceManager) {
			mNumberOfSlots = numberOfSlots;
			mCooldownInTicks = cooldownInTicks;
			mPersistenceManager = persistenceManager;

			mVideosSlots = new DateTime?[mNumberOfSlots];
			for (int i = 0; i < mNumberOfSlots; i++) {
				mVideosSlots[i] = GetSlotInPersistence(i);
			}
		}

 		private string GetSlotKey(int slotId) {
			return string.Format(SLOT_KEY_FORMAT, slotId);
		}

		private DateTime? GetSlotInPersistence(int slotId) {
			long? timestamp = null;
			var slotString = mPersistenceManager.GetString(GetSlotKey(slotId), string.Empty);
			// A missing, empty or unparsable value leaves the slot empty, which counts as free.
			if (!slotString.Equals(string.Empty)) {
				long tempTimestamp = 0;
				if (long.TryParse(slotString, out tempTimestamp)) {
					timestamp = tempTimestamp;
				}
			}
			if (timestamp.HasValue)
				return new DateTime(timestamp.Value);
			return null;
		}

		private void SetSlot(int slotId, DateTime time) {
			mVideosSlots[slotId] = time;
			mPersistenceManager.SetString(GetSlotKey(slotId), time.Ticks.ToString());
		}

		/// <summary>
		/// Returns the free slot ID, if there's any
		/// </summary>
		private int? GetAvailableSlot() {
			var currentTime = DateTime.Now;
			for (int i = 0; i < mNumberOfSlots; i++) {
				var videoSlot = mVideosSlots[i];
				// Returns the lowest free slot. For example, with two slots, a one-hour cooldown
				// and slot 0 used 30 minutes ago, slot 1 is returned. Once both are used within
				// the hour, the result is null and CanShow is false.
				if (videoSlot.HasValue && (currentTime.Ticks - videoSlot.Value.Ticks) < mCooldownInTicks) {
					continue;
				} else {
					return i;
                }
			}
			return null;
		}

		#region implemented abstract members of BaseVideoCooldownManager

		public override bool CanShow(IVideoProvider videoProvider) {
			return GetAvailableSlot().HasValue;
		}

		public override void RegisterDisplay(IVideoProvider videoProvider) {
			var availableSlot = GetAvailableSlot();
			// Throws InvalidOperationException when no slot is free, so this must only follow a
			// true CanShow.
			SetSlot(availableSlot.Value, DateTime.Now);
		}
		#endregion
	}
}
