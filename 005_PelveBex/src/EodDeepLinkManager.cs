/*
 * Turns a deep-link URL delivered through the analytics callback into a UI action. SetFunc hooks
 * OnDeepLinkResult into AnalyticsManager. Each result is split at '?', and the text after the
 * first '?' is matched against the eDeepLinkCommand names. A match goes to SetDeepCommand, which
 * clears the stored link state and calls into the Lobby or DungeonEntrance UI unit. The URL,
 * command and split parts are kept in fields between these steps, and they are reset at the start
 * of each result and again when a command runs.
 */
using System;
using UnityEngine;
public sealed class EodDeepLinkManager : MonoBehaviour
{
    public static class GameObjectName
    {
        public const string Owner = "DeepLinkManager";
    }


    /// <summary>
    /// Last URL received. InitDeepLink clears it once a command runs, so it stays set only when no
    /// command matched or when it came from SetDeepLinkURL.
    /// </summary>
    string m_strDeepLinkURL;

    /// <summary>
    /// Text after the first '?' of the URL, or null when the URL has none.
    /// </summary>
    string m_strCommand;

    string[] m_strParsing;

    /// <summary>
    /// Returns the instance held by EodGameManager.Get rather than a static field of its own, so it
    /// is reachable only through the game manager.
    /// </summary>
    public static EodDeepLinkManager Get
    {
        get
        {
            return EodGameManager.Get.DeepLinkManager;
        }
    }

    /// <summary>
    /// Assigns OnDeepLinkResult as AnalyticsManager's deep-link handler, replacing whatever handler
    /// was assigned there before.
    /// </summary>
    public void SetFunc()
    {
        AnalyticsManager.Instance.OnDeepLinkResul = this.OnDeepLinkResult;       
    }
   

    public void OnDeepLinkResult(string strResult)
    {
        // Earlier state is dropped first, so a null or empty result leaves nothing from a previous
        // link behind.
        m_strDeepLinkURL = null;
        m_strCommand = null;
        m_strParsing = null;


        m_strDeepLinkURL = strResult;
        Debug.LogError("-----------> OnDeepLinkResult : " + m_strDeepLinkURL);

        if (string.IsNullOrEmpty(m_strDeepLinkURL) == false)
        {
            m_strParsing = m_strDeepLinkURL.Split(new char[1] { '?' });
            if (m_strParsing.Length >= 2)
            {
                m_strCommand = m_strParsing[1];

                Debug.LogError("+++++++++++++ m_strCommand : " + m_strCommand);

                eDeepLinkCommand cmd = eDeepLinkCommand.None;
                // Only enum values from shop up to but not including Max are tried, so values
                // numbered below shop are never matched. string.Compare is case-sensitive, so
                // "Shop" does not match shop.
                for (int i = (int)eDeepLinkCommand.shop; i < (int)eDeepLinkCommand.Max; i++)
                {
                    cmd = (eDeepLinkCommand)(i);
                    if (0 == string.Compare(m_strCommand, cmd.ToString()))
                    {

                        SetDeepCommand(cmd);
                        // Stops at the first name that matches, so at most one command runs per
                        // URL.
                        break;
                    }


                }
            }


        }

    }



    public void InitDeepLink()
    {
        m_strDeepLinkURL = null;
        m_strCommand = null;
        m_strParsing = null;
        Debug.LogError("InitDeepLink - CloseAllPopup !!!!!!!!!!!!!!!!");

    }

    public void SetDeepCommand(eDeepLinkCommand eCommand)
    {
        // State is cleared before acting, so the handled link is not kept after a command runs.
        // This also applies when SetDeepCommand is called directly without a URL.
        InitDeepLink();

        switch (eCommand)
        {
            case eDeepLinkCommand.shop:
                {
                    // GetUIUnit looks the unit up by name. If the unit is missing or is not an
                    // EodUILobby, the cast gives null and the command does nothing.
                    EodUILobby uiObj = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (uiObj)
                    {
                        uiObj.OnClickGoodsShop();
                    }
                }
                break;
            case eDeepLinkCommand.day_dungeon:
                {
                    // The DungeonEntrance commands only send a request through that unit, and only
                    // when the unit exists and has that type.
                    EodUIDungeonEntrance uiObj = EodUIManager.Get.GetUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
                    if (uiObj != null)
                    {
                        uiObj.SendNetworkGetStageWeeklyAccomplishmentsInDayEvent();
                    }
                }
                break;
            case eDeepLinkCommand.crack_dungeon:
                {
                    EodUIDungeonEntrance uiObj = EodUIManager.Get.GetUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
                    if (uiObj != null)
                    {
                        uiObj.SendNetworkGetStageRiftAccomplishmentEvent();
                    }
                }
                break;
            case eDeepLinkCommand.transendence_dungeon:
                {
                    EodUIDungeonEntrance uiObj = EodUIManager.Get.GetUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
                    if (uiObj != null)
                    {
                        uiObj.SendNetworkGetStageTranscendenceAccomplishmentEvent();
                    }
                }
                break;
            case eDeepLinkCommand.colosseum:
                {
                    EodUIDungeonEntrance uiObj = EodUIManager.Get.GetUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
                    if (uiObj != null)
                    {
                        uiObj.SendNetworkMatchStageArenaAsyncEvent();
                    }
                }
                break;
            case eDeepLinkCommand.guild:
                {
                    EodUILobby uiObj = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (uiObj)
                    {
                        uiObj.OnClickGuild();
                    }
                }
                break;
            case eDeepLinkCommand.mailbox:
                {
                    EodUILobby uiObj = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (uiObj)
                    {
                        uiObj.OnClickMailBox();

                    }
                }

                break;
            case eDeepLinkCommand.special_1_package:
                {
                    EodUILobby uiObj = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (uiObj)
                    {
                        uiObj.OnClickPremiumPackage();

                    }
                }
                break;
            case eDeepLinkCommand.special_2_package:
                {
                    EodUILobby uiObj = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                    if (uiObj)
                    {
                        uiObj.OnClickLevelupPackage();
                    }
                }
                break;
        }
    }



    /// <summary>
    /// Stores the URL only; it is not parsed and no command runs. The next OnDeepLinkResult or
    /// InitDeepLink overwrites it.
    /// </summary>
    public void SetDeepLinkURL(string strUrl)
    {
        m_strDeepLinkURL = strUrl;

    }

}
