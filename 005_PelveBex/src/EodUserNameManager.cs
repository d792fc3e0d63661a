/*
 * Creates and tracks floating name tags for entities. Each tag is keyed by an increasing integer
 * ID, which is also written to the entity's _UseNameID. CreateName instantiates the tag prefab,
 * fills in the name and title, parents it under this object, registers it and activates it with
 * the current global visibility. Visible and AllVisible toggle tags, and ReleaseUserName destroys
 * and unregisters one. Lookups by player name scan all tags and update only the first match.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class EodUserNameManager : MonoBehaviour
{
	/// <summary>
	/// IDs start at 0 and are never reused after a release.
	/// </summary>
	int userIDCount = 0;
	Dictionary<int,EodUserName> dicUserName = new Dictionary<int,EodUserName>();
	/// <summary>
	/// Handed to each new tag in CreateName so it follows the last AllVisible setting.
	/// </summary>
	bool bisibleAll = true;

    public enum EUserNameShowState
    {
        None = 0,
        AllHide = 1,
        AllShow = 2,
    }

    /// <summary>
    /// Stays None until AllVisible is first called.
    /// </summary>
    EUserNameShowState m_eUserNameState;

	/// <summary>
	/// Resolved through EodGameManager's UI manager on each access, not stored here.
	/// </summary>
	public static EodUserNameManager Get
	{
	 	get
	  	{
			return EodGameManager.Get.UIManager.userNameManager;		
		}
  	}

    public EUserNameShowState UserNameShowState
    {
        get { return m_eUserNameState; }
    }

	public EodUserName CreateName(EodEntity entity, string strName, string strTitle, eTextColorKey textColorType,
        bool bOccupationMode = false)
	{
        string _StrUserNamePathResource = "GameData/UI/UserName/UserName";
        // In occupation mode, Blue entities get the blue prefab and any other force gets the red
        // one.
        if(bOccupationMode)
        {
            if (entity.ForceType == EodEntity.eForce.Blue)
            {
                _StrUserNamePathResource = "GameData/UI/UserName/BlueUserName";
            }
            else
            {
                _StrUserNamePathResource = "GameData/UI/UserName/RedUserName";
            }
        }

        GameObject prefab = EodResourceManager.Get.GetResData(_StrUserNamePathResource, eResFileType.Prefab, false) as GameObject;
        GameObject obj = Instantiate(prefab);
		EodUserName userName = obj.GetComponent<EodUserName>();
        userName.userID = userIDCount++;
		userName.uiLabel.text = strName;
		userName.strUserName=strName;
        userName.textColorType = textColorType;

        // A null title also passes this test and is passed on.
        if (strTitle != string.Empty || strTitle != string.Empty)
        {
            userName.SetTitleTextAndColor(strTitle, textColorType);
        }
		entity._UseNameID = userName.userID;
		
		obj.name = "UserName";
		obj.transform.parent = this.transform;
		// Setting transform.parent keeps the world scale, so the prefab's local scale is put back.
		obj.transform.localScale = prefab.transform.localScale;		
		
		dicUserName[userName.userID] = userName;
		
		userName.ActivateUserName(bisibleAll, entity, 0);

        // The guardian tier image is set only outside occupation mode.
        if (bOccupationMode)
        {
        }
        else
        {
            userName.SetGuardianTierImage(entity.GuardianLevel, entity.Level);
        }

		return userName;
	}
	
	public void Visible(bool bVisible, int nID)
	{
		// Unknown IDs are ignored, and SetActive is called only when the state actually changes.
		if(dicUserName.ContainsKey(nID))
		{
			if(dicUserName[nID].gameObject.active != bVisible)
			{
				dicUserName[nID].gameObject.SetActive(bVisible);
			}
		}
	}
	
	public void AllVisible(bool bVisible)
	{
        if (bVisible)
        {
            m_eUserNameState = EUserNameShowState.AllShow;
        }
        else
        {
            m_eUserNameState = EUserNameShowState.AllHide;
        }

		// The setting is also mirrored into EodGameManager.CheckLobbyUserNameState, and it
		// overrides any per-tag Visible state.
		bisibleAll = bVisible;

        EodGameManager.Get.CheckLobbyUserNameState = bisibleAll;

        foreach (EodUserName obj in dicUserName.Values)
        {
            obj.gameObject.SetActive(bVisible);
        }
	}
	
	public void ReleaseUserName(int userID)
	{
		if(dicUserName.ContainsKey(userID))
		{
			EodUserName obj = dicUserName[userID];
			// Unity's Destroy is deferred, but the entry is removed at once, so the ID stops
			// resolving right away.
			Destroy(obj.gameObject);
			dicUserName.Remove(userID);
		}
	}
	
	public void SetUserStateInfo(string userName, int userState)
	{
		// If names repeat, only the first tag in dictionary enumeration order is updated.
		foreach(EodUserName userNamObj in dicUserName.Values)
		{
			if(userNamObj.strUserName == userName)
			{
				userNamObj.SetUserState(userState);
				break;
			}
		}
	}

    public void SetUserTitleRefresh(string userName, string strTitle, eTextColorKey testColorKey)
    {
        foreach (EodUserName userNamObj in dicUserName.Values)
        {
            if (userNamObj.strUserName == userName)
            {
                userNamObj.SetTitleTextAndColor(strTitle, testColorKey);
                break;
            }
        }
    }
	
    void Awake()
    {
    }
}
