/*
 * Summons monsters for a skill and keeps at most maxCount of them alive across repeated uses.
 * Preparation only resets IsFirst. Start then creates count monsters through EntityBuilder at the
 * owner's position, level and force, and activates the new ones in the Spawn state. On the first
 * Start after preparation, creation stops at the cap. On later Starts every new monster is made,
 * and the oldest are killed until the list is back to maxCount.
 */
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client.Entity;
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.Client
{
    public sealed class SkillEventCreateMonster : TimeEvent
    {
        public int  spawnCode;
        public int  count;
        public int  maxCount;
        
        List<EodEntity> summonList = new List<EodEntity>();
        List<EodEntity> removeList = new List<EodEntity>();
        List<EodEntity> lastAddList = new List<EodEntity>();

        bool IsFirst = true;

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

        /// <summary>
        /// With bPrepareResouceState true and IsFirst true the loop creates nothing, so a
        /// preparation call only clears removeList.
        /// </summary>
        private void LoadSummonList(bool bPrepareResouceState = false)
        {
            int nRemoveCount = 0;

            for(int i=0; i<count; ++i)
            {
                if(IsFirst)
                {
                    if(!bPrepareResouceState)
                    {
                        if(summonList.Count<maxCount)
                        {
                            var monster = EntityBuilder.CreateMonsterBySpawn(null, owner.Position, (int)owner.CharacterInfo.Level, spawnCode, owner.ForceType);
                            summonList.Add(monster);
                            lastAddList.Add(monster);
                        }
                    }
                }
                else
                {
                    var monster = EntityBuilder.CreateMonsterBySpawn(null, owner.Position, (int)owner.CharacterInfo.Level, spawnCode, owner.ForceType);
                    summonList.Add(monster);
                    lastAddList.Add(monster);
                    if(summonList.Count > maxCount)
                    {
                        // The index runs from the front because removals wait until after the
                        // loop. For example, with maxCount 3, count 2 and two alive, the second
                        // new monster makes four and queues summonList[0], leaving three.
                        removeList.Add(summonList[nRemoveCount++]);
                    }
                }

            }

            if(IsFirst)
            {
                if(!bPrepareResouceState)
                    IsFirst = false;
            }
            else
            {
                // Remove가 필요한 몬스터는 강제 Release.
                foreach (EodEntity monster in removeList)
                {
                    monster.RemoveData(EodEntity.eState.Die);
                    summonList.Remove(monster);
                }
            }

            removeList.Clear();
        }

        public override void Start()
        {
            LoadSummonList();
            lastAddList.ForEach(monster => monster.ActivateEntityState(EodEntity.eState.Spawn));
            lastAddList.Clear();
        }
    }
}
