using UnityEngine;

namespace peldador.NewToyWars.Movements
{
	/// <summary>
	/// A movement back and forth between two limits, given as offsets from the parent. Setting
	/// CurrentWay to a new way raises OnChangeWay.
	/// </summary>
	public abstract class LimitedLineMovement : BaseMovement
	{
		public event LimitedLineMovementHandler OnChangeWay;

		[SerializeField]
		private float _minimumLimit;
		[SerializeField]
		private float _maximumLimit;

		private LinearMovementWay _mCurrentWay;

		public float MinimumLimit
		{
			get { return _minimumLimit; }
		}

		public float MaximumLimit
		{
			get { return _maximumLimit; }
		}

		public LinearMovementWay CurrentWay
		{
			get { return _mCurrentWay; }
			protected set
			{
				if (_mCurrentWay != value)
				{
					_mCurrentWay = value;
					if (OnChangeWay != null)
					{
						OnChangeWay(this, value);
					}
				}
			}
		}

		protected virtual void Start()
		{
		}

		private void Update()
		{
			CustomUpdate();
		}

		protected abstract void CustomUpdate();

		public delegate void LimitedLineMovementHandler(LimitedLineMovement movement, LinearMovementWay newWay);
	}
}
