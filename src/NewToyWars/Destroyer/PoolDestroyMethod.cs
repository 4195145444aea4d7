using peldador.Utils;

namespace peldador.NewToyWars.Destroyer
{
	/// <summary>
	/// Gives the object back to the pool it was popped from.
	/// </summary>
	public class PoolDestroyMethod : BaseObjectDestroyMethod
	{
		protected override void CustomizedDestroy()
		{
			PoolManager.Instance.Push(gameObject);
		}
	}
}
