/*
 * Registers the owning entity as a physics blocker on Awake and unregisters it on destroy.
 */
using UnityEngine;

public sealed class EodEntityBlockerComponent : EodEntityComponent
{
	protected override void Awake()
	{
		base.Awake();
		EodPhysicsManager.Get.RegisterBlocker(entity);
	}

	protected override void OnDestroy()
	{
		EodPhysicsManager.Get.UnregisterBlocker(entity);
		base.OnDestroy();
	}
}
