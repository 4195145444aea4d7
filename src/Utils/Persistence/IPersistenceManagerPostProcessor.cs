/*
 * Converts values between typed objects and a persistence file interface on load and on save, and
 * can rewrite keys through ProcessKey.
 */
using System;

namespace peldador.Utils.Persistence
{
	public interface IPersistenceManagerPostProcessor
	{
		object ProcessFromInterface (string key, object defaultValue, Type typeOfValue, IPersistenceFileInterface persistenceFileInterface);
		void SaveToInterface (string key, object value, Type typeOfValue, IPersistenceFileInterface persistenceFileInterface);
		string ProcessKey (string key);
	}
}
