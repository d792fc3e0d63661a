/*
 * Holds the single entity that activates triggers and a list of blocking entities. CheckCollision
 * tests a given axis-aligned bounds against the bounds of the activator's model collider, and
 * reports false while no activator is registered.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;

public sealed class EodPhysicsManager : MonoBehaviour {
    public static class GameObjectName {
        public const string Owner = "PhysicsManager";
    }

    private EodEntity target = null;

    private List<EodEntity> blockerList = null;

    public static EodPhysicsManager Get {
        get
        {
            return EodGameManager.Get.PhyscisManager;
        }
    }

    /// <summary>
    /// A new registration replaces the previous activator, since only one is tracked.
    /// </summary>
    public void RegisterTriggerActivator(EodEntity entity){
        target = entity;
    }

    public void UnregisterTriggerActivator(EodEntity entity) {
        target = null;
    }

    /// <summary>
    /// blockerList is created in Awake, so registering a blocker before Awake runs throws.
    /// </summary>
    public void RegisterBlocker( EodEntity entity ) {
        blockerList.Add( entity );
    }

    public void UnregisterBlocker( EodEntity entity ) {
        blockerList.Remove( entity );
    }

    public bool CheckCollision(Bounds targetBounds)
    {
        if(target == null) {
            return false;
        }

        return targetBounds.Intersects(target.ModelCollider.bounds);
    }

    private void Awake()
    {
        blockerList = new List<EodEntity>();
    }
}
