/*
 * Registers the owning entity with the physics manager as a trigger activator on Awake, and
 * unregisters it on OnDestroy.
 */
using UnityEngine;

public sealed class EodEntityTriggerComponent : EodEntityComponent
{
    protected override void Awake()
    {
        base.Awake();
        EodPhysicsManager.Get.RegisterTriggerActivator(entity);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        EodPhysicsManager.Get.UnregisterTriggerActivator(entity);
    }
}
