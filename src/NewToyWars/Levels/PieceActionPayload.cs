using UnityEngine;

namespace peldador.NewToyWars.Levels
{
	/// <summary>
	/// What a piece needs when it runs: the mass, the torque and the explosion pushing it.
	/// </summary>
	public class PieceActionPayload
	{
		private readonly float _mMass;
		private readonly Vector3 _mTorqueData;
		private readonly ExplosionData _mExplosionData;

		public PieceActionPayload(float mass, Vector3 torque, ExplosionData explosionData)
		{
			_mMass = mass;
			_mTorqueData = torque;
			_mExplosionData = explosionData;
		}

		public float Mass
		{
			get { return _mMass; }
		}

		public Vector3 TorqueData
		{
			get { return _mTorqueData; }
		}

		public ExplosionData ExplosionData
		{
			get { return _mExplosionData; }
		}
	}
}
