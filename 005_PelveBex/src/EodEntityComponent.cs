/*
 * Base for entity components. Awake caches the EodEntity on the same GameObject and its event
 * manager, so subclasses must call base.Awake before using either.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Client.Entity;

public abstract class EodEntityComponent : MonoBehaviour
{
    protected EodEntity entity;
    protected EventManager eventManager;

    protected virtual void Awake()
    {
        this.entity = base.GetComponent<EodEntity>();
        this.eventManager = this.entity.EventManager;
    }

    protected virtual void OnDestroy()
    {
        StopAllCoroutines ();
    }
}
