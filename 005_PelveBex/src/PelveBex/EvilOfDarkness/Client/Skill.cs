/*
 * Runs one skill for one entity: it builds timed events from the SkillEvent table, drives them
 * with elapsed time, and tracks the normal and auto-mode cooldowns. BuildSkillEventLists must run
 * before InitializeSKill, Update, Stop or the Prepare methods, since eventList is null until then.
 * InitializeSKill starts a use and sets the cooldown; Update advances time and fires events;
 * UpdateCooldownTime counts the cooldowns down. For chain attacks Update also raises a one-read
 * sub-skill flag.
 */
namespace PelveBex.EvilOfDarkness.Client
{
    using PelveBex.EvilOfDarkness.Data;
    using PelveBex.EvilOfDarkness.GameDatascript;
    using System.Collections.Generic;
    using UnityEngine;

    public class Skill
    {
        private EodEntity owner;
        private PelveBex.EvilOfDarkness.GameDatascript.Skill data;
        private float elapsedTime;
        private float cooldownTime;
        /// <summary>
        /// A separate countdown for auto mode; only UpdateCooldownTime and the setter change it.
        /// </summary>
        private float autoCoolTime;
        private float cooldownTimeMax;
        private bool started;
        private bool finished;
        private List<TimeEvent> eventList;
        private bool subSkillStartCheck;
        private bool subSkillUseTiming;
        public float m_fUseStamins;
        /// <summary>
        /// Divides all skill timings; 1 means table speed. Only Normal and ChainAttack skills copy
        /// the owner's attack ratio into it.
        /// </summary>
        public float attackSpeedRatio = 1f;

        public Skill(EodEntity owner, PelveBex.EvilOfDarkness.GameDatascript.Skill data)
        {
            this.owner = owner;
            this.data = data;
        }

        /// <summary>
        /// Running events are stopped, and the full cooldown is applied again.
        /// </summary>
        public void Stop()
        {
            foreach (TimeEvent timeEvent in eventList)
            {
                if (timeEvent.IsWorking)
                    timeEvent.Stop();
            }

            ApplyCooldownTime(0f);
        }

        public void StopSubSkill()
        {
            subSkillStartCheck = false;
            subSkillUseTiming = false;
        }

        /// <summary>
        /// Must come after BuildSkillEventLists; it resets timing and sub-skill flags, resets every
        /// event and sets the cooldown.
        /// </summary>
        public void InitializeSKill()
        {
            elapsedTime = 0f;
            started = true;
            finished = false;
            subSkillStartCheck = true;
            subSkillUseTiming = false;

            if (Data.skillType == TableEnum.eSkillType.Normal || Data.skillType == TableEnum.eSkillType.ChainAttack)
            {
                attackSpeedRatio = owner.GetCombateAblility().AttackRatio;
            }

            foreach (TimeEvent timeEvent in eventList)
            {
                timeEvent.Initialize();
            }

            // The cooldown starts when the skill starts, so Usable is false from then on.
            ApplyCooldownTime(0f);
        }

