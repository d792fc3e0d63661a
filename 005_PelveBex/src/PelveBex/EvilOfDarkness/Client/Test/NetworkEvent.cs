/*
 * Drives one request/response step of a scripted client test through a network event handler. Test
 * binds the subclass to its handler through SetupTransfer, can skip the send through
 * transferCondition, and otherwise asks the handler to transfer. The handler then calls OnTransfer
 * to fill the request and OnComplete with the result code and response. OnComplete runs the
 * optional hooks around the subclass's Complete and then calls the shared test object's Next to
 * advance or Stop to halt.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using System;

namespace PelveBex.EvilOfDarkness.Client.Test
{
	public abstract class NetworkEvent<TRequest, TResponse> : INetworkEvent
	{
		public delegate void TransferCallback(INetworkEvent eventHandler);
		public delegate void CompleteCallback(INetworkEvent eventHandler);
		public delegate bool ConditionCallback(INetworkEvent eventHandler);
		/// <summary>
		/// Returns whether the test should go on after a nonzero result; see OnComplete for how the
		/// two failure hooks combine.
		/// </summary>
		public delegate bool FailedCallback(int result);

		public TransferCallback preTransfer;
		public TransferCallback postTransfer;

		public CompleteCallback preComplete;
		public CompleteCallback postComplete;

		public FailedCallback preFailed;
		public FailedCallback postFailed;

		public string key;

		/// <summary>
		/// -1 is the default whenever a subclass constructor is given no index.
		/// </summary>
		public int index = -1;

		public ConditionCallback transferCondition;

		public UInt64 userID;
		public UInt64 authenticationNumber;

		protected IEodTestBase testObject;
        protected IEodNetworkEvent networkEventhandler;

		public NetworkEvent(IEodTestBase testObject)
		{
			this.testObject = testObject;
		}

		public virtual void Clear()
		{
			if (networkEventhandler != null)
			{
				networkEventhandler.Reset();
			}
		}

		/// <summary>
		/// SetupTransfer runs before the condition check, so the handler is bound even when the
		/// send is skipped. A false condition calls Next at once. If the handler is null, neither a
		/// transfer nor Next happens.
		/// </summary>
		public void Test()
		{
			SetupTransfer();

			bool transfer = true;

			if (transferCondition != null)
				transfer = transferCondition(this);

			if (transfer == false)
			{
				testObject.Next();
			}
			else
			{
				if (networkEventhandler != null)
					networkEventhandler.Transfer();
			}
		}

		public void OnTransfer(TRequest protocol)
		{
			if (preTransfer != null)
				preTransfer(this);

			Transfer(protocol);

			if (postTransfer != null)
				postTransfer(this);
		}

		public void OnComplete(int result, TResponse protocol)
		{
			if (result == 0)
			{
				if (preComplete != null)
					preComplete(this);

				Complete(result, protocol);

				if (postComplete != null)
					postComplete(this);

				testObject.Next();
			}
			else
			{
				// A failure continues by default. When postFailed is set, its answer replaces
				// whatever preFailed returned: if preFailed returns false and postFailed returns
				// true, Next is still called.
				bool next = true;

				if (preFailed != null)
					next = preFailed(result);

				Complete(result, protocol);

				if (postFailed != null)
					next = postFailed(result);

				if (next == true)
					testObject.Next();
				else
					testObject.Stop();
			}
		}

		public TransferCallback PreTransfer { get { return preTransfer; } set { preTransfer = value; } }
		public TransferCallback PostTransfer { get { return postTransfer; } set { postTransfer = value; } }

		public CompleteCallback PreComplete { get { return preComplete; } set { preComplete = value; } }
		public CompleteCallback PostComplete { get { return postComplete; } set { postComplete = value; } }

		public FailedCallback PreFailed { get { return preFailed; } set { preFailed = value; } }
		public FailedCallback PostFailed { get { return postFailed; } set { postFailed = value; } }

		protected abstract void SetupTransfer();
		protected abstract void Transfer(TRequest protocol);
		protected abstract void Complete(int result, TResponse protocol);

		protected virtual void Error(int result, TResponse protocol)
		{
		}

		protected void Log(string text)
		{
			UnityEngine.Debug.Log(text);
		}

        public IEodNetworkEvent NetworkEventhandler => networkEventhandler;
    }
}
