namespace peldador.Utils.LayerSystem
{
	/// <summary>
	/// Plays the sound of a button effect by its alias.
	/// </summary>
	public abstract class AbstractSoundEffect
	{
		protected AbstractSoundEffect()
		{
		}

		protected abstract void PlayEffect(string alias);
	}
}
