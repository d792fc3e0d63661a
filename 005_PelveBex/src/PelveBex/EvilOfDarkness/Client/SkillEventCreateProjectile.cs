/*
 * Spawns one projectile from the projectile manager when the skill event starts. At End it
 * releases the projectile only if the event lasts at least as long as the projectile's own
 * lifeTime.
 */
using PelveBex.EvilOfDarkness.Client.Entity;
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.GameDatascript.SkillLevelup;

namespace PelveBex.EvilOfDarkness.Client
{
    public sealed class SkillEventCreateProjectile : TimeEvent
    {
        public string   projectileKey = string.Empty;

        public float    radiusSize = 1.0f;
        public float    lineLength = 1.0f;
        public float    angle;
        /// <summary>
        /// SkillEventBuilder leaves this empty when the table holds one of its no-data markers.
        /// </summary>
        public string   m_strSocket = string.Empty;


        GameDatascript.Skill skill;         
        public GameDatascript.Skill SkillScript
        {
            get
            {
                return skill;
            }
            set
            {
                skill = value;
            }
        }

        public SkillCode skillCode;         
        public SkillCode SkillCodeScript
        {
            get
            {
                return skillCode;
            }
            set
            {
                skillCode = value;
            }
        }


        EodProjectile createdProjectile;

        public override void PrepareResourceNew()
        {
            EodProjectileManager.Get.LoadNew(projectileKey);
        }

        public override void PrepareResource()
        {
            EodProjectileManager.Get.Load(projectileKey);
        }

        public override void Start()
        {
            createdProjectile = EodProjectileManager.Get.GenerateProjcetile(projectileKey);
            // Without a skill code the projectile is generated but never set up or activated.
            if(skillCode == null)
                return;

            createdProjectile.HitDuration = skillCode.hitStateDuration;
            createdProjectile.Setup(owner, skill, skillCode);
            createdProjectile.SetTransformByEntity(angle, m_strSocket);
            createdProjectile.Activate();
        }

		public override void End ()
		{
            // A shorter event leaves the projectile alive here, so duration 0.5 against lifeTime 2
            // skips the release. createdProjectile is read unchecked, so Start has to run first.
            if(duration >= createdProjectile.Data.lifeTime)
			{
                createdProjectile.Release();
                createdProjectile = null;
            }
        }

        public override void Update() { }

    }
}
