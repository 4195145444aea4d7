namespace peldador.Utils.LayerSystem
{
	/// <summary>
	/// Plays the sound of a button effect by its alias.
	/// </summary>
	public abstract class AbstractSoundEffect
	{
		private const string BUTTON_DOWN_ALIAS = "sfx-btn-down";
		private const string BUTTON_UP_ALIAS = "sfx-btn-up";

		protected AbstractSoundEffect()
		{
		}

		protected abstract void PlayEffect(string alias);

		/// <summary>
		/// Plays the sound of a button pressed (down) or released (up).
		/// </summary>
		public void PlayButtonEffect(bool isDown)
		{
			PlayEffect(isDown ? BUTTON_DOWN_ALIAS : BUTTON_UP_ALIAS);
		}
	}
}
