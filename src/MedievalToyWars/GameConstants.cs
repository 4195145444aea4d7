/*
 * Holds fixed tuning data that other game code reads: trajectory settings per ammunition type,
 * trajectory line colours, and keyframe arrays for the diamond box, coin breaking and loading
 * text. The readonly fields keep only the references from changing; the dictionary and arrays are
 * shared by every reader, and their contents can still be altered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using peldador.MedievalToyWars.Levels;
using peldador.MedievalToyWars.Levels.Elements.Ammunitions;
using peldador.Utils;

namespace peldador.MedievalToyWars
{
	/// <summary>
	/// Tuning values of the trajectory, the diamond box, the coin breaking, the flag hand and the
	/// loading text.
	/// </summary>
	public static class GameConstants
	{
		/// <summary>
		/// Keyed by the ammunition's runtime type, so an ammunition class with no entry has no
		/// configuration here.
		/// </summary>
		public static readonly IDictionary<Type, TrajectoryConfiguration> TRAJECTORY_CONFIGURATIONS = new Dictionary<Type, TrajectoryConfiguration>
		{
			{ typeof(BombAmmunition), new TrajectoryConfiguration(0.05f, new TrajectoryAnimationConfiguration(typeof(BombAmmunition), 8f, 20f, 2, 1f)) },
			{ typeof(RockAmmunition), new TrajectoryConfiguration(0.04f, new TrajectoryAnimationConfiguration(typeof(RockAmmunition), 8f, 20f, 2, 1f)) },
			{ typeof(FireBombAmmunition), new TrajectoryConfiguration(0.06f, new TrajectoryAnimationConfiguration(typeof(FireBombAmmunition), 8f, 20f, 2, 1f)) }
		};

		/// <summary>
		/// The ending colours have lower alpha than the starting ones, 0 and 0.2 against 0.6 and
		/// 0.9.
		/// </summary>
		public static readonly Color STARTING_COLOR_AVAILABLE_LINE_RENDERER_TRAJECTORY_MIN = new Color(1f, 1f, 1f, 0.6f);
		public static readonly Color STARTING_COLOR_AVAILABLE_LINE_RENDERER_TRAJECTORY_MAX = new Color(1f, 0.8f, 0.2f, 0.9f);
		public static readonly Color ENDING_COLOR_AVAILABLE_LINE_RENDERER_TRAJECTORY_MIN = new Color(1f, 1f, 1f, 0f);
		public static readonly Color ENDING_COLOR_AVAILABLE_LINE_RENDERER_TRAJECTORY_MAX = new Color(1f, 0.3f, 0f, 0.2f);

		/// <summary>
		/// Scale overshoots to 1.2 at 0.15 before settling at 1 at 0.25; z stays 1 throughout.
		/// </summary>
		public static readonly TimeAndScale[] DIAMOND_BOX_APPEAR_ANIMATION_TIMES =
		{
			new TimeAndScale(0f, new Vector3(0.1f, 0.1f, 1f)),
			new TimeAndScale(0.15f, new Vector3(1.2f, 1.2f, 1f)),
			new TimeAndScale(0.25f, Vector3.one)
		};

		/// <summary>
		/// Swells to 1.2 at 0.1, then shrinks to zero on x and y by 0.25.
		/// </summary>
		public static readonly TimeAndScale[] DIAMOND_BOX_DISAPPEAR_ANIMATION_TIMES =
		{
			new TimeAndScale(0f, Vector3.one),
			new TimeAndScale(0.1f, new Vector3(1.2f, 1.2f, 1f)),
			new TimeAndScale(0.25f, new Vector3(0f, 0f, 1f))
		};

		/// <summary>
		/// The times of the fall, the bounce up and the landing.
		/// </summary>
		public static readonly float[] DIAMOND_BOX_DROP_TIMES = { 0.2f, 0.3f, 0.4f };

		public static readonly Vector3 FLAG_HAND_OFFSET = new Vector3(0.1f, -0.1f, -1f);

		public static readonly TimeAndFloat[] COIN_BREAKING_Y_DISLOCATION_VALUES =
		{
			new TimeAndFloat(0.2f, 0.1f),
			new TimeAndFloat(0.3f, 0.12f)
		};

		/// <summary>
		/// One pulse: white, down to 30% alpha at 0.5, back to white at 1.
		/// </summary>
		public static readonly TimeAndColor[] LOADING_TEXT_ANIMATION_COLORS =
		{
			new TimeAndColor(0f, Color.white),
			new TimeAndColor(0.5f, new Color(1f, 1f, 1f, 0.3f)),
			new TimeAndColor(1f, Color.white)
		};
	}
}
