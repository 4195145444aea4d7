/*
 * A disposable, destroyable object that raises Destroyed and reports whether it is Available.
 */
using System;

namespace peldador.Utils
{
	public interface IReusable : IDisposable
	{
		event EventHandler<EventArgs> Destroyed;
		bool Available { get; }
		void Destroy ();
	}
}
