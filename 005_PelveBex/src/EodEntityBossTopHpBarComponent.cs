/*
 * Drives a shared boss health panel, looked up by the key "BossMonsterMainInfo", from one boss
 * entity. StartBossType marks the entity as a boss and subscribes to its damage and death. Each
 * damage event shows the panel and either claims it, when ChangeAble is set, or refreshes the HP
 * gauge if the panel already shows this monster's name. While the panel is visible, Update counts
 * the time since the last HP refresh and releases the panel after ten seconds. Death releases it
 * at once, clearing the owner and setting ChangeAble so another boss can claim it.
 */
using UnityEngine;

public sealed class EodEntityBossTopHpBarComponent : EodEntityComponent
{
    private EodEntity.eForce eTeam = EodEntity.eForce.Red;
    private EodHUDHPGauge lifeBarUI;
    private string monsterName = string.Empty;
    private bool boss = false;
    private bool bVisible = false;
    /// <summary>
    /// Seconds since the last HP refresh, counted only while bVisible is set.
    /// </summary>
    private float fHideTick = .0f;

    public EodEntityBossTopHpBarComponent()
    {
    }

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Without this call the component ignores damage and death; the boss flag also tells OnDestroy
    /// whether to unregister.
    /// </summary>
    public void StartBossType(string strName)
    {
        boss = true;
        monsterName = strName;

        entity.OnDieEnter += new System.Action(OnDieEnter);
        eventManager.Register<PelveBex.EvilOfDarkness.Client.Entity.OnDamaged>(new PelveBex.EvilOfDarkness.Client.Entity.EventManager.EventCallback<PelveBex.EvilOfDarkness.Client.Entity.OnDamaged>(this.OnDamaged));
    }

    protected override void OnDestroy()
    {
        if (boss == true)
        {
            eventManager.Unregister<PelveBex.EvilOfDarkness.Client.Entity.OnDamaged>(new PelveBex.EvilOfDarkness.Client.Entity.EventManager.EventCallback<PelveBex.EvilOfDarkness.Client.Entity.OnDamaged>(this.OnDamaged));
        }
    }

    private void RefereshBossUI()
    {
        // Releasing the panel stops the Update timer and leaves ChangeAble set with no owner, so
        // the next damaged boss takes the panel over.
        bVisible = false;
        fHideTick = 0f;

        EodUIBossMonsterMainInfo bossMainInfo = EodUIManager.Get.GetUIUnit("BossMonsterMainInfo") as EodUIBossMonsterMainInfo;
        bossMainInfo.ChangeAble = true;
        bossMainInfo.Owner = null;

        EodUIManager.Get.SetVisible("BossMonsterMainInfo", false);
    }

    public void Update()
    {
        if (bVisible == true)
        {
            fHideTick += Time.deltaTime;

            // SetHP resets the tick, so the panel stays up as long as hits keep landing less than
            // ten seconds apart.
            if (fHideTick >= 10f)
            {
                RefereshBossUI();
            }
        }
    }

    private void SetBossName()
    {
        EodUIBossMonsterMainInfo bossMainInfo = EodUIManager.Get.GetUIUnit("BossMonsterMainInfo") as EodUIBossMonsterMainInfo;
        bossMainInfo.SetBossName(monsterName);
    }

    private void SetHP()
    {
        fHideTick = 0f;

        EodUIBossMonsterMainInfo bossMainInfo = EodUIManager.Get.GetUIUnit("BossMonsterMainInfo") as EodUIBossMonsterMainInfo;
        bossMainInfo.Owner = entity;
        // The gauge takes the fraction of life remaining.
        float fRatio = entity.GetCombateAblility().Life / entity.GetCombateAblility().LifeMax;
        bossMainInfo.SetBossGage(fRatio);
    }

    private bool IsMyOwner()
    {
        bool bSame = false;

        EodUIBossMonsterMainInfo bossMainInfo = EodUIManager.Get.GetUIUnit("BossMonsterMainInfo") as EodUIBossMonsterMainInfo;
        if (bossMainInfo.Owner == entity)
        {
            bSame = true;
        }

        return bSame;
    }

    private void OnDamaged(PelveBex.EvilOfDarkness.Client.Entity.OnDamaged entityEvent)
    {
        // King-grade monsters in PvP mode never touch the panel.
        if ((EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.EIGM_PVP) &&
            (entity.eGrade == PelveBex.EvilOfDarkness.TableEnum.eMonsterGrade.EMG_KING))
        {
            return;
        }

        bVisible = EodUIManager.Get.GetVisible("BossMonsterMainInfo");

        if (bVisible == false)
        {
            EodUIManager.Get.SetVisible("BossMonsterMainInfo", true);

            EodUIBossMonsterMainInfo bossMainInfo = EodUIManager.Get.GetUIUnit("BossMonsterMainInfo") as EodUIBossMonsterMainInfo;
            // A free panel is claimed with name, HP and SetNewBoss; a held one only gets HP
            // updates from a monster with the same name.
            if (bossMainInfo.ChangeAble == true)
            {
                SetBossName();
                SetHP();
                bossMainInfo.SetNewBoss();
            }
            else
            {
                if (bossMainInfo.IsEqualBossName(monsterName) == true)
                {
                    SetHP();
                }
            }
        }
        else
        {
            EodUIBossMonsterMainInfo bossMainInfo = EodUIManager.Get.GetUIUnit("BossMonsterMainInfo") as EodUIBossMonsterMainInfo;
            if (bossMainInfo.ChangeAble == true)
            {
                // The name is rewritten only when a different entity owned the panel last.
                if (IsMyOwner() == false)
                {
                    SetBossName();
                }
                SetHP();
                bossMainInfo.SetNewBoss();
            }
            else
            {
                if (bossMainInfo.IsEqualBossName(monsterName) == true)
                {
                    SetHP();
                }
            }
        }
    }

    private void OnDieEnter()
    {
        // Releases the panel whenever it is visible, without checking which entity owns it.
        bVisible = EodUIManager.Get.GetVisible("BossMonsterMainInfo");
        if (bVisible == true)
        {
            RefereshBossUI();
        }
    }
}
