/*
 * Sound effect that plays its alias through SoundManager.PlaySFX.
 */
using peldador.Utils.LayerSystem;

namespace peldador.SoundManagerPro
{
	public class SMProButtonEffect : AbstractSoundEffect
	{
		public SMProButtonEffect() : base()
		{
		}

		protected override void PlayEffect(string alias)
		{
			SoundManager.PlaySFX(alias);
		}
	}
}
