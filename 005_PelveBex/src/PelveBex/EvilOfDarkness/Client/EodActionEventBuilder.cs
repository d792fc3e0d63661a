/*
 * Turns action event records into TimeEvent objects chosen by event type. Each one copies the
 * start time, duration and Param1, which becomes the effect, sound or shake key. A type the
 * builder does not map returns null. The play-effect event activates a pooled effect at Start, can
 * shorten its life, and releases it in Update or End. The sound event plays at the owner's
 * position, and the shake event sends a camera event to the owner.
 */
#pragma warning disable 0168

using UnityEngine;

using PelveBex.EvilOfDarkness.GameDatascript;


namespace PelveBex.EvilOfDarkness.Client
{
	public static class ActionEventBuilder
	{
		public static TimeEvent CreateAction( PelveBex.EvilOfDarkness.Data.ActionEvent data )
		{
			switch( data.EventType )
			{
			case PelveBex.EvilOfDarkness.TableEnum.eActionEventType.PlayEffect :
				return new ActionEventPlayEffect() { EventStartTime = data.StartTime , Duration = data.Duration , effectKey = data.Param1 };
			case PelveBex.EvilOfDarkness.TableEnum.eActionEventType.PlaySound :
				return new ActionEventPlaySound() { EventStartTime = data.StartTime , Duration = data.Duration , soundKey = data.Param1 };
			case PelveBex.EvilOfDarkness.TableEnum.eActionEventType.ShakeCamera :
				return new ActionEventShakeCamera() { EventStartTime = data.StartTime , Duration = data.Duration , shakeKey = data.Param1 };
			default :
				return null;
			}
		}
	}

	public sealed class ActionEventPlayEffect : TimeEvent
	{
		public string			effectKey;
		
		private EodEffect		usedEffect;
		public override void PrepareResourceNew()
		{
			EodEffectManager.Get.PrepareNew(effectKey);
		}		
		
		public override void PrepareResource()
		{
			EodEffectManager.Get.Prepare(effectKey);
		}

		public override void Start()
		{
			// entity is null when the owner has no EodEntity, and it is passed on as is.
			EodEntity entity = owner.transform.GetComponent<EodEntity>();
			
			usedEffect = EodEffectManager.Get.ActivateEffect(effectKey, entity , owner.transform , 0.0f , false , true );
			
			if( usedEffect != null )
			{
				// A nonzero Duration can shorten the effect. For example, start 0.5 and duration
				// 1.0 against an effect duration of 3.0 sets the effect duration to 1.5.
				if ( 0.0f != this.duration && this.startTime + this.duration < usedEffect.EffectDuration )
				{
					usedEffect.EffectDuration = this.startTime + this.duration;
				}
			}
			else
			{
				// 이펙트 발생에 실패하면.. 무조건 이벤트가 완료되도록 한다.
				finished = true;
			}
		}
		
		public override void End()
		{
			// Update may already have released the effect and cleared it, so this returns without
			// releasing it a second time.
			if( null == usedEffect ) { return ;}

			_elapsedTime = 0.0f;
			
			usedEffect.Release();
			usedEffect = null;
		}
		
		public override void Update()
		{
			if( null == usedEffect ) { return ; }
			
			// With effectDuration 2.0 and a factor of 0.5, the event finishes after 4.0 s of
			// _elapsedTime.
			if( _elapsedTime >= ( usedEffect.Data.effectDuration / _LastSpeedFactor ) )
			{
				finished = true;
				
				_elapsedTime = 0.0f;
				usedEffect.Release();
				usedEffect = null;
			}
		}
	}

	public sealed class ActionEventPlaySound : TimeEvent
	{
		public string soundKey;

		public override void Start()
		{
			EodSoundManager.Get.PlaySound(owner.Position , soundKey);
		}
	}

	public sealed class ActionEventShakeCamera : TimeEvent
	{
		public string shakeKey;
	
		public override void Start()
		{
			var cameraEvent = Entity.ShakeCamera.Create();
			
			cameraEvent.shakeKey = shakeKey;
			
			owner.SendEvent( cameraEvent );
		}
	}
}
