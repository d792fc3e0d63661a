/*
 * Keeps a name tag over a world entity and fills its labels: the user name color, a title with its
 * color, a guardian emblem sized to the labels, and a state line. ActivateUserName sets the
 * target, and from then on LateUpdate maps the entity's name position from the world camera to the
 * UI camera each frame. This continues until Release clears the target, raises OnReleased and sets
 * finished. Awake caches both cameras, so they must exist when the tag wakes.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public class EodUserName : MonoBehaviour
{
    #region public member variables

    /// <summary>
    /// Raised by Release to notify whatever manages this tag.
    /// </summary>
    public event System.Action OnReleased = null;

    public int m_guardianLevel = 1;

    public UILabel      labelUserState;
    public UILabel      uiLabel;
    public UILabel      labelTitle;
    public UISprite     itemIcon;

    #endregion

    #region private member variables

    /// <summary>
    /// Cameras cached in Awake: world positions are projected through the first into viewport
    /// space, then back out through the second.
    /// </summary>
    private UnityEngine.Camera  worldCamera;
    private UnityEngine.Camera  guiCamera;
    private EodEntity           target;
    private Transform           cachedTransform;

    public eTextColorKey        textColorType;
    public int                  userID;
    public float                duration    = 3.0f;
    /// <summary>
    /// Reset to 0 on activation and on Refresh, and advanced each LateUpdate while the tag is not
    /// finished.
    /// </summary>
    private float               elapsedTime = 0.0f;


    private Color cColor_White = new Color(1.0f, 1.0f, 1.0f);
    private Color cColor_Green = new Color(0.0f, 1.0f, 0.0f);

    /// <summary>
    /// State label positions: the higher one when the title has text, the lower one otherwise.
    /// </summary>
    private Vector3 vecTopPosition = new Vector3(0.0f, 52.0f, 0.0f);
    private Vector3 vecBotPosition = new Vector3(0.0f, 27.0f, 0.0f);

    /// <summary>
    /// Stops LateUpdate from moving the tag; Release sets it, and ActivateUserName and Refresh
    /// clear it.
    /// </summary>
    public bool     finished;

    public string   strUserName;
    #endregion

    #region public member functions

    /// <summary>
    /// Detaches from the target, notifies OnReleased listeners and leaves the tag at its last
    /// position.
    /// </summary>
    public void Release()
    {
        if (target != null)
        {
            target = null;
        }

        if (OnReleased != null) 
        {
            OnReleased();
        }

        finished = true;
    }

    #endregion

    #region private member functions

	// Use this for initialization
	void Awake () 
    {        
        strUserName = string.Empty;
        textColorType = default(eTextColorKey);
        // The state label starts hidden; SetUserState shows it.
        ActiveUserState(false);

        cachedTransform = transform;
        worldCamera = EodCamera.Get.mainCamera;
        guiCamera = EodUIManager.Get.uiCamera;
	}

    /// <summary>
    /// Shows or hides the state label. When shown it sits at the higher position if the title has
    /// text, otherwise at the lower one, and hiding moves it to the lower one.
    /// </summary>
    public void ActiveUserState(bool bCheck)
    {
        if (labelUserState == null) { return; }

        NGUITools.SetActive(labelUserState.gameObject, bCheck);

        if (bCheck == true)
        {
            if (labelTitle.text != string.Empty || labelTitle.text != string.Empty)
            {
                labelUserState.gameObject.transform.localPosition = vecTopPosition;
            }
            else
            {
                labelUserState.gameObject.transform.localPosition = vecBotPosition;
            }
        }
        else
        {
            labelUserState.gameObject.transform.localPosition = vecBotPosition;
        }
    }

	// Update is called once per frame
	void LateUpdate () 
    {
        if (finished == true) 
        {
            return;
        }
        elapsedTime += Time.deltaTime;
        UpdatePosition();
	}

    private void UpdatePosition() 
    {
        if (target == null || target.CashedTr == null) 
        {
            return;
        }
        // World point to viewport through the world camera, then viewport to world through the UI
        // camera, with z zeroed to keep the tag on the UI plane.
        Vector3 viewportPosition = worldCamera.WorldToViewportPoint(target.UserNamePosition);
        Vector3 nguiWorldPosition = guiCamera.ViewportToWorldPoint(viewportPosition);
        nguiWorldPosition.z = 0.0f;

        cachedTransform.position = nguiWorldPosition;
    }

    /// <summary>
    /// Index 0 makes the name white and 1 makes it green; other values leave the color unchanged.
    /// </summary>
    private void SetColor(int index)
    {
        switch (index)
        {
            case 0:
                uiLabel.color = cColor_White;
                break;
            case 1:
                uiLabel.color = cColor_Green;
                break;
        }
    }

    /// <summary>
    /// The color type is stored even when there is no title label. A title with an effect gets a
    /// black effect color, which the Union type replaces with a blue-gray, and unknown types use
    /// title color 0.
    /// </summary>
    public void SetTitleTextAndColor(string strTitle, eTextColorKey eTextColorType)
    {
        textColorType = eTextColorType;

        if (labelTitle == null) { return; }

        labelTitle.text = strTitle;
        if (labelTitle.effectStyle != UILabel.Effect.None) {
            labelTitle.effectColor = new Color (0, 0, 0, 1);
        }
        switch (eTextColorType) 
        {
            case eTextColorKey.Basic:
                labelTitle.color = EodDataManager.Get.GetCharacterTitleColor(0);
                break;
            case eTextColorKey.Chef:
                labelTitle.color = EodDataManager.Get.GetCharacterTitleColor(1);
                break;
            case eTextColorKey.Police:
                labelTitle.color = EodDataManager.Get.GetCharacterTitleColor(2);
                break;
            case eTextColorKey.Union:
                labelTitle.color = EodDataManager.Get.GetCharacterTitleColor(3);
                if (labelTitle.effectStyle != UILabel.Effect.None) {
                    labelTitle.effectColor = new Color (0.46f, 0.5f, 0.6f, 1);
                }
                break;
            case eTextColorKey.Killer:
                labelTitle.color = EodDataManager.Get.GetCharacterTitleColor(4);
                break;
            case eTextColorKey.Pro:
                labelTitle.color = EodDataManager.Get.GetCharacterTitleColor(5);
                break;
            case eTextColorKey.Fisherman:
                labelTitle.color = EodDataManager.Get.GetCharacterTitleColor(6);
                break;
            case eTextColorKey.Thief:
                labelTitle.color = EodDataManager.Get.GetCharacterTitleColor(7);
                break;
            default:
                labelTitle.color = EodDataManager.Get.GetCharacterTitleColor(0);
                break;
        }
    }

    /// <summary>
    /// Starts following t, places the tag right away rather than waiting for the next LateUpdate,
    /// then sets its visibility.
    /// </summary>
    public void ActivateUserName(bool bBisible, EodEntity t, int colorIndex)
    {
        target = t;
        finished = false;
        elapsedTime = 0.0f;
        finished = false;
        UpdatePosition();

        gameObject.SetActive(bBisible);
    }

    /// <summary>
    /// Resets elapsed time and clears finished so LateUpdate runs again; the target is not changed.
    /// </summary>
    public void Refresh() 
    {
		elapsedTime = 0.0f;
		finished = false;
	}

    /// <summary>
    /// A guardian level of 0 is treated as 1. Characters below level 50 get no emblem sprite and
    /// m_guardianLevel stays unchanged; otherwise the guardian level row's emblem image is applied
    /// through SetItemImage.
    /// </summary>
    public void SetGuardianTierImage(int nGuardianLevel, int nLevel)
    {
        if (nGuardianLevel == 0) nGuardianLevel = 1;
        if (nLevel < 50)
        {
            itemIcon.spriteName = string.Empty;
            return;
        }

        m_guardianLevel = nGuardianLevel;
        CharacterGuardianLevel characterGuardianLevel = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData (m_guardianLevel);
		if(characterGuardianLevel != null )
        {
			Image image = EodGameDatascriptManager.Get.ImageTable.GetData (characterGuardianLevel.nicknameEmblem);
			if(image != null ) 
            {
				SetItemImage (image.atlasName, image.fileName);
			}
		}
    }

	/// <summary>
	/// Sets the emblem sprite from the atlas, then widens it to frame the wider label. Example: a
	/// title of 150 with a name of 100 gives 150 * 2 + 116 = 416. Without a title, or when the name
	/// is at least as wide, a name of 100 gives 100 * 2 + 135 = 335.
	/// </summary>
	private void SetItemImage(string filePath, string fileName)
	{
		itemIcon.atlas = EodDataManager.Get.GetAtlas (filePath);
		itemIcon.spriteName = fileName;

		int nTitleIconComponent = 0;
		int nResult = 0;
		int nResultComponent = 0;

		if(labelTitle.text != string.Empty || labelTitle.text != string.Empty) 
		{
			if(uiLabel.width < labelTitle.width) 
			{
				nResult = labelTitle.width;
				
				nResultComponent = 35;
				nTitleIconComponent = 116;
				
				itemIcon.width = (nResult * 2) + nTitleIconComponent;
			} 
			else 
			{
				nResult = uiLabel.width;
				nResultComponent = 135;
				itemIcon.width = (nResult * 2) + nResultComponent;
			}
		} 
		else 
		{
			nResult = uiLabel.width;
			nResultComponent = 135;
			itemIcon.width = (nResult * 2) + nResultComponent;
		}
	}

    /// <summary>
    /// Does nothing without a state label. Otherwise it shows and clears the label, then fills it
    /// from the text table for states that have a text; eNone, eRest, eBattle and unknown values
    /// leave it shown but empty.
    /// </summary>
    public void SetUserState(int nState)
    {
        if (labelUserState == null) { return; }

        ActiveUserState(true);

        labelUserState.text = string.Empty;
        switch ((eCharacterStateType)nState)
        {
            case eCharacterStateType.eNone: break;
            case eCharacterStateType.eRest: break;
            case eCharacterStateType.eBattle: break;
            case eCharacterStateType.eTrading:
                labelUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21385);
                break;
            case eCharacterStateType.eConsignment_Shopping:
                labelUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21386);
                break;
            case eCharacterStateType.eMotion:
                labelUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21387);
                break;
            case eCharacterStateType.eAFK:
                labelUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21388);
                break;
            case eCharacterStateType.eFishing:
                labelUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21389);
                break;
            case eCharacterStateType.eNormalBattle:
                labelUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21390);
                break;
            case eCharacterStateType.ePvpBattle:
                labelUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21391);
                break;
            case eCharacterStateType.eGuildColisseumBattle_Aggressor:
                labelUserState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21392);
                break;
            default: break;
        }
    }

	#endregion
}
