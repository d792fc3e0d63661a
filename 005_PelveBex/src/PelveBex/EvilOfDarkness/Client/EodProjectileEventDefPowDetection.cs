/*
 * Gives every entity on the projectile owner's team a damage-decrease option and an attached
 * visual effect, while the projectile detects with damage ignored. It follows the same path as the
 * attack-power event: flags first, then a per-ally option and effect when the owner is alive, then
 * one packet for the current network mode. End resets the projectile flags and the inherited
 * counter but leaves the applied option in place.
 */
namespace PelveBex.EvilOfDarkness.Client
{
    using PelveBex.EvilOfDarkness.Data;
    using PelveBex.EvilOfDarkness.GameDatascript;
    using System.Collections.Generic;

    public sealed class EodProjectileEventDefPowDetection : ProjectileEvent
    {
        public string effectKey;
        public float effectDuration;
        /// <summary>
        /// Team list captured in Start; nothing else reads it.
        /// </summary>
        private List<EodEntity> lstEntity;

        public EodProjectileEventDefPowDetection()
        {

        }

        // project의 event가 시작되었을때 호출되는 함수
        public override void Start()
        {
            // Set before the owner check, so the projectile flags change even if no buff can be
            // applied.
            projectile.ActivateDetection = true;
            projectile.IgnoreDamage = true;

            // Effect slot for this buff; it is also written into the network data so both sides
            // use the same slot.
            int effectIndex = 2;

            // A null or dead owner means no buff, no effect and no packet.
            if (projectile.Owner != null && projectile.Owner.IsDead == false)
            {
                lstEntity = EodEntityManager.Get.GetListTeamEntity(projectile.Owner.ForceType);

                foreach (EodEntity eodAlly in lstEntity)
                {
                    // DmgDecr_Adjust is scaled by buffPercent from param2 and lasts
                    // effectDuration, which the builder makes equal to the event duration.
                    eodAlly.GetCombateAblility().GetOptMngSum.SetEctOption(null, EOptionBase.DmgDecr_Adjust, buffPercent, effectDuration, true, true);

                    var effectInstance = EodEffectManager.Get.ActivateEffect(effectKey, eodAlly, eodAlly.CashedTr, effectDuration);
                    if (effectInstance != null)
                    {
                        eodAlly.AttatchEffect(effectIndex, effectInstance);
                    }
                }

                // Transcendence sends through the party client only when the owner's
                // UpdateAblePlayer is true; occupation mode sends only when the owner is not a
                // network user.
                if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
                {
                    if (projectile.Owner.UpdateAblePlayer == true)
                    {
                        OptionBuffNetData eodBuffData = new OptionBuffNetData();

                        eodBuffData.m_nForceTypeEnum = (int)projectile.Owner.ForceType;
                        // The option enum is sent as an int so it fits the packet field.
                        eodBuffData.m_nOptionBaseEnum = (int)EOptionBase.DmgDecr_Adjust;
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
                        eodBuffData.m_nOptionBaseEnum = (int)EOptionBase.DmgDecr_Adjust;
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
            // Clears the projectile flags only; the ally options set in Start stay until their own
            // duration ends.
            projectile.ActivateDetection = false;
            projectile.IgnoreDamage = false;

            m_nBuffNowCount = 0;
        }
    }
}
