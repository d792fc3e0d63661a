/*
 * Gives every entity on the projectile owner's team an attack-power option and an attached visual
 * effect, while the projectile detects with damage ignored. Start sets the projectile flags, buffs
 * each ally if the owner is alive, then sends one buff packet through whichever network manager
 * the scene's mode selects. End only clears the flags and the counter. ProjectileEventBuilder
 * fills effectKey, effectDuration and buffPercent from the table row before Start runs.
 */
namespace PelveBex.EvilOfDarkness.Client
{
    using PelveBex.EvilOfDarkness.Data;
    using PelveBex.EvilOfDarkness.GameDatascript;
    using System.Collections.Generic;

    public sealed class EodProjectileEventAttPowDetection : ProjectileEvent
    {
        public string effectKey;
        public float effectDuration;
        /// <summary>
        /// Filled once in Start from the owner's team list and only iterated there.
        /// </summary>
        private List<EodEntity> lstEntity;

        public EodProjectileEventAttPowDetection()
        {

        }

        // project의 event가 시작되었을때 호출되는 함수
        public override void Start()
        {
            // Both flags are set before the owner check, so they change even when the owner is
            // missing or dead and no buff is given.
            projectile.ActivateDetection = true;
            projectile.IgnoreDamage = true;

            // The same index goes to AttatchEffect and into the network data, so the local and the
            // sent buff name one effect slot.
            int effectIndex = 3;

            // A missing or dead owner skips the buffs, the effects and the network send together.
            if (projectile.Owner != null && projectile.Owner.IsDead == false)
            {
                lstEntity = EodEntityManager.Get.GetListTeamEntity(projectile.Owner.ForceType);

                foreach (EodEntity eodAlly in lstEntity)
                {
                    if (eodAlly == null)
                        continue;

                    // buffPercent comes from table param2; effectDuration equals the event
                    // duration, as the builder sets it.
                    eodAlly.GetCombateAblility().GetOptMngSum.SetEctOption(null, EOptionBase.AttkPow_Factor, buffPercent, effectDuration, true, true);

                    var effectInstance = EodEffectManager.Get.ActivateEffect(effectKey, eodAlly, eodAlly.CashedTr, effectDuration);
                    if (effectInstance != null)
                    {
                        eodAlly.AttatchEffect(effectIndex, effectInstance);
                    }
                }

                // At most one send path runs: in Transcendence mode when the owner's
                // UpdateAblePlayer is true, in occupation mode when the owner is not a network
                // user. Any other mode sends nothing.
                if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
                {
                    if (projectile.Owner.UpdateAblePlayer == true)
                    {
                        OptionBuffNetData eodBuffData = new OptionBuffNetData();

                        eodBuffData.m_nForceTypeEnum = (int)projectile.Owner.ForceType;
                        eodBuffData.m_nOptionBaseEnum = (int)EOptionBase.AttkPow_Factor;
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
                        eodBuffData.m_nOptionBaseEnum = (int)EOptionBase.AttkPow_Factor;
                        eodBuffData.m_fBuffPercent = buffPercent;
                        eodBuffData.m_nEffectIndex = effectIndex;
                        eodBuffData.m_fEffectDuration = effectDuration;
                        eodBuffData.m_strEffectKey = effectKey;

                        EodOccupationManager.Get.SendNetOptionBuffData(eodBuffData);
                    }
                }
            }
        }

        // project의 event가 종료되었을때 호출되는 함수
        public override void End()
        {
            // The option and effects applied in Start are not removed here; their length was fixed
            // by effectDuration when they were applied.
            projectile.ActivateDetection = false;
            projectile.IgnoreDamage = false;

            m_nBuffNowCount = 0;
        }
    }
}
