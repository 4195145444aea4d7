/*
 * Runs registered update steps keyed by version. RunUpdates runs every update whose version is
 * greater than the stored one, in ascending order, and stores each version right after its step.
 * It then raises the stored version to the fetcher's updated version if the stored one is still
 * lower. An exception in one step leaves the last completed version stored.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace peldador.Utils.UpdateSystem
{
	public class UpdateSystemManager<TVersion> where TVersion : IComparable
	{
		private Dictionary<TVersion, IUpdate> mUpdates = new Dictionary<TVersion, IUpdate>();
		private IVersionFetcher<TVersion> mVersionFetcher = null;

		public UpdateSystemManager(IVersionFetcher<TVersion> versionFetcher)
		{
			this.mVersionFetcher = versionFetcher;
		}

		public void AddUpdate(TVersion version, IUpdate update)
		{
			// Dictionary.Add throws ArgumentException if the same version is registered twice.
			this.mUpdates.Add(version, update);
		}

		public void RunUpdates()
		{
			TVersion updatedVersion = this.mVersionFetcher.GetUpdatedVersion();
			TVersion actualVersion = this.mVersionFetcher.GetActualVersion();

			foreach (TVersion version in this.GetOrderedVersions())
			{
				// For example, with stored version 2 and keys {1, 3, 4}, the steps for 3 and then
				// 4 run, and 4 is stored.
				if (actualVersion.CompareTo(version) < 0)
				{
					IUpdate update = this.mUpdates[version];
					update.Run();
					actualVersion = version;
					this.mVersionFetcher.SetVersion(actualVersion);
				}
			}

			if (actualVersion.CompareTo(updatedVersion) < 0)
			{
				this.mVersionFetcher.SetVersion(updatedVersion);
			}
		}

		private TVersion[] GetOrderedVersions()
		{
			TVersion[] versions = this.mUpdates.Keys.ToArray();
			int length = versions.Length;

			// Bubble sort into ascending CompareTo order; after pass k, the k largest keys sit at
			// the end.
			for(int range = 1; range < length; range++)
			{
				for(int i = 0; i < length - range; i++)
				{
					TVersion firstVersion = versions[i];
					TVersion secondVersion = versions[i+1];

					if (firstVersion.CompareTo(secondVersion) > 0)
					{
						TVersion tempVersion = versions[i];
						versions[i] = versions[i+1];
						versions[i+1] = tempVersion;
					}
				}
			}

			return versions;
		}
	}
}
