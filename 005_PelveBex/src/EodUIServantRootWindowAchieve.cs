/*
 * Fills the servant achievement tab. The first time the tab is shown, it asks the server for
 * collection reward info and builds one row per entry in the ServantAchievement table, pairing
 * each row with the reward whose grade matches the entry's summonGrade. On later calls the
 * existing rows are refreshed instead. The completion callback builds the rows, and
 * isAchievementListCreate keeps them from being requested again.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using System.Collections.Generic;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetServantCollectionRewardInfos;
using PelveBex.EvilOfDarkness.Result;
using UnityEngine;

public sealed class EodUIServantRootWindowAchieve : MonoBehaviour
{
    public UIGrid uiGrid;

    /// <summary>
    /// Holds the rows built in SetAchievementInfos so later calls can refresh them.
    /// </summary>
    private List<EodUIServantAchievementSummon> servantAchievements = new List<EodUIServantAchievementSummon>();
    /// <summary>
    /// Set only after the rows are built, so a failed or unanswered request makes the next
    /// activation send it again.
    /// </summary>
    bool isAchievementListCreate = false;
    
    private GetServantCollectionRewardInfosEvent getServantCollectionRewardInfosEvent;

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    void Initialize()
    {

    }

    public void SetEodUIServantRootWindowAchieve(bool activeValue)
    {
        SetActive(activeValue);

        // The else branch also runs when the tab is being hidden, so the rows are refreshed even
        // while they are inactive.
        if (activeValue == true
            && isAchievementListCreate == false)
        {
            SendNetworkEventGetServantCollectionRewardInfos();
        }
        else
        {
            foreach (EodUIServantAchievementSummon servant in servantAchievements)
            {
                servant.SetEodUIServantRootWindowAchieve();
            }
        }
    }

    private void SetAchievementInfos(ServantCollectionRewardInfo[] rewards)
    {
        // The row template; if it cannot be created, the method returns and the flag stays false.
        GameObject servantAchieving = EodUIManager.Get.CreateSubUI("ServantAcheivementSummon");
        if (servantAchieving == null)
        {
            return;
        }

        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        
        List<ServantAchievement> achievements = EodGameDatascriptManager.Get.ServantAchievementTable.GetDataList();

        int i = 0;

        foreach (ServantAchievement achievement in achievements)
        {
            ServantCollectionRewardInfo reward = null;

            if (rewards != null)
            {
                // Array.Find yields null when no reward has this grade, and the row then receives
                // a null reward.
                reward = System.Array.Find(rewards, target => target.grade == achievement.summonGrade);
            }            

            // Each row becomes a child of the grid; the layout is requested once, after every row
            // has been added.
            GameObject servant = NGUITools.AddChild(uiGrid.gameObject, servantAchieving);
            servant.GetComponent<EodUIServantAchievementSummon>().SetEodUIServantRootWindowAchieve(achievement, reward);
            servantAchievements.Add(servant.GetComponent<EodUIServantAchievementSummon>());
        }

        // UIGrid repositions its children on its next update rather than immediately.
        uiGrid.repositionNow = true;

        isAchievementListCreate = true;
    }

    private void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }

    private void SendNetworkEventGetServantCollectionRewardInfos()
    {
        EodUIManager.Get.CreateWaitingUI();

        getServantCollectionRewardInfosEvent = EodNetworkManager.Get.GetEventHandlerTest<GetServantCollectionRewardInfosEvent>(eProtocolCode.GetServantCollectionInformation);

        getServantCollectionRewardInfosEvent.OnTransfer = OnTransferGetServantCollectionRewardInfos;
        getServantCollectionRewardInfosEvent.OnComplete = OnCompleteGetServantCollectionRewardInfos;

        getServantCollectionRewardInfosEvent.Transfer();
    }

    private void OnTransferGetServantCollectionRewardInfos(Request request)
    {
        CAutoLoginAccount info = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, info, eClass.None))
        {
            // The request is authenticated the same way as the servant equip request, so
            // strAutoLoginNumber must also be numeric text here.
            request.authenticationNumber = ulong.Parse(info.strAutoLoginNumber);

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
            }
        }
    }

    private void OnCompleteGetServantCollectionRewardInfos(int result, Response response)
    {
        // The waiting UI is removed for every result, so a failure leaves the tab empty but
        // usable.
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case (int)eResultCode.eRESULT_SUCC_SERVANT_GET_COLLECTIONS_REWARD_INFOS: // 달성/미달성 눈꽃정령 정보 획득 성공
                if (response != null)
                {
                    // A null rewardeds array is accepted: every row is built with a null reward.
                    SetAchievementInfos(response.rewardeds);
                }
                break;
            default:
                break;
        }
    }
}