        /// <summary>
        /// Called each frame while the skill runs.
        /// </summary>
        public void Update()
        {
            // While this camera plays, skill time does not advance.
            if (EodCamera.Get.LastMonsterCameraPlaying)
                return;

            // Example: attackSpeedRatio 1.25 and TimeCtrlSpeed 1 turn skillActionTime 2.0 into 2.0
            // / 1.25 = 1.6 seconds.
            float speedRatio = attackSpeedRatio * owner.GetCombateAblility().TimeCtrlSpeed;
            float actionTime = data.skillActionTime / speedRatio;
            float subSkillStartTime = data.subSkillStartTime / speedRatio;

            // 서브 스킬 사용 시점 체크
            if (subSkillStartCheck && elapsedTime >= subSkillStartTime && data.skillType == TableEnum.eSkillType.ChainAttack)
            {
                subSkillStartCheck = false;
                subSkillUseTiming = true;
            }

            // Checked before elapsedTime grows, so finished turns true one frame after the time is
            // reached.
            if (elapsedTime >= actionTime)
                finished = true;

            // The checks above still run before InitializeSKill; only time and events wait for it.
            if (started == false)
                return;

            elapsedTime += Time.deltaTime;

            foreach (TimeEvent timeEvent in eventList)
            {
                // Events get the total elapsed time, not the frame delta, and fire by comparing it
                // with their own start times.
                timeEvent.Update(elapsedTime);
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch each time it is called.
        /// </summary>
        public void BuildSkillEventLists()
        {
            eventList = new List<TimeEvent>();

            SkillEvent skillEvent = EodGameDatascriptManager.Get.SkillEventTable.GetData(data.generalTypeCode);
            foreach (SkillEvent.Unit unit in skillEvent.unitList)
            {
                TimeEvent timeEvent = SkillEventBuilder.CreateSkillEvent(unit, data.generalTypeCode);
                // A null event ends the build, so no unit after it is added.
                if (timeEvent == null)
                    return;

                timeEvent.Owner = owner;

                // Create-projectile events get their skill and level data before joining the list.
                BuildEventAdditionalDatas(timeEvent);
                eventList.Add(timeEvent);
            }
        }

        public void PrepareResourceNew()
        {
            eventList.ForEach(currentEvent => currentEvent.PrepareResourceNew());
        }

        public void PrepareResource()
        {
            eventList.ForEach(currentEvent => currentEvent.PrepareResource());
        }

        /// <summary>
        /// Called each frame; both cooldowns stop at 0 and never go negative.
        /// </summary>
        public void UpdateCooldownTime()
        {
            if (EodCamera.Get.LastMonsterCameraPlaying)
                return;

            if (cooldownTime > 0f)
            {
                cooldownTime -= Time.deltaTime;
                if (cooldownTime <= 0f)
                    cooldownTime = 0f;
            }

            if (autoCoolTime > 0f)
            {
                autoCoolTime -= Time.deltaTime;
                if (autoCoolTime <= 0f)
                    autoCoolTime = 0f;
            }
        }

        /// <summary>
        /// True once the cooldown reaches 0.
        /// </summary>
        public bool Usable
        {
            get { return cooldownTime <= 0f; }
        }

        /// <summary>
        /// Checked apart from Usable, so auto mode can wait for its own timer.
        /// </summary>
        public bool AutoModeUsable
        {
            get { return autoCoolTime <= 0f; }
        }

        public EodEntity Owner
        {
            get { return owner; }
        }

        public PelveBex.EvilOfDarkness.GameDatascript.Skill Data
        {
            get { return data; }
        }

        // 한 번 읽으면 서브 스킬 사용 시점이 초기화된다.
        public bool IsSubSkillTiming
        {
            get
            {
                bool isTiming = subSkillUseTiming;
                if (subSkillUseTiming)
                    subSkillUseTiming = false;

                return isTiming;
            }
        }

        public bool IsFinished
        {
            get { return finished; }
        }

        public float CooldownTime
        {
            get { return cooldownTime; }
        }

        public float AutoModeCoolTime
        {
            get { return autoCoolTime; }
            set { autoCoolTime = value; }
        }

        public float CooldownTimeMax
        {
            get { return cooldownTimeMax; }
        }

        /// <summary>
        /// Only SkillEventCreateProjectile events get extra data; any other event is returned
        /// untouched.
        /// </summary>
        private void BuildEventAdditionalDatas(TimeEvent timeEvent)
        {
            SkillEventCreateProjectile createProjectileEvent = timeEvent as SkillEventCreateProjectile;
            if (createProjectileEvent == null)
                return;

            int skillLevel = 1;

            // Players use their upgraded level for non-Normal skills; monsters and Normal skills
            // use level 1.
            if (owner.ClassKind == EClassKind.Player && data.skillType != TableEnum.eSkillType.Normal)
            {
                SkillInfo skillInfo = EodDataManager.Get.GetFollowTypeCharacterSkillInfo(Owner.CharacterInfo, data.generalTypeCode);
                // With no skill info the event gets no skill data.
                if (skillInfo == null)
                    return;

                skillLevel = (int)skillInfo.SkillUpgradeLv;
            }

            // The level-up row is looked up by skill code, projectile key and level.
            SkillLevelup.SkillCode skillCode = EodGameDatascriptManager.Get.SkillLevelupTable.GetSkillLevel(data.generalTypeCode, createProjectileEvent.projectileKey, skillLevel);

            createProjectileEvent.SkillScript = data;
            createProjectileEvent.SkillCodeScript = skillCode;
        }

        /// <summary>
        /// Computes cooldown from the level-use table, reduced by the owner's cooldown-decrease
        /// percent and floored at the table minimum.
        /// </summary>
        private void ApplyCooldownTime(float fAddCoolTime = 0f)
        {
            float skillCoolTime = 0f;
            float skillCoolTimeMin = 0f;
            float resultCoolTime = 0f;
            int skillLevel = 1;

            if (owner.ClassKind == EClassKind.Player && data.skillType != TableEnum.eSkillType.Normal)
            {
                SkillInfo skillInfo = EodDataManager.Get.GetFollowTypeCharacterSkillInfo(Owner.CharacterInfo, data.generalTypeCode);
                // With no skill info the previous cooldown is kept unchanged.
                if (skillInfo == null)
                    return;

                skillLevel = (int)skillInfo.SkillUpgradeLv;
            }

            SkillLevelUseData.LevelData levelData = EodGameDatascriptManager.Get.SkillLevelUseDataTable.GetSkillLevelUseDatae(data.generalTypeCode, skillLevel);
            // With no level row both times stay 0, so the skill has no cooldown.
            if (levelData != null)
            {
                skillCoolTime = levelData.skillCoolTime;
                skillCoolTimeMin = levelData.skillCoolTimeMin;
            }

            // 쿨타임 감소 옵션 적용
            EodAbilityStatus abilityStatus = owner.GetCombateAblility();
            if (abilityStatus != null)
            {
                float coolTimeDecrease = abilityStatus.GetCoolTimeDecrease();
                // Example: skillCoolTime 10 and a 20 percent decrease give 10 * (1 - 0.2) = 8
                // seconds.
                resultCoolTime = skillCoolTime * (1f - coolTimeDecrease / 100f);
            }

            // Example: 8 with a minimum of 9 becomes 9. A null ability status leaves 0, which the
            // minimum then raises.
            if (resultCoolTime < skillCoolTimeMin)
                resultCoolTime = skillCoolTimeMin;

            cooldownTime = resultCoolTime;
            // The max is kept so the cooldown left can be shown against the full time.
            cooldownTimeMax = cooldownTime;
        }
    }
}
