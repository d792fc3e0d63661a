/*
 * Looks up camera shake data by the key in each ShakeCamera event and passes it to the camera; it
 * listens only between Awake and OnDestroy.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.GameDatascript;

public class EodEntityShakeCameraComponent : EodEntityComponent {
	
	protected override void Awake()
	{
		base.Awake();
		
		eventManager.Register<ShakeCamera>(OnShakeCamera);
	}
	
	protected override void OnDestroy()
	{
		eventManager.Unregister<ShakeCamera>(OnShakeCamera);
		
		base.OnDestroy();
	}
	
	void OnShakeCamera(ShakeCamera entityEvent)
	{
		//카메라 흔들기 정보를 받아서 처리합니다.
		CameraShake tempCameraShake = EodGameDatascriptManager.Get.CameraShakeTable.GetData(entityEvent.shakeKey);
		EodCamera.Get.ShakeCamera(tempCameraShake);

	}
}
