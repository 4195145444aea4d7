using UnityEngine;

namespace peldador.NewToyWars.Levels
{
	/// <summary>
	/// Object with all the needed parameters to trigger a Unity Explosion
	/// </summary>
	public class ExplosionData
	{
		/// <summary>
		/// Values are fixed at construction and cannot change afterwards.
		/// </summary>
		private float _mForce;
		private Vector3 _mPosition;
		private float _mRadius;
		private float _mUpwardsModifier;
		private ForceMode _mMode;

		/// <summary>
		/// All arguments needed to get a Explosion Force
		/// </summary>
		/// <param name="force">Force in Newton to apply on the objects nearby</param>
		/// <param name="position">World position where the force will be placed</param>
		/// <param name="radius">Radius that this explosion will have</param>
		/// <param name="upwardsModifier">Vertical boost in the explosion</param>
		/// <param name="mode">Behavior of the force</param>
		public ExplosionData(float force, Vector3 position, float radius, float upwardsModifier, ForceMode mode)
		{
			_mForce = force;
			_mPosition = position;
			_mRadius = radius;
			_mUpwardsModifier = upwardsModifier;
			_mMode = mode;
		}

		/// <summary>
		/// Force in Newton to apply on the objects nearby
		/// </summary>
		public float Force
		{
			get { return _mForce; }
		}
		
		/// <summary>
		/// World position where the force will be placed
		/// </summary>
		public Vector3 Position
		{
			get { return _mPosition; }
		}
		
		/// <summary>
		/// Radius that this explosion will have
		/// </summary>
		public float Radius
		{
			get { return _mRadius; }
		}
		
		/// <summary>
		/// Vertical boost in the explosion
		/// </summary>
		public float UpwardsModifier
		{
			get { return _mUpwardsModifier; }
		}
		
		/// <summary>
		/// Behavior of the force
		/// </summary>
		public ForceMode Mode
		{
			get { return _mMode; }
		}
	}
}
