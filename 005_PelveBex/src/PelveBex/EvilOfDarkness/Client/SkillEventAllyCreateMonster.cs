/*
 * Summons allied monsters from a spawn code on each Start and keeps at most maxCount of them
 * alive. The Prepare methods only reset the first-use flag; the first Start summons until the cap
 * is reached, and later Starts summon count more and kill the oldest past the cap. Monsters made
 * in a call are held in lastAddList until Start sets them to Spawn.
 */
namespace PelveBex.EvilOfDarkness.Client
{
    using System.Collections.Generic;

    public sealed class SkillEventAllyCreateMonster : TimeEvent
    {
        public int spawnCode;
        public int count;
        public int maxCount;

        /// <summary>
        /// Kept oldest first; the front is removed when over the cap.
        /// </summary>
        private List<EodEntity> summonList = new List<EodEntity>();
        private List<EodEntity> removeList = new List<EodEntity>();
        private List<EodEntity> lastAddList = new List<EodEntity>();
        private bool IsFirst = true;

        public SkillEventAllyCreateMonster()
        {
        }

        /// <summary>
        /// With true passed, no monster is made and IsFirst stays true, so the next Start counts as
        /// first.
        /// </summary>
        public override void PrepareResourceNew()
        {
            IsFirst = true;
            LoadSummonList(true);
        }

        public override void PrepareResource()
        {
            IsFirst = true;
            LoadSummonList(true);
        }

        // 소환 몬스터를 생성하고, 최대 수를 넘으면 오래된 몬스터부터 제거한다.
        private void LoadSummonList(bool bPrepareResouceState = false)
        {
            int removeIndex = 0;

            for (int i = 0; i < count; i++)
            {
                if (IsFirst)
                {
                    // On first use, summoning stops at maxCount; e.g. count 5 and maxCount 3 give
                    // 3 monsters.
                    if (bPrepareResouceState == false && summonList.Count < maxCount)
                    {
                        EodEntity monster = EntityBuilder.CreateMonsterBySpawn(owner, owner.Position, (int)owner.CharacterInfo.Level, spawnCode, owner.ForceType);
                        summonList.Add(monster);
                        lastAddList.Add(monster);
                    }
                }
                else
                {
                    // After first use, every one of the count monsters is made, and the cap is
                    // kept by removal.
                    EodEntity monster = EntityBuilder.CreateMonsterBySpawn(owner, owner.Position, (int)owner.CharacterInfo.Level, spawnCode, owner.ForceType);
                    summonList.Add(monster);
                    lastAddList.Add(monster);

                    // Example: summonList A, B, C with maxCount 3 and count 2: adding D marks A,
                    // adding E marks B. The list only shrinks in the loop below, so removeIndex
                    // still points at the oldest entries, leaving C, D, E.
                    if (summonList.Count > maxCount)
                        removeList.Add(summonList[removeIndex++]);
                }
            }

            if (IsFirst)
            {
                if (bPrepareResouceState == false)
                    IsFirst = false;
            }
            else
            {
                // Removal waits until after the loop so the indexes above stay valid.
                foreach (EodEntity monster in removeList)
                {
                    monster.RemoveData(EodEntity.eState.Die);
                    summonList.Remove(monster);
                }
            }

            removeList.Clear();
        }

        /// <summary>
        /// New monsters are activated once, then the list is cleared so the next Start starts with
        /// only its own monsters.
        /// </summary>
        public override void Start()
        {
            LoadSummonList(false);

            lastAddList.ForEach(monster => monster.ActivateEntityState(EodEntity.eState.Spawn));
            lastAddList.Clear();
        }
    }
}
