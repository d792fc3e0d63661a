/*
 * Base class for an event placed on a timeline and tied to an owner entity. Subclasses override
 * the empty Start, Update, End, Stop and resource hooks. Callers set Owner, EventStartTime and
 * Duration, call Initialize, then feed Update(float) the time elapsed on the timeline. That call
 * fires Start once the speed-scaled start time is reached, runs the parameterless Update on each
 * later call while the event is running, and fires End once the scaled end time has passed.
 * IsWorking is true only between Start and End.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

namespace PelveBex.EvilOfDarkness.Client
{
	public abstract class TimeEvent
	{
		/// <summary>
		/// Must be assigned through Owner before Initialize or Update(float), since both
		/// dereference it without a null check.
		/// </summary>
		protected EodEntity owner;
		protected float startTime;
		protected float duration;
		protected bool started;
		protected bool finished;
		protected float _elapsedTime;
		/// <summary>
		/// Product of attackSpeedFactor and the owner's current TimeCtrlSpeed, recomputed on every
		/// Update(float). A change in TimeCtrlSpeed therefore moves both thresholds while the event
		/// runs.
		/// </summary>
		protected float _LastSpeedFactor;

		/// <summary>
		/// Taken from the owner's AttackRatio by Initialize, or 1 when the owner is dead, and then
		/// kept for the whole run.
		/// </summary>
		private float attackSpeedFactor = 1.0f;

		protected TimeEvent()
		{
		}

		public virtual void PrepareResourceNew()
		{
		}

		public virtual void PrepareResource()
		{
		}

		public virtual void Start()
		{
		}

		public virtual void End()
		{
		}

		public virtual void Update()
		{
		}
		
		public virtual void Stop()
        {
        }

		/// <summary>
		/// Prepares a fresh run. It fixes the attack factor and clears the started and finished
		/// flags, so Start and End can fire again on the next pass.
		/// </summary>
		public void Initialize()
		{
			if (owner.IsDead == false)
			{
				attackSpeedFactor = owner.GetCombateAblility().AttackRatio;
			}
			else
			{
				attackSpeedFactor = 1.0f;
			}

			_elapsedTime = 0.0f;
			finished = false;
			started = false;
		}

		/// <summary>
		/// elapsedTime is time measured from the timeline's origin, not a per-frame delta. Start
		/// and End are chosen by comparing it with startTime and duration divided by the speed
		/// factor.
		/// </summary>
		public void Update(float elapsedTime)
		{
			_LastSpeedFactor = attackSpeedFactor * owner.GetCombateAblility().TimeCtrlSpeed;
			if (started == false)
			{
				// Example: with startTime 2 and a combined factor of 2, Start fires on the first
				// call where elapsedTime reaches 1.
				if (elapsedTime >= startTime / _LastSpeedFactor)
				{
					started = true;
					Start();
				}
			}
			else
			{
				// Once finished, calls only zero _elapsedTime, so neither Start nor End fires
				// again until Initialize.
				if (finished)
				{
					_elapsedTime = 0;
					return;
				}

				// Counts Unity frame time since Start. It uses Time.deltaTime, not the passed
				// elapsedTime, and is not divided by the speed factor.
				_elapsedTime += Time.deltaTime;
				Update();

				// A subclass Update can set finished itself to end early; End is then not called
				// here.
				if (finished)
					return;

				// Example: startTime 2, duration 4 and factor 2 give 2/2 + 4/2 = 3, so End fires
				// on the first call at or after elapsedTime 3. The Start call and the End check
				// never happen in the same pass.
				if (elapsedTime >= startTime / _LastSpeedFactor + duration / _LastSpeedFactor && finished == false)
				{
					_elapsedTime = 0;
					finished = true;
					End();
				}
			}
		}

		public EodEntity Owner
		{
			get { return owner; }
			set { owner = value; }
		}

		public float EventStartTime
		{
			get { return startTime; }
			set { startTime = value; }
		}

		public float Duration
		{
			get { return duration; }
			set { duration = value; }
		}

		public bool IsWorking
		{
			get
			{
				return started && !finished ? true : false;
			}
		}
	}
}
