using peldador.MedievalToyWars.Levels;
using peldador.Utils.LayerSystem;
using UnityEngine;

namespace peldador.MedievalToyWars.Views
{
	/// <summary>
	/// The level scene's view: holds the layer for objects added at run time, opens the HUD
	/// with the scene's level controller, starts the chapter's music and announces the skins
	/// that the level's end unlocks.
	/// </summary>
	public class GameplayView : MonoBehaviour
	{
		[SerializeField]
		private DynamicInputReceivable _dynamicLayer;

		private static GameplayView sInstance;

		public static DynamicInputReceivable DynamicLayer
		{
			get { return sInstance._dynamicLayer; }
		}

		private void Awake()
		{
			sInstance = this;
		}

		private void Start()
		{
			var hud = ViewLoader.Instance.LoadView(ViewsNames.HudGameplayView).GetComponent<HudGameplayView>();
			hud.transform.parent = transform;
			hud.OnDataPackReceived(new HudGameplayDatapack(FindObjectOfType<BallisticLevelController>()));
			hud.OnStart();
			SoundController.PlayGameplayMusic(FindObjectOfType<BallisticLevelController>().LevelIdentification);
			SkinUnlockAnnouncer.Listen(FindObjectOfType<BallisticLevelController>());
		}

		private void OnDestroy()
		{
			if (sInstance == this)
			{
				sInstance = null;
			}
		}
	}
}
