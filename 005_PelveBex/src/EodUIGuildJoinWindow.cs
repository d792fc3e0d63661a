/*
 * Runs the main guild browsing window: it lists recommended guilds from the server, shows search
 * results in a separate table, and routes its buttons to ranking, guild creation and search.
 * Building either list activates its own table and hides the other, and clearing the search box
 * brings back the recommended table. Recommended guilds are fetched on the first opening and again
 * on each refresh, while search is handed to the parent EodUIGuild. RequestGuilds caches the
 * player's pending applications, written by the application list and its rows.
 */
using UnityEngine;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using eProtocolCode = PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode;
using GetRecommendGuildsRequest = PelveBex.EvilOfDarkness.Protocol.Game.GetRecommendGuilds.Request;
using GetRecommendGuildsResponse = PelveBex.EvilOfDarkness.Protocol.Game.GetRecommendGuilds.Response;
using Result = PelveBex.EvilOfDarkness.Result;

public sealed class EodUIGuildJoinWindow : MonoBehaviour
{
    public UILabel	labelButtonRefresh;
    public UILabel	labelButtonGuildRanking;
    public UILabel	labelButtonMyGuildOrCreate;
    public UILabel	labelButtonSearch;
    public UILabel	labelGuildSearch;
    public UIInput	inputSearch;

    public UITable	tableRecommendGuilds;
    public UITable	tableFindGuilds;


    #region Private Fields
    /// <summary>
    /// Set on each opening; the create and search buttons call into it, so SetEodUIGuildListWindow
    /// must run before they are used.
    /// </summary>
    private EodUIGuild			    parent;
    /// <summary>
    /// The last application list received from the server; it is null when a reply carried none.
    /// </summary>
    private Guild[]				    requestGulds;

    private GetRecommendGuildsEvent getRecommendGuildsEvent;

    /// <summary>
    /// Rows of the recommended table; destroyed and rebuilt on each refill.
    /// </summary>
    private List<EodUIGuildListSlot>	recommendGuildSlots	= new List<EodUIGuildListSlot>();
    /// <summary>
    /// Rows of the search table, kept apart so switching tables never rebuilds the other list.
    /// </summary>
    private List<EodUIGuildListSlot>    findGuildSlots  = new List<EodUIGuildListSlot>();
    #endregion Private Fields


    #region Public Properties
    //# 전체 길드 신청 리스트
    //--------------------------------------------------------------------------------
    public Guild[] RequestGuilds
    {
        get	{ return this.requestGulds; }
        set	{ this.requestGulds = value; }
    }
    #endregion Public Properties




    #region Private Others

