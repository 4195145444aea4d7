/*
 * Types text gradually. Begin hands the text to the TextInterpreter and schedules TypeText on
 * GameTimeScheduler, and each tick sends the next fragment to the TypingMethod one character at a
 * time. Typing finishes when the interpreter returns null or End is called, and FinishedTyping
 * then reports whether it was canceled. Pause changes are forwarded to the scheduler.
 * TextInterpreter and TypingMethod must be assigned before Begin.
 */
using System;
using peldador.Utils.Text;
using peldador.Utils.Pause;

namespace peldador.Utils.Typing
{
	public class TypingBehaviour : PausableBehaviour
	{
		private ITypingMethod mTypingMethod;
		private ITextInterpreter mTextInterpreter;
		private string mTextToType;

		private bool _mIsTyping = false;

		// Delegates
		public event Action StartedTyping;
		public event Action<bool> FinishedTyping; // Param -> bool: Canceled?

		// Properties
		public bool IsTyping
		{
			get { return this._mIsTyping; }
		}

		public ITypingMethod TypingMethod
		{
			get { return this.mTypingMethod; }
			set { this.mTypingMethod = value; }
		}

		public ITextInterpreter TextInterpreter
		{
			get { return this.mTextInterpreter; }
			set { this.mTextInterpreter = value; }
		}

		// Methods
		public void Begin(string text, float delay)
		{
			// A Begin call made while typing is already in progress is ignored.
			if(!this._mIsTyping)
			{
				this._mIsTyping = true;
				this.mTextToType = text;

				this.TextInterpreter.Begin(text);
				GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, this.TypeText, (uint)this.TextInterpreter.GetTextSize() + 1, delay);

				if(this.StartedTyping != null)
				{
					this.StartedTyping();
				}
			}
		}

		protected override void OnPauseStateChanged ()
		{
			GameTimeScheduler.SetPause(this.TypeText, this.IsPaused);
		}

		public void End(bool cancel)
		{
			if(this._mIsTyping)
			{
				// On a normal end, the whole string is written at once so the output is complete.
				if(!cancel)
				{
					this.TypingMethod.TypeAllString(this.mTextToType);
				}

				// Removes pending ticks before the finish event, so TypeText cannot run after it and
				// a listener may begin new typing.
				GameTimeScheduler.RemoveAll(this.TypeText);
				this.InvokeFinishedTyping(cancel);
			}
		}

		// Helper Methods
		private void TypeText()
		{
			string nextFragmentToWrite = this.TextInterpreter.GetNextFragmentToWrite();

			if(nextFragmentToWrite != null)
			{
				foreach (char c in nextFragmentToWrite)
				{
					this.TypingMethod.Type(c);
				}
			}
			else
			{
				this.InvokeFinishedTyping(false);
			}
		}

		private void InvokeFinishedTyping(bool canceled)
		{
			// The flag is cleared before listeners run, so a FinishedTyping handler can call Begin
			// again.
			this._mIsTyping = false;

			if(this.FinishedTyping != null)
			{
				this.FinishedTyping(canceled);
			}
		}

		#region Unity Methods

		private void OnDestroy()
		{
			// Scheduled ticks are dropped so TypeText cannot run after the component is destroyed.
			GameTimeScheduler.RemoveAll(this.TypeText);
		} 

		#endregion
	}
}
