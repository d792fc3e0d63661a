/*
 * Gives an entity a floating name label. OnDataLoaded creates the label through the user-name
 * manager, with settings chosen by network mode and in-game mode. Update shows or hides it by
 * camera frustum while names are shown to all, and OnDestroy releases it back to the manager. The
 * label lives only in the userName field, which stays null until OnDataLoaded runs.
 */
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;
using static PelveBex.EvilOfDarkness.TableEnum;
using UnityEngine;

public sealed class EodEntityUserName : EodEntityComponent
{
    #region 인스턴스 변수
    private EodUserName userName;
    #endregion

    #region 메소드
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnDestroy()
    {
        // OnDataLoaded may never have run, so the label is released by its user ID only when one
        // was created.
        if(userName != null)
        {
            EodUserNameManager.Get.ReleaseUserName(userName.userID);
        }

        base.OnDestroy();
    }


    void Start()
    {
    }

    void Update()
    {
        // For dead entities, monsters and components with no entity, Update leaves visibility
        // untouched.
        if(entity == null || entity.IsDead || entity.ClassKind == EClassKind.Monster)
        {
            return;
        }

        // In any other show state, Update does not change visibility.
        if(EodUserNameManager.Get.UserNameShowState == EodUserNameManager.EUserNameShowState.AllShow)
        {
            if(!EodCamera.Get.IsInFrustum(entity.Position, EodCamera.EFrustumCheck.All))
            {
                // Visibility is keyed by the entity's _UseNameID, not by the userName field.
                EodUserNameManager.Get.Visible(false, entity._UseNameID);
            }
            else
            {
                EodUserNameManager.Get.Visible(true, entity._UseNameID);
            }
        }
    }

    public void OnDataLoaded(OnDataLoaded entityEvent)
    {
        // Only the occupation branch passes true as CreateName's last argument. Both multiplayer
        // branches need an in-game mode other than eIGM_none and activate the label at once.
        if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode &&
                EodSceneManager.Get.m_eInGameMode != eInGameMode.eIGM_none)
        {
            userName = EodUserNameManager.Get.CreateName(entity, entityEvent.info.Name, entityEvent.info.Title,
                entityEvent.info.TitleColorType, true);
            NGUITools.SetActive(userName.gameObject, true);
        
        }
        else if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence &&
                    EodSceneManager.Get.m_eInGameMode != eInGameMode.eIGM_none)
        {
            userName = EodUserNameManager.Get.CreateName(entity, entityEvent.info.Name, entityEvent.info.Title,
                entityEvent.info.TitleColorType, false);
            NGUITools.SetActive(userName.gameObject, true);
        }
        else
        {
            userName = EodUserNameManager.Get.CreateName(entity, entityEvent.info.Name, entityEvent.info.Title,
                entityEvent.info.TitleColorType, false);

            if (EodSceneManager.Get.m_eInGameMode == eInGameMode.eIGM_tutorial)
            {
                NGUITools.SetActive(userName.gameObject, true);
            }
            else
            {
                // Outside the tutorial, the label is activated only when CheckLobbyUserNameState
                // is true. Otherwise it keeps whatever active state CreateName gave it.
                if (EodGameManager.Get.CheckLobbyUserNameState)
                {
                    NGUITools.SetActive(userName.gameObject, EodGameManager.Get.CheckLobbyUserNameState);
                }
            }
        }
    }
    #endregion
}
