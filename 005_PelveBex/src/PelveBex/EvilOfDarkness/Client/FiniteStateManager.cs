/*
 * Drives a state machine whose states are integer indices, each with optional Begin, Update and
 * End actions. ChangeToState runs the old state's End, then records the previous index and runs
 * the new state's Begin; Update forwards to the active state's Update. Both indices start at -1,
 * meaning no state yet.
 */
namespace PelveBex.EvilOfDarkness.Client
{
	using System;
	using System.Collections.Generic;

	public sealed class FiniteStateManager
	{
		public FiniteStateManager(bool allowedSameStateTransition = false)
		{
			this.states = new Dictionary<int, FiniteState>();
			this.allowedSameStateTransition = allowedSameStateTransition;
			ActiveState = PrevState = -1;
		}

		public void AddState(int index, Action Begin, Action Update, Action End)
		{
			this.states.Add(index, new FiniteState(Begin, Update, End));
		}

		public void ChangeToState(int newIndex)
		{
			// By default, re-entering the active index is ignored, so End and Begin don't rerun.
			if (this.allowedSameStateTransition == false && ActiveState == newIndex) return;
			if (this.activeState != null && this.activeState.End != null) this.activeState.End();
			// An unregistered index throws KeyNotFoundException here, after the old state's End
			// has already run.
			this.activeState = this.states[newIndex];
			PrevState = ActiveState;
			ActiveState = newIndex;
			if (this.activeState.Begin != null) this.activeState.Begin();
		}

		public void Update()
		{
			if (this.activeState != null && this.activeState.Update != null)
				this.activeState.Update();
		}

		public int ActiveState
		{
			get;
			private set;
		}
		public int SubState { get; set; }
		public int PrevState { get; private set; }

		private FiniteState activeState;
		private Dictionary<int, FiniteState> states;
		private bool allowedSameStateTransition; // 지정된 state는 무시하고 다시 시작 가능한지의 유무

		/// <summary>유한상태</summary>
		private class FiniteState
		{
			public Action Begin;
			public Action End;
			public Action Update;

			public FiniteState(Action Begin, Action Update, Action End)
			{
				this.Begin = Begin;
				this.Update = Update;
				this.End = End;
			}
		}
	}
}
