/*
 * Registers keyed states with a priority flag, switches state by key and accepts completion
 * notices.
 */
namespace peldador.Utils.StateMachine
{
	public interface IStateMachine<TOwner>
	{
		object RunningStateKey { get; }
		void AddState (object key, bool isPrioritary, IState<TOwner> state);
		void SetState (object key);
        void NotifyCompletion (object key);
	}
}
