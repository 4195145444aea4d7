using peldador.NewToyWars;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// Makes views from their prefabs under Prefabs/Views, named like ViewsNames.
	/// </summary>
	public class ViewLoader
	{
		private static ViewLoader sInstance;

		public static ViewLoader Instance
		{
			get { return sInstance ?? (sInstance = new ViewLoader()); }
		}

		public GameObject LoadView(ViewsNames viewName)
		{
			string path = Folders.Prefabs + "/" + Folders.Views + "/" + viewName;
			return Object.Instantiate(Resources.Load<GameObject>(path));
		}
	}
}
