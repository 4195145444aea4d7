/*
 * Banner kinds for AdMob; only the smart banner is defined.
 */
namespace peldador.Admob {
	public enum AdMobBannerKind {
		SmartBanner
	}
}
