/*
 * Switches the camera to a custom configuration while the local player's entity is within a radius
 * of this object, and restores the camera's original configuration when the entity leaves. Update
 * first polls the current scene until the entity exists, then compares distances each frame. Entry
 * applies only in Normal mode with no camera event running; exit restores in Normal mode or during
 * an event.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;

public class EodCameraTriggerConfig : MonoBehaviour
{
	public	float					_TriggerRadius = 5.0f;
	public	float					m_fGizmoAlpha = 0.4f;
	private Transform				cachedTransform;
	public bool 					useCustomCameraView = false;	
	public CameraConfiguration		cameraConfig;
	public float					_ChangeTime = 0.0f;
	public bool						reOperationConfig = true;



	/// <summary>
	/// Latches true once the entity is found and is never reset here, so the entity is fetched only
	/// once.
	/// </summary>
	bool							_MyEntityAlive = false;			// 유니티엔 와는 다르게 직사렬로 함수처리 된다... 안드로이드와 처리 순서가 달라.
	EodEntity						_MyEntity = null;
	bool							_TriggerIn = false;
	/// <summary>
	/// Records whether a camera event was running at the last entry attempt, so the next entry uses
	/// a 0.5-second blend instead of _ChangeTime.
	/// </summary>
	bool							_OldCameraEffectState = false;

	void Awake()
	{
		cachedTransform = transform;
	}

	void OnDrawGizmos() 
	{ 
		Color gizmoColor = Color.green;
		gizmoColor.a = m_fGizmoAlpha;
		Gizmos.color = gizmoColor;
		Gizmos.DrawSphere(transform.position, _TriggerRadius); 
	}





	void Update()
	{
		if ( false == useCustomCameraView )
		{
			return;
		}

		if ( false == _MyEntityAlive )
		{
			_MyEntity = EodSceneManager.Get.CurrentScene.GetMyEntity ();

			if ( null != _MyEntity )
			{
				_MyEntityAlive = true;
			}
		}
		else
		{
			if ( null != _MyEntity && false == _MyEntity.IsDead )
			{
				// The check is inclusive, so at exactly _TriggerRadius the player counts as
				// inside.
				if ( ( (_MyEntity.Position - cachedTransform.position).magnitude ) <= _TriggerRadius )
				{
					if ( false == _TriggerIn )
					{
						if ( (EodCamera.eMode.Normal == EodCamera.Get.Mode ) &&
						    ( false == EodCamera.Get.IsCameraEvent() ) )
						{
							_TriggerIn = true;

							if ( true == _OldCameraEffectState )
							{
								EodCamera.Get.SetChangeCameraConfig(cameraConfig, 0.5f, false );
							}
							else
							{
								EodCamera.Get.SetChangeCameraConfig(cameraConfig, _ChangeTime, false );
							}

							EodCamera.Get.SetReturnRotateCamera ( -2 );
						}

						_OldCameraEffectState = EodCamera.Get.IsCameraEvent ();
					}
				}
				else
				{
					if ( _TriggerIn == true )
					{
						// 백업한 원본을 불러온다.
						if ( ( EodCamera.eMode.Normal == EodCamera.Get.Mode ) ||
						    ( true == EodCamera.Get.IsCameraEvent() ) )
						{
							_TriggerIn = false;

							if ( true == EodCamera.Get.IsCameraEvent () )
							{
								EodCamera.Get.SetChangeCameraConfig (EodCamera.Get.OriginalCameraConfig, 0.2f, true );
							}
							else
							{
								EodCamera.Get.SetChangeCameraConfig (EodCamera.Get.OriginalCameraConfig, _ChangeTime, true );
							}

							EodCamera.Get.SetReturnRotateCamera ( -2 );

							// With reOperationConfig false, the trigger works only once, because
							// after the first exit Update returns early.
							if ( false == reOperationConfig )
							{
								useCustomCameraView = false;
							}

						}
					}
				}
			}
		}
	}	
}
