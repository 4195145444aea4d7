/*
 * Where an AdMob banner sits on screen: top or bottom.
 */
namespace peldador.Admob {
	public enum AdMobAdPositionType {
		Top,
		Bottom
	}
}
