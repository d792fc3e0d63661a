/*
 * Heals either the owner alone or the owner's whole team. Start sets the projectile flags, chooses
 * the target list, attaches an effect to each target and sends one buff packet; EventTick then
 * heals every stored target by a share of the owner's maximum life and reports each heal over the
 * network. The list chosen in Start is the one EventTick heals, so Start must run first. End
 * clears the flags and the tick counter.
 */
namespace PelveBex.EvilOfDarkness.Client
{
    using PelveBex.EvilOfDarkness.Data;
    using PelveBex.EvilOfDarkness.GameDatascript;
    using System.Collections.Generic;

    public sealed class EodProjectileEventHealDetection : ProjectileEvent
    {
        public string effectKey;
        public float effectDuration;
        /// <summary>
        /// True for the self-heal table type: only the owner is targeted; false targets the owner's
        /// team.
        /// </summary>
        public bool m_bOwnerTarget;
        private List<EodEntity> lstEntity;

        public EodProjectileEventHealDetection()
        {

        }

        // project의 event가 시작되었을때 호출되는 함수
        public override void Start()
        {
            projectile.ActivateDetection = true;
            projectile.IgnoreDamage = true;

            int effectIndex = 1;

            if (projectile.Owner != null && projectile.Owner.IsDead == false)
            {
                // Only the main player's combo is advanced; the component is read with
                // GetComponent on each Start.
                if (projectile.Owner.m_bMainPlayer)
                {
                    projectile.Owner.GetComponent<EodEntityComboHitComponent>().SetCombo();
                }

                if (m_bOwnerTarget)
                {
                    // A new one-element list so EventTick heals only the owner.
                    lstEntity = new List<EodEntity>();
                    lstEntity.Add(projectile.Owner);
                }
                else
                {
                    lstEntity = EodEntityManager.Get.GetListTeamEntity(projectile.Owner.ForceType);
                }

                // Effects go in slot 1, the same index sent in the packet below.
                foreach (EodEntity eodAlly in lstEntity)
                {
                    var effectInstance = EodEffectManager.Get.ActivateEffect(effectKey, eodAlly, eodAlly.CashedTr, effectDuration);
                    if (effectInstance != null)
                    {
                        eodAlly.AttatchEffect(effectIndex, effectInstance);
                    }
                }
            }

            // Like the effects above, the sends below need a live owner.
            if (projectile.Owner == null || projectile.Owner.IsDead)
            {
                return;
            }

            if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
            {
                if (projectile.Owner.UpdateAblePlayer == true)
                {
                    OptionBuffNetData eodBuffData = new OptionBuffNetData();

                    eodBuffData.m_nForceTypeEnum = (int)projectile.Owner.ForceType;
                    // A heal applies no stat option, so -1 is sent in place of an EOptionBase
                    // value.
                    eodBuffData.m_nOptionBaseEnum = -1;
                    eodBuffData.m_fBuffPercent = buffPercent;
                    eodBuffData.m_nEffectIndex = effectIndex;
                    eodBuffData.m_fEffectDuration = effectDuration;
                    eodBuffData.m_strEffectKey = effectKey;

                    EodPartyClientManager.Get.SendNetOptionBuffData(eodBuffData);
                }
            }
            else if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
            {
                if (projectile.Owner.m_bNetworkUser == false)
                {
                    Send_OptionBuffData eodBuffData = new Send_OptionBuffData();

                    eodBuffData.m_nForceTypeEnum = (int)projectile.Owner.ForceType;
                    eodBuffData.m_nOptionBaseEnum = -1;
                    eodBuffData.m_fBuffPercent = buffPercent;
                    eodBuffData.m_nEffectIndex = effectIndex;
                    eodBuffData.m_fEffectDuration = effectDuration;
                    eodBuffData.m_strEffectKey = effectKey;

                    EodOccupationManager.Get.SendNetOptionBuffData(eodBuffData);
                }
            }
        }

        /// <summary>
        /// Each tick counts itself in m_nBuffNowCount and heals every target chosen in Start.
        /// </summary>
        public override void EventTick()
        {
            m_nBuffNowCount++;

            if (projectile.Owner != null && projectile.Owner.IsDead == false)
            {
                // The amount comes from the owner's maximum life, not each target's. Example:
                // LifeMax 2000 and buffPercent 5 give 2000 * 0.05 = 100 HP per target per tick.
                float buffHp = projectile.Owner.GetCombateAblility().LifeMax * (buffPercent / 100f);

                // lstEntity stays null when Start found no live owner, so no heal happens.
                if (null != lstEntity)
                {
                    foreach (EodEntity eodAlly in lstEntity)
                    {
                        eodAlly.GetCombateAblility().HealBuff(buffHp);

                        // Each healed target is reported separately, under the same owner
                        // conditions as the buff packet in Start.
                        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence && projectile.Owner.UpdateAblePlayer == true)
                        {
                            EodPartyClientManager.Get.SendNetAddLife(eodAlly._EntityKey, buffHp);
                        }
                        else if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode && projectile.Owner.m_bNetworkUser == false)
                        {
                            EodOccupationManager.Get.SendNetAddLife(eodAlly._EntityKey, buffHp);
                        }
                    }
                }
            }
        }

        // project의 event가 종료되었을때 호출되는 함수
        public override void End()
        {
            // Also resets the tick count that EventTick raised.
            projectile.ActivateDetection = false;
            projectile.IgnoreDamage = false;

            m_nBuffNowCount = 0;
        }
    }
}
