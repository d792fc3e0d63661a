/*
 * Unlocks every stage of one act for the selected character and redraws the stage map. Each button
 * handler passes a fixed act number to SetActOpenStage. That method finds the character whose
 * InstanceID matches the selected character ID and marks each stage in the normal or elite list as
 * open, as chosen by dungeonType_e. It then refreshes every map item through SetStageAct and saves
 * the account info.
 */
using UnityEngine;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Data;
using System.Collections.Generic;

public sealed class EodUIStageAct : MonoBehaviour
{
    /// <summary>
    /// Each entry needs an EodUIStageMapItem component, because SetStageAct calls GetComponent on
    /// it and uses the result without a null check.
    /// </summary>
    public GameObject[] actStageInfo;
    /// <summary>
    /// Chooses which stage list SetActOpenStage opens, and is handed to each map item when it
    /// refreshes.
    /// </summary>
    public eDungeonType dungeonType_e;

    void Awake()
    {
        
    }

    void Start()
    {


    }

    void Update()
    {
    }

    /// <summary>
    /// Initializes the act.
    /// </summary>
    public void Initialize()
    {
        
        InitializeText();
    }

    void InitializeText()
    {
    }

    public void SetStageAct()
    {
        Initialize();
        
        foreach (GameObject item in actStageInfo)
        {
            item.GetComponent<EodUIStageMapItem>().SetStageState(dungeonType_e);
        }
    }

    public void SetActOpenStage(int nAct)
    {
        PelveBex.EvilOfDarkness.Data.CharacterInfo myCharacter = EodDataManager.Get.AccountInfo.Characters.Find(data => data.InstanceID == EodDataManager.Get.SelectCharacterID);

        if (myCharacter != null)
        {
            // Only NORMAL and ELITE are handled; any other dungeon type opens nothing but still
            // refreshes and saves.
            switch (dungeonType_e)
            {
                case eDungeonType.NORMAL:
                    List<StageInfo> NormalstageInfolist = myCharacter.GetNormalStageList(nAct);

                    foreach (var item in NormalstageInfolist)
                    {
                        item.isOpen = true;
                    }
                    break;

                case eDungeonType.ELITE:
                    List<StageInfo> EliteStageInfolist = myCharacter.GetEliteStageList(nAct);

                    foreach (var item in EliteStageInfolist)
                    {
                        item.isOpen = true;
                    }
                    break;
            }
        }
        // Runs even when no matching character was found, so the map refresh and the save always
        // happen.
        SetStageAct();

        EodDataManager.Get.AccountInfo.Save();
    }

    public void OnClickOpenAct1()
    {
        SetActOpenStage(1);
    }
    public void OnClickOpenAct2()
    {
        SetActOpenStage(2);
    }
    public void OnClickOpenAct3()
    {
        SetActOpenStage(3);
    }
    public void OnClickOpenAct4()
    {
        SetActOpenStage(4);
    }
    public void OnClickOpenAct5()
    {
        SetActOpenStage(5);
    }
    public void OnClickOpenAct6()
    {
        SetActOpenStage(6);
    }
    public void OnClickOpenAct7()
    {
        SetActOpenStage(7);
    }
}
