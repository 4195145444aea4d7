/*
 * Animates a number shown in an ITextMesh from a start value toward a goal over a set time.
 * StartRunning sets up a run and shows the start value, Update interpolates and writes the text
 * each frame, and StopRunning ends the run and raises OnEnded. SetNewGoal retargets a run in
 * progress from the value currently shown. TargetTextMesh must be set before any text is written.
 */
using UnityEngine;

namespace peldador.Utils.Typing
{
	[DisallowMultipleComponent]
	public class MarqueeBehaviour : MonoBehaviour
	{
		// Delegates
		public event MarqueeHandler 	OnEnded = null;
		public delegate void 			MarqueeHandler(MarqueeBehaviour marqueeBehaviour);
		
		[SerializeField]
		private bool	_roundToInt		= true;

		private bool 			_mIsRunning 	= false;
		private float 			_mCurrentGoal 	= 0f;
		private float 			_mCurrentValue 	= 0f;
		private ITextMesh 		_mTextMesh 		= null;

		private float mInitialValue 	= 0f;
		private float mCurrentTime 		= 0f;
		private float mTime 			= 0f;

		// Properties
		public bool IsRunning 
		{ 
			get { return this._mIsRunning; }
		}

		public float CurrentGoal 
		{ 
			get { return this._mCurrentGoal; }
		}
		
		public float CurrentValue 
		{ 
			get { return this._mCurrentValue; }
		}

		public string CustomFormat
		{
			get;
			set;
		}

		public string AdditionalData
		{
			get;
			set;
		}

		public bool RoundToInt 
		{
			get { return this._roundToInt; }
			set { this._roundToInt = value; }
		}

		public ITextMesh TargetTextMesh
		{
			get { return this._mTextMesh; }
			set { this._mTextMesh = value; }
		}

		#region Unity Methods

		private void Update()
		{
			if (_mIsRunning)
			{
				mCurrentTime 			+= Time.deltaTime;
				// Lerp clamps t to the range 0 to 1, so the value never passes the goal. For
				// example, from 0 to 100 over 2 s, at 0.5 s t is 0.25 and the value is 25.
				_mCurrentValue 			= Mathf.Lerp(mInitialValue, _mCurrentGoal, mCurrentTime/mTime);
				
				SetText(_mCurrentValue);
				
				// The frame that reaches the time has already written the exact goal, because t is
				// clamped to 1.
				if (mCurrentTime >= mTime)
				{
					StopRunning();
				}
			}
		}

		#endregion
		
		#region Methods

		private void SetText(float value)
		{
			string textResult = string.Empty;

			if (_roundToInt)
			{
				textResult = Mathf.RoundToInt(value).ToString();
			}
			else 
			{
				textResult = value.ToString();
			}

			// In the format, {0} receives the number text and {1} receives AdditionalData.
			if (!string.IsNullOrEmpty(CustomFormat))
			{
				textResult = string.Format(CustomFormat, textResult, AdditionalData);
			}

			_mTextMesh.Text = textResult;
		}

		/// <summary>
		/// The run state and duration are left untouched, and StartRunning overwrites these fields,
		/// so this call matters only while a run is in progress.
		/// </summary>
		public void SetNewGoal(float goalValue)
		{
			_mCurrentGoal 	= goalValue;
			mCurrentTime 	= 0f;
			mInitialValue 	= _mCurrentValue;
		}


		public void StartRunning(float initialValue, float goalValue, float time)
		{
			_mIsRunning 	= true;
			mTime 			= time;
			mCurrentTime 	= 0f;
			mInitialValue 	= initialValue;
			_mCurrentGoal 	= goalValue;
			SetText(initialValue);
		}
		
		/// <summary>
		/// OnEnded fires on every call, including a manual stop when nothing is running.
		/// </summary>
		public void StopRunning()
		{
			_mIsRunning = false;

			if (OnEnded != null)
			{
				OnEnded(this);
			}
		}

		#endregion
	}
}
