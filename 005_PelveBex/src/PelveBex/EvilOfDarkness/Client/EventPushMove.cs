/*
 * Models a push as speed over time. Setup stores the direction and timings. Update, called once
 * per frame, advances the clock by Time.deltaTime and recomputes PushSpeed: the speed holds flat
 * until the end time, then eases to zero over the braking duration, and the push finishes once
 * that duration has passed or the speed drops to zero. Callers read PushSpeed and Direction until
 * IsFinished turns true.
 */
using UnityEngine;


namespace PelveBex.EvilOfDarkness.Client
{
	public class EventPushMove
	{
		private float speed ;
		private float elapsedTime = 0f ;
		private Vector3 direction;

		private float speedAtPushing ;
		private float durationPushing ;

		private float speedAtBreaking ;
		private float durationBreaking ;

		private bool isFinished = false ;

		// 옵션 : Push가 끝나는 시간 (0이면 Push 시간 사용)
		private float _EndTime = 0f ;

		//-------------------------------------------------
		// Setup
		//-------------------------------------------------
		public EventPushMove()
		{
		}
		public void Setup(Vector3 direction, float speedAtPushing, float speedAtBreaking, float durationPusing, float durationBreaking, float fEndTime = 0.0f)
		{			
			this.direction = direction ;
			this.speedAtPushing = speedAtPushing ;

			this.speedAtBreaking = speedAtBreaking ;

			// The push speed is the given value spread over the push duration, so 4 over 0.5 s
			// gives 8; a zero duration gives an infinite or NaN speed.
			this.speed = speedAtPushing / durationPusing ;
			this.durationPushing = durationPusing ;
			this.durationBreaking = durationBreaking ;			
			_EndTime = fEndTime ;
			if( _EndTime == 0.0f )
			{
				_EndTime = durationPusing ;
			}


			this.ResetCondition();
		}

		//-------------------------------------------------
		// Update
		//-------------------------------------------------
		public void Update()
		{
			if (this.isFinished)
			{
				return;
			}

			this.elapsedTime += Time.deltaTime;

			if ( elapsedTime < _EndTime )
			{
				speed = speedAtPushing / durationPushing ;
			}
			else if (elapsedTime >= _EndTime)
			{
				// Braking time is measured from durationPushing, and Mathf.Lerp clamps t to 0..1.
				// For example, braking 2 over 0.5 s after a 0.5 s push gives a speed of 4 at 0.5 s
				// and 2 at 0.75 s.
				float normalizedTime = (elapsedTime - durationPushing) / durationBreaking;
				speed = Mathf.Lerp(speedAtBreaking / durationBreaking, 0f, normalizedTime);
			}

			// _EndTime : 강제로 맞출 시간
			float fEndTime = _EndTime + this.durationBreaking ;

			if( elapsedTime >= fEndTime || speed <= 0)
			{
				this.speed = 0f;
				this.isFinished = true;
			}
		}

		public float PushSpeed
		{
			get { return this.speed; }
		}

		public Vector3 Direction
		{
			get { return this.direction; }
		}

		public bool IsFinished
		{
			get { return this.isFinished; }
		}

		//-------------------------------------------------
		// private
		//-------------------------------------------------
		private void ResetCondition()
		{
			this.isFinished = false;
			this.elapsedTime = 0f;
		}
	}
}//end of namespace
