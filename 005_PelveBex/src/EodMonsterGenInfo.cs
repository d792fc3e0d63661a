/*
 * Spawns and places the monsters for one spawn point of a trigger. CreateMonsters builds entities
 * from genDatas, registers clear-group indexes, and in boss raid mode swaps each table entry for a
 * random monster of the same grade. Activate, called afterwards, positions those same monsters
 * around this transform and queues an activation event for each one on the trigger. The monsters
 * list is cleared on every CreateMonsters call, so Activate only handles the latest batch.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;


public class EodMonsterGenInfo : MonoBehaviour
{
    #region fields

    public bool triggerentercamerafocususe = false;
    private Transform cachedTransform;

    public float _GenStartTime;

    /// <summary>
    /// 몬스터 생성에 필요한 정보.
    /// </summary>
    public List<MonsterGenData> genDatas = new List<MonsterGenData>();
    public Color gizmoColor = Color.red;
    public float radius = 3.0f;
    /// <summary>
    /// Radius of the editor sphere only; the spawn spread uses radius.
    /// </summary>
    public float gizmoRadius = 3.0f;
    public float LastMonsterUiTime = 0.4f;

    /// <summary>
    /// 생성된 몬스터 목록.
    /// </summary>
    private List<EodEntity> monsters = new List<EodEntity>();
    #endregion

    public float m_fGizmoAlpha = 0.4f;

    #region get_method
    /// <summary>
    /// 첫 번째 몬스터 생성 정보를 보스 정보로 얻는다.
    /// </summary>
    /// <returns></returns>
    public MonsterGenData BossGenData()
    {
        // The first gen entry is treated as the boss; null when there are no entries.
        if (genDatas != null && genDatas.Count > 0)
        {
            return genDatas[0];
        }
        return null;
    }
    #endregion

    #region Trigger_Event_Hander
    /// <summary>
    /// 전달받은 트리거로 부터 몬스터를 생성한다.
    /// </summary>
    /// <param name="pTrigger"></param>
    /// <param name="nTriggerCount">Trigger 인덱스</param>
    /// <param name="nCountGenInfo">Trigger -> MonsterGenInfo </param>
    public EodEntity CreateMonsters(EodTrigger pTrigger, int nTriggerCount, int nCountGenInfo, int nRandomFirst, int nRandomSecond)
    {
        bool bFirst = false;
        EodEntity pEntity = null;

        if (monsters != null)
        {
            monsters.Clear();
        }

        // Counts gen entries and supplies the last two digits of the clear index.
        int nCountMonsterGenGroup = 0;
        foreach (var data in genDatas)
        {
            //몬스터 생성 마리수 계산.
            int count = data.count;
            // A count of 0 still spawns one monster.
            if (count == 0)
            {
                count = 1;
            }

            int nMonsterCode = pTrigger.GetMonsterCode(data);

            // Stays 0 when the entry has no clear group or the mode is guardian raid.
            int nClearMonsterIndex = 0;
            if ( EodSceneManager.Get.m_eInGameMode != TableEnum.eInGameMode.eMulty_GuardianRaid && data.useMonsterClear)
            {
                MonsterClearGroup pMonsterClearGroup = new MonsterClearGroup();

                for (int i = 0; i < count; ++i)
                {
                    // Packs trigger, spawn point and gen entry into one number: for example
                    // trigger 2, spawn point 3, entry 1 gives 200301. The same index is added once
                    // per monster, so a group of three lists it three times.
                    nClearMonsterIndex = nTriggerCount * 100000 + nCountGenInfo * 100 + nCountMonsterGenGroup;
                    pMonsterClearGroup.lstClearMonsterIndexs.Add(nClearMonsterIndex);
                }

                if (pMonsterClearGroup.lstClearMonsterIndexs.Count > 0)
                {
                    EodSceneManager.Get.AddClearMonsterInfo(pMonsterClearGroup);
                }
            }

            Monster monsterTable = EodGameDatascriptManager.Get.MonsterTable.GetData(data.gtc);

            if (EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.eMulty_BossRaid)
            {
                TableEnum.eMonsterGrade monsterGradeType = monsterTable.monsterGradeType;
                List<Monster> listMonsterType = EodGameDatascriptManager.Get.MonsterTable.GetRandomMonsters(monsterGradeType, nRandomFirst, nRandomSecond);
                // Draws from 0 to count*100-1 and divides by 100, so with three candidates 0..299
                // maps to index 0, 1 or 2.
                int nRndIndex = Random.Range(0, listMonsterType.Count * 100) / 100;
                monsterTable = listMonsterType[nRndIndex];
                nMonsterCode = monsterTable.generalTypeCode;
            }

            while (count > 0)
            {
                // Each monster's level comes from this entry for the stage's current level part;
                // it is created on the Red force and named from the current-language text.
                PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = pTrigger.MakeMonsterInfo(nMonsterCode);
                // 몬스터 레벨 정보 구하기.
                int currentMonsterLevelPart = PelveBex.EvilOfDarkness.Client.Stage.Singleton.GetMonsterLevel();
                //몬스터 레벨 설정.
                characterInfo.Level = (ObscuredInt)data.GetLevel(currentMonsterLevelPart);

                // 일반몬스터 생성.
                EodEntity monster = EntityBuilder.CreateMonster(null, characterInfo, monsterTable, EodEntity.eForce.Red);
                monster.eGrade = monsterTable.monsterGradeType;

                characterInfo.Name = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(monsterTable.nameTextKey);
                monster.name = characterInfo.Name;

                monster.monstercleargroupindex = nClearMonsterIndex;
                monsters.Add(monster);

                count--;

                // Only the first monster created across all entries is returned; null if genDatas
                // is empty.
                if (!bFirst)
                {
                    bFirst = true;
                    pEntity = monster;
                }
            }
            nCountMonsterGenGroup++;
        }

        return pEntity;
    }

    /// <summary>
    /// Picks two level parts in 1..max that differ. nRandomSecond starts at 1, so if the first draw
    /// is 1 the second is redrawn until it is not (e.g. first 1, second 3); any other first draw
    /// keeps the second at 1. The 1000-try cap ends the loop when max is 1, leaving both at 1.
    /// </summary>
    private void GetRandomMonsterLevelPartValue( out int nRandomFirst , out int nRandomSecond )
    {
        nRandomFirst = 1;
        nRandomSecond = 1;
        int nMaxRandomMonsterLevelPart = EodGameDatascriptManager.Get.MonsterTable.MaxRandomMonsterLevelPart;

        nRandomFirst = Random.Range(1, nMaxRandomMonsterLevelPart + 1);
        int nLoopCount = 0;
        while (nRandomSecond == nRandomFirst)
        {
            if (nLoopCount >= 1000)
            {
                break;
            }
            nRandomSecond = Random.Range(1, nMaxRandomMonsterLevelPart + 1);
            nLoopCount++;
        }
    }


    /// <summary>
    /// 몬스터 리스트에 대한 위치 처리 및 활성화.
    /// </summary>
    public void Activate(EodTrigger pTrigger, float fGenStartTime , bool cameraenterfocus = false)
    {
        // Uses the batch from the last CreateMonsters and skips null entries. Each monster is
        // dropped at a random land point within radius of this transform, turned toward the local
        // player's entity, and handed to the trigger as an event that starts at fGenStartTime.
        foreach (var monster in monsters)
        {
            if (monster != null)
            {
                monster.Position = pTrigger.GetRandomLandPosition( cachedTransform, radius);
                monster.RotateToTarget(EodSceneManager.Get.CurrentScene.GetMyEntity());

                monster.SetCameraEnterFocus(cameraenterfocus);

                ActiveEntityEvent pActiveEntityEvent = new ActiveEntityEvent();
                pActiveEntityEvent.Init();
                pActiveEntityEvent._AcitveMonster = monster;
                pActiveEntityEvent._ActiveStartTime = fGenStartTime;
                pTrigger.GetActiveEntityEvent().Add(pActiveEntityEvent);
            }
        }
    }


    #endregion

    private void Awake()
    {
        cachedTransform = transform;
    }

    private void OnDrawGizmos()
    {
        Color drawcolor = gizmoColor;
        drawcolor.a = m_fGizmoAlpha;
        Gizmos.color = drawcolor;
        Gizmos.DrawSphere(transform.position, gizmoRadius);


    }
}
