/*
 * Mirrors the entity's measured life and stamina onto a CharacterMiniInfo UI unit created in
 * Awake, updating it on each OnUpdateMeasuringStatus event until OnDestroy unregisters the
 * handler.
 */
using PelveBex.EvilOfDarkness.Client.Entity;

public sealed class EodEntityHPBarComponent : EodEntityComponent
{
    private EodUICharMiniInfo guiMyCharacterInfo;

    protected override void Awake()
    {
        base.Awake();

        eventManager.Register<OnUpdateMeasuringStatus>(OnUpdateStatus);

        guiMyCharacterInfo = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
    }

    protected override void OnDestroy()
    {
        eventManager.Unregister<OnUpdateMeasuringStatus>(OnUpdateStatus);

        base.OnDestroy();
    }

    private void OnUpdateStatus(OnUpdateMeasuringStatus componentEvent)
    {
        guiMyCharacterInfo.SetLifePoint(componentEvent.updateStatus.Life, componentEvent.updateStatus.LifeMax);
        // Stamina values feed the magic-point display.
        guiMyCharacterInfo.SetMagicPoint(componentEvent.updateStatus.Stamina, componentEvent.updateStatus.StaminaMax);
    }
}
