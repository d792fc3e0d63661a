/*
 * Gives the entity an HP gauge borrowed from EodHUDHPGaugeManager only once it takes damage or
 * RefreshHPBar is called; later damage just refreshes the gauge it holds. The gauge is given back
 * on death and forgotten when the manager signals OnReleased, after which the next damage asks for
 * a new one.
 */
using PelveBex.EvilOfDarkness.Client.Entity;
using TableEnum = PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodEntityHPGaugeComponent : EodEntityComponent
{
    private EodHUDHPGauge lifeBarUI;
    /// <summary>
    /// Team passed to ActivateGage when a gauge is acquired, so SetHPGaugeColor affects only gauges
    /// acquired after it is called.
    /// </summary>
    public EodEntity.eForce eTeam = EodEntity.eForce.Red;

    protected override void Awake()
    {
        base.Awake();

        entity.OnDieEnter += OnDieEnter;
        eventManager.Register<OnDamaged>(OnDamaged);
    }

    public void SetHPGaugeColor(EodEntity.eForce eTeamCheck)
    {
        eTeam = eTeamCheck;
    }

    protected override void OnDestroy()
    {
        eventManager.Unregister<OnDamaged>(OnDamaged);
    }

    private void OnDamaged(OnDamaged entityEvent)
    {
        // Outside occupation mode, damage to an entity whose UpdateAblePlayer is false shows no
        // gauge; in occupation mode that check is skipped.
        if (EodSceneManager.Get.NetworkGameMode != ENetworkGameMode.eOccupationMode)
        {
            if (entity.UpdateAblePlayer == false)
                return;


            if (lifeBarUI != null)
            {
                lifeBarUI.Refresh();
                return;
            }

            // A null result from the manager leaves the entity without a gauge, and the next
            // damage tries again.
            lifeBarUI = EodHUDHPGaugeManager.Get.GetHPGauge();
            if (lifeBarUI != null)
            {
                lifeBarUI.OnReleased += OnReleasedLifeBarUI;
                lifeBarUI.ActivateGage(entity, eTeam);
            }
            
        }
        else
        {
            if (lifeBarUI != null)
            {
                lifeBarUI.Refresh();
                return;
            }

            lifeBarUI = EodHUDHPGaugeManager.Get.GetHPGauge();
            if (lifeBarUI != null)
            {
                lifeBarUI.OnReleased += OnReleasedLifeBarUI;
                lifeBarUI.ActivateGage(entity, eTeam);
            }
        }
    }

    public void RefreshHPBar()
    {
        if (lifeBarUI != null)
        {
            // A held gauge is reset only while its object is active.
            if(lifeBarUI.gameObject.activeSelf == true)
            {
                lifeBarUI.ResetGage();
            }

            return;
        }

        lifeBarUI = EodHUDHPGaugeManager.Get.GetHPGauge();
        if (lifeBarUI != null)
        {
            lifeBarUI.OnReleased += OnReleasedLifeBarUI;
            lifeBarUI.ActivateGage(entity, eTeam);
        }
    }

    private void OnReleasedLifeBarUI()
    {
        if (lifeBarUI != null)
        {
            lifeBarUI.OnReleased -= OnReleasedLifeBarUI;

            lifeBarUI = null;
        }
    }

    private void OnDieEnter()
    {
        // In boss raid the player's own gauge stays up after death.
        if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.BOSSRAID_MODE && entity == EodSceneManager.Get.CurrentScene.GetMyEntity())
        {
            return;
        }

        if (lifeBarUI != null)
        {
            lifeBarUI.Release();
            lifeBarUI = null;
        }
    }
}