    private void    IntializeText()
    {
        this.labelButtonRefresh.text        = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21273);
        this.labelButtonGuildRanking.text   = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72002);
        this.labelButtonMyGuildOrCreate.text= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72005);

        this.labelButtonSearch.text         = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21278);
        this.labelGuildSearch.text          = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72016);

        this.inputSearch.label.text         = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72017); //길드이름으로 검색
    }
    #endregion Private Others






    #region Public Others
    //# 길드 창 오픈
    //--------------------------------------------------------------------------------
    public void	SetEodUIGuildListWindow(EodUIGuild parent)
    {
        // The tooltip state is set on every opening, before the parent is stored.
        PelveBex.EvilOfDarkness.Data.ToolTipInfo.SetTooltipState(eStatePosition.GuildWindow);
        this.parent = parent;

        // The list is fetched only while it has no rows, so reopening the window keeps the earlier
        // list until Refresh.
        if(this.recommendGuildSlots.Count == 0)
        {
            SendNetworkEventGetRecommendGuilds();
        }
    }

    #region Create Recommend Guild Slot
    //# 추천길드 목록 생성
    //--------------------------------------------------------------------------------
    private void	CreateRecommendGuildSlot(Guild[] recommendGuilds)
    {
        this.tableRecommendGuilds.gameObject.SetActive(true);
        this.tableFindGuilds.gameObject.SetActive(false);

            // Old rows are destroyed before the prefab check, so a missing prefab leaves the
            // recommended table empty.
            foreach (EodUIGuildListSlot slot in recommendGuildSlots)
            {
                GameObject.DestroyImmediate(slot.gameObject);
            }
            this.recommendGuildSlots.Clear();

            GameObject prefab = EodUIManager.Get.CreateSubUI("GuildListSlot");
        if(prefab == null)
            return;

        // Each guild gets one row that keeps a reference back to this window.
        foreach(Guild recommendGuild in recommendGuilds)
        {
            GameObject child = NGUITools.AddChild(this.tableRecommendGuilds.gameObject,prefab);
            EodUIGuildListSlot slot   = child.GetComponent<EodUIGuildListSlot>();
            slot.SetEodUIGuildListSlot(this,recommendGuild);

                    this.recommendGuildSlots.Add(slot);
        }

        this.tableRecommendGuilds.repositionNow = true;
    }
    #endregion

    #region Create Find Guild Slot
    //# 검색 길드 목록 생성
    //--------------------------------------------------------------------------------
    public void	CreateFindGuildSlot(Guild[] recommendGuilds)
    {
        // Does the same rebuild as the recommended list, but into the search table and its own
        // slot list; the recommended rows are kept and only hidden.
        this.tableFindGuilds.gameObject.SetActive(true);
        this.tableRecommendGuilds.gameObject.SetActive(false);

            foreach (EodUIGuildListSlot slot in findGuildSlots)
            {
                        GameObject.DestroyImmediate(slot.gameObject);
            }
            findGuildSlots.Clear();

            GameObject prefab = EodUIManager.Get.CreateSubUI("GuildListSlot");
        if(prefab == null)
            return;

        foreach(Guild recommendGuild in recommendGuilds)
        {
            GameObject child = NGUITools.AddChild(tableFindGuilds.gameObject,prefab);
            EodUIGuildListSlot slot   = child.GetComponent<EodUIGuildListSlot>();
            slot.SetEodUIGuildListSlot(this, recommendGuild);

                    this.findGuildSlots.Add(slot);
        }

        this.tableFindGuilds.repositionNow = true;
    }
    #endregion

    #endregion Public Others



    #region UI Event Handlers

    //# 검색어 입력 변경
    //--------------------------------------------------------------------------------
    public void 	OnInputChange()
    {
        // An empty box switches back to the recommended rows; typing text does nothing here, and
        // searching starts from the search button.
        if(string.IsNullOrEmpty(this.inputSearch.value))
        {
            this.tableRecommendGuilds.gameObject.SetActive(true);
            this.tableFindGuilds.gameObject.SetActive(false);
        }
    }

    //# 새로고침 버튼
    //--------------------------------------------------------------------------------
    public void 	OnClickRefresh()
    {
        if(Input.touchCount > 1) // 터치가 한번에 두개 이상이 안들어오게 방어코드.
        {
            return;
        }

        // The label is reset to its placeholder along with the empty value, so the box shows its
        // hint again.
        this.inputSearch.label.text = this.inputSearch.defaultText;
        this.inputSearch.value = string.Empty;

        // Refresh always fetches again, unlike opening, which fetches only when no rows exist.
        SendNetworkEventGetRecommendGuilds();
    }

    //# 길드 랭킹 버튼
    //--------------------------------------------------------------------------------
    public void 	OnClickGuildRanking()
    {
        if (Input.touchCount > 1) // 터치가 한번에 두개 이상이 안들어오게 방어코드.
		{
            return;
        }

        // Enters the ranking state, opens the ranking window in guild mode when it exists, and
        // hides the character mini info if that unit can be produced.
        EodStateManager.Get.InState(eStatePosition.RankingInfoWindowToGuild);
        EodUIManager.Get.SetVisible("RankingInfoWindow", true);
        EodUIRankingInfoWindow UIRankingInfoWindow = EodUIManager.Get.GetUIUnit("RankingInfoWindow") as EodUIRankingInfoWindow;

        if(UIRankingInfoWindow != null)
        {
            UIRankingInfoWindow.SetRankingBaseState(eTownTypeCode.eGuild);
        }

        EodUICharMiniInfo UIMiniInfo = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
        if (UIMiniInfo != null)
        {
            UIMiniInfo.SetVisibleSceneUI(false);
        }
    }

    //# 내 길드 | 내 길드생성 버튼
    //--------------------------------------------------------------------------------
    public void 	OnClickMyGuildOrCreate()
    {
        if (Input.touchCount > 1) // 터치가 한번에 두개 이상이 안들어오게 방어코드.
        {
            return;
        }

        // Hands the view change to the parent; this method changes nothing in this window.
        this.parent.SetChangeUIType(EodUIGuild.eGuildUIType.GuildCreate);
    }

    //# 길드검색 버튼
    //--------------------------------------------------------------------------------
    public void 	OnClickGuildSearch()
    {
        if (Input.touchCount > 1) // 터치가 한번에 두개 이상이 안들어오게 방어코드.
        {
            return;
        }

        // Passes the raw input, empty text included, together with the GuildJoin type to the
        // parent's search.
        this.parent.SetGuildSearch(this.inputSearch.value,EodUIGuild.eGuildUIType.GuildJoin);
    }
    #endregion UI Event Handlers

    #region Network Events
    private void	SendNetworkEventGetRecommendGuilds() //추천길드 목록
    {
        // The waiting UI stays up until OnCompleteGetRecommendGuilds removes it.
        EodUIManager.Get.CreateWaitingUI(true,true,true);

        this.getRecommendGuildsEvent = EodNetworkManager.Get.GetEventHandlerTest<GetRecommendGuildsEvent>(eProtocolCode.GetRecommendGuildsRequest);
        this.getRecommendGuildsEvent.OnTransfer = new NetworkEvent<GetRecommendGuildsRequest, GetRecommendGuildsResponse>.CallbackTransfer(this.OnTransferGetRecommendGuilds);
        this.getRecommendGuildsEvent.OnComplete = new NetworkEvent<GetRecommendGuildsRequest, GetRecommendGuildsResponse>.CallbackComplete(this.OnCompleteGetRecommendGuilds);

        this.getRecommendGuildsEvent.Transfer();
    }

    private void	OnTransferGetRecommendGuilds(GetRecommendGuildsRequest request)
    {
        CAutoLoginAccount account = new CAutoLoginAccount();
        // The authentication number comes from the saved auto-login account; the character id is
        // set only when the selected character is found.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account))
        {
            request.authenticationNumber = ulong.Parse(account.strAutoLoginNumber);
            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId    = characterInfo.CharacterID;
            }
        }
    }

    private void	OnCompleteGetRecommendGuilds(int result, GetRecommendGuildsResponse response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case (int)Result.Code.SUCCESS:
            {
                // A null response or a null list leaves the rows and tables as they were, while an
                // empty array clears the recommended rows.
                if(response != null)
                {
                    if(response.recommendGuilds != null)
                    {
                        this.CreateRecommendGuildSlot(response.recommendGuilds);
                    }
                }
            }
            break;

            // A failed fetch only closes the waiting UI, with no message.
            case (int)Result.Code.ERROR_FAILED_GET_RECOMMEND_GUILDS:
            break;

            default:
            {
                if (Result.Common.IsValid(result))
                {
                }
            }
            break;
        }
    }

    #endregion //Network Events
}
