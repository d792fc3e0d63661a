/*
 * Counts hits for the owning entity's combo display. Awake creates a ComboHit UI unit, sets it to
 * hide 3 seconds after the last hit, and subscribes to OnHit. Each OnHit event or SetCombo call
 * adds one hit.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Client.Entity;

public sealed class EodEntityComboHitComponent : EodEntityComponent
{
    private EodUIComboHit hitUI;

    protected override void Awake()
    {
        base.Awake();

        this.hitUI = EodUIManager.Get.GenerateUIUnit("ComboHit", EodUIManager.eAttachType.ComboEffect) as EodUIComboHit;
        this.hitUI.ComboDuration = 3f; // 콤보 후 3초있다가 ui가 꺼짐

        this.eventManager.Register<OnHit>(this.OnHit);
    }

    protected override void OnDestroy()
    {
        this.eventManager.Unregister<OnHit>(this.OnHit);

        base.OnDestroy();
    }

    private void OnHit(OnHit entityEvent)
    {
        this.hitUI.IncreaseHit(this.entity);
    }
    public void SetCombo()
    {
        this.hitUI.IncreaseHit(this.entity);
    }
}
