/*
 * Base type for messages with a three-step state cycle driven by Update. ReadyToUse waits until
 * the send interval counts down to zero, then becomes Using. On the next Update the message
 * returns to NotUsed through Reset.
 */
using System;

namespace PelveBex.EvilOfDarkness.Client
{
	public abstract class EodGameMessage
	{
		public enum	Type
		{
			None = 0,
		}

		public enum	State
		{
			NotUsed = 0,
			ReadyToUse,
			Using,
		}

		private Type		eventType;
		private State		useState;

		private float		remainSendIntervalTime;

		/////////////////////////////////////////////////////////////////////
		//Function
		//생성자
		protected EodGameMessage()
		{
		}

		public void Update(float FrameTime)
		{
			remainSendIntervalTime -= FrameTime;

			UpdateState();
		}

		protected virtual void Reset()
		{
			eventType = Type.None;
			useState = State.NotUsed;
			remainSendIntervalTime = 0.0f;
		}

		private void UpdateState()
		{
			switch (useState)
			{
			case State.ReadyToUse:
				if (remainSendIntervalTime <= 0.0f)
				{
					useState = State.Using;
				}
				break;
			case State.Using:
			{
				useState = State.NotUsed;

				Reset();
			}
			break;
			}
		}

	}
}
