/*
 * Callback that receives a video's result together with the provider's type.
 */
using System;

namespace peldador.Ads {
	public delegate void VideoResultHandler(VideoResult result, Type provider);
}
