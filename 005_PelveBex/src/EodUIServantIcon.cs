/*
 * Shows one servant as an icon with a portrait, a grade background, level and grade labels, and
 * state widgets. SetEodUIServantIcon stores the ServantInfo and an optional owning table. It draws
 * the unmasked portrait, level and grade, then hands off to ChangeIconType. ChangeIconType picks
 * one of six states, which show or hide the lock, labels, grade root and collider, and may redraw
 * the portrait in the masked piece form. Textures are resolved through the servant and image
 * tables and loaded by the resource manager under "GameData/". The toggle and button handlers push
 * the stored servant to the owning table, so they need a non-null parent from setup.
 */
using PelveBex.EvilOfDarkness.Data;
using UnityEngine;
using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;
using Define = PelveBex.EvilOfDarkness.Client.Define;

/// <summary>
/// 서번트 아이콘 UI
/// </summary>
public sealed class EodUIServantIcon : MonoBehaviour
{
    /// <summary>
    /// Each value maps to exactly one IconState method in ChangeIconType, which decides which
    /// widgets that screen shows.
    /// </summary>
    public enum eIconType
    {
        Normal,
        PieceItem,
        InfoWindow,
        RegistrationWindow,
        PieceWindow,
        AchievementWindow
    }
    /// <summary>
    /// None draws the full portrait set under nonMaskIcon with the basic mark. Mask swaps to the
    /// maskIcon set with a piece background and the piece mark.
    /// </summary>
    public enum eMaskType
    {
        None,
        Mask
    }
    /// <summary>
    /// Returns the servant passed to the last SetEodUIServantIcon call. It is null before the first
    /// call or after a call with null.
    /// </summary>
    public ServantInfo ServantInfo
    {
        get
        {
            return servantInfo;
        }
    }
    /// <summary>
    /// Optional effect object. FXActive returns without doing anything when this is unassigned.
    /// </summary>
    public GameObject fx;
    /// <summary>
    /// Root of the unmasked portrait set. SetServantIconImage always activates exactly one of this
    /// and maskIcon.
    /// </summary>
    public GameObject nonMaskIcon;
    public GameObject maskIcon;
    public GameObject GradeRoot;
    public UILabel labelServantLevel;
    public UILabel labelServantGrade;
    public UILabel labelPieceCountSlash;
    public UILabel labelPieceCount;
    public UILabel labelUsingServant;
    public UISprite spriteLockIcon;
    public UISprite spriteBasicMark;
    public UISprite spritePieceMark;
    public UITexture servantIcon;
    public UITexture backgroundIcon;
    public UITexture PieceBackgroundIcon;
    public UITexture maskServantIcon;
    public UITexture maskBackgroundIcon;
    /// <summary>
    /// Its activeSprite is switched between spriteBasicMark and spritePieceMark, so the selection
    /// highlight matches the current mask mode.
    /// </summary>
    public UIToggle toggleIcon;
    private ServantInfo servantInfo;
    /// <summary>
    /// Owning table that receives this servant from the toggle or button handler. It may be null
    /// when the icon is only for display, for example in the level-up popup.
    /// </summary>
    private EodUIServantTable parent;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
    /// <summary>
    /// 통합적으로 사용하는 서번트 아이콘 설정
    /// </summary>
    /// <param name="servantInfo">서번트 데이터</param>
    /// <param name="iconType">서번트 아이콘 타입 ex) 인벤토리에서 보여질 때, 서번트 일람에서 보여질 때</param>
    /// <param name="parent">throwParentTable달기 위해 들어가는 추가 변수</param>
    public void SetEodUIServantIcon(ServantInfo servantInfo, eIconType iconType, EodUIServantTable parent = null)
    {
        // Both fields are replaced before the null check. Passing null clears them but leaves the
        // widgets showing the previous servant.
        this.servantInfo = servantInfo;
        this.parent = parent;

        if (this.servantInfo != null)
        {
            // The order matters. The base portrait, level and grade are drawn first, and
            // ChangeIconType then hides labels, blanks texts or redraws the portrait masked on top
            // of that.
            SetServantIconImage();
            SetServantLevel();
            SetServantGrade();
            ChangeIconType(iconType);
        }
    }
    /// <summary>
    /// 서번트 아이콘 Toggle 전용
    /// parentTabe에게 현재 서번트의 정보를 던집니다. 미리보기용
    /// </summary>
    /// <param name="toggle">서번트 아이콘 개체를 Toggle에 둘 때 해당 개체</param>
    public void OnToggleIcon(UIToggle toggle)
    {
        // Ignores the event while more than one finger is down, so multi-touch gestures do not
        // change the previewed servant.
        if (Input.touchCount > 1)
            return;

        // Only a toggle turning on pushes the servant. Turning off leaves the table's current
        // preview as it is.
        if (toggle.value)
        {
            parent.ServantInfo = servantInfo;
        }
    }
    /// <summary>
    /// 서번트 아이콘 Toggle 전용 버튼 전용
    /// parentTabe에게 현재 서번트의 정보를 던집니다. 미리보기용
    /// </summary>
    public void ThrowServantInfoToParent()
    {
        // Button variant that pushes the servant without checking toggle state or touch count, so
        // parent must have been set.
        parent.ServantInfo = servantInfo;
    }
    /// <summary>
    /// 서번트 아이콘의 상태를 변경합니다. 인벤토리, 서번트 메인, 장비 정보창 등.
    /// </summary>
    /// <param name="iconType">아이콘 변경 타입</param>
    public void ChangeIconType(eIconType iconType)
    {
        // A value outside these six cases changes nothing, leaving whatever the previous state
        // call set.
        switch (iconType)
        {
            case eIconType.Normal:
                IconStateNormal();
                break;

            case eIconType.PieceItem:
                IconStatePieceItem();
                break;

            case eIconType.InfoWindow:
                IconStateInfoWindow();
                break;

            case eIconType.RegistrationWindow:
                IconStateRegistrationWindow();
                break;

            case eIconType.PieceWindow:
                IconStatePieceWindow();
                break;

            case eIconType.AchievementWindow:
                IconStateAchievementWindow();
                break;
        }
    }
    /// <summary>
    /// Icon FX 활성화/비활성화
    /// </summary>
    /// <param name="value">on / off</param>
    public void FXActive(bool value)
    {
        // Passes the value straight through to SetActive, so repeated calls with the same value
        // are harmless.
        if (fx == null)
            return;

        if (value)
        {
            fx.SetActive(true);
        }
        else
        {
            fx.SetActive(false);
        }
    }
    /// <summary>
    /// 서번트 아이콘 이미지를 변경합니다.
    /// </summary>
    /// <param name="maskeType">마스크 타입</param>
    private void SetServantIconImage(eMaskType maskeType = eMaskType.None)
    {
        string backgroundName = string.Empty;

        // Unmasked mode uses a background named after the servant's grade, cast to the item grade
        // enum, and makes the basic mark the toggle highlight.
        if (maskeType == eMaskType.None)
        {
            backgroundName = Define.BackgroundGradeName.GetBackgroundGradeName((PelveBex.EvilOfDarkness.Define.Item.eGrade)servantInfo.eGrade);
            nonMaskIcon.SetActive(true);
            maskIcon.SetActive(false);

            toggleIcon.activeSprite = spriteBasicMark;
            spriteBasicMark.gameObject.SetActive(true);
            spritePieceMark.gameObject.SetActive(false);
        }
        else
        {
            // Masked mode uses the servant's own grade for the piece background once summoned, and
            // the table's summonGrade while not yet summoned.
            if (servantInfo.IsSummonCheck)
                backgroundName = Define.BackgroundGradeName.GetServantPieceBackgroundGradeName(servantInfo.eGrade);
            else
                backgroundName = Define.BackgroundGradeName.GetServantPieceBackgroundGradeName(ServantInfo.ServantData.summonGrade);

            nonMaskIcon.SetActive(false);
            maskIcon.SetActive(true);

            toggleIcon.activeSprite = spritePieceMark;
            spriteBasicMark.gameObject.SetActive(false);
            spritePieceMark.gameObject.SetActive(true);
        }
        // Looks up the servant row and then its image row. If either is missing, no texture
        // changes, but the mask visibility chosen above has already been applied.
        GameDatascript.Servant getData = EodGameDatascriptManager.Get.ServantTable.GetData(servantInfo.GeneralTypeCode);

        if (getData != null)
        {
            GameDatascript.Image getImage = EodGameDatascriptManager.Get.ImageTable.GetData(getData.iconImageCodeNormal);

            if (getImage != null)
            {
                // The portrait path comes from the image row's filePath plus fileName. The
                // background is found under "Image/". Both get the "GameData/" prefix in the
                // overload, so a background name X loads "GameData/Image/X".
                SetServantIconImage(false, getImage.filePath + getImage.fileName, maskeType);
                SetServantIconImage(true, "Image/" + backgroundName, maskeType);
            }
        }
    }
    /// <summary>
    /// 이미지 파일을 로드해서, 아이콘으로 설정합니다.
    /// </summary>
    /// <param name="backgroundCheck">배경을 로드하는지 판단</param>
    /// <param name="filePathName">파일 경로 + 파일명</param>
    private void SetServantIconImage(bool backgroundCheck, string filePathName, eMaskType maskeType)
    {
        // If the load fails, the method returns before assigning, so the widget keeps its previous
        // texture.
        var filePath = "GameData/" + filePathName;
        var texture = EodResourceManager.Get.LoadTexture(filePath);

        if (texture == null)
            return;

        // The two flags select one of four UITextures: portrait or background, in the unmasked or
        // masked set.
        if (backgroundCheck)
        {
            if (maskeType == eMaskType.None)
            {
                backgroundIcon.mainTexture = texture;

            }
            else
            {
                maskBackgroundIcon.mainTexture = texture;
            }
        }
        else
        {
            if (maskeType == eMaskType.None)
            {
                servantIcon.mainTexture = texture;
            }
            else
            {
                maskServantIcon.mainTexture = texture;
            }
        }
    }
    /// <summary>
    /// 서번트 레벨 라벨을 설정합니다.
    /// </summary>
    private void SetServantLevel()
    {
        // Formats the level with a fixed prefix, so level 7 shows "LV.7".
        labelServantLevel.text = string.Empty;
        labelServantLevel.text = string.Format("LV.{0}", servantInfo.Level);
    }
    /// <summary>
    /// 서번트 등급 라벨을 설정합니다.
    /// </summary>
    private void SetServantGrade()
    {
        // Shows the grade enum's underlying number, not its name.
        labelServantGrade.text = ((int)servantInfo.eGrade).ToString();
    }
    /// <summary>
    /// 서번트 아이콘 하단 라벨을 설정합니다.
    /// </summary>
    private void SetEnablePromotion()
    {
        //승급 가능시 테이블을 찾아서 조사해야하므로 Table을 찾음
        GameDatascript.DefaultValue promotionPieceCount = null;

        // Each summon grade maps to its own default-value row, which holds the piece count needed
        // to promote. Any other grade leaves the row null, which blanks the label below.
        switch (servantInfo.eGrade)
        {
            case PelveBex.EvilOfDarkness.TableEnum.eSummonGrade.Acceptable:
                promotionPieceCount = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005001);
                break;

            case PelveBex.EvilOfDarkness.TableEnum.eSummonGrade.Good:
                promotionPieceCount = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005002);
                break;

            case PelveBex.EvilOfDarkness.TableEnum.eSummonGrade.Rare:
                promotionPieceCount = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005003);
                break;

            case PelveBex.EvilOfDarkness.TableEnum.eSummonGrade.Epic:
                promotionPieceCount = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005004);
                break;

            case PelveBex.EvilOfDarkness.TableEnum.eSummonGrade.Legend:
                promotionPieceCount = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1005021);
                break;
        }
        //테이블 데이터가 null이 아니고, 서번트 등급이 최상위 등급이 아니고, 보유 조각 개수가 승급 조각 개수보다 같거나 클때
        if (promotionPieceCount != null && servantInfo.eGrade < servantInfo.ServantData.maxGrade && servantInfo.PieceCount >= promotionPieceCount.value)
        {
            labelPieceCountSlash.text = string.Format("승급 가능");
            labelPieceCountSlash.color = new Color(1.0f, 0.5f, 0.0f, 1.0f);
        }
        else
        {
            labelPieceCountSlash.text = string.Empty;
        }
    }

    /// <summary>
    /// 서번트 아이콘 상태 - Normal
    /// </summary>
    private void IconStateNormal()
    {
        // Normal shows a bare portrait with its grade. The collider is switched off, so the icon
        // receives no collider-driven clicks.
        spriteLockIcon.gameObject.SetActive(false);
        labelServantLevel.gameObject.SetActive(false);
        labelUsingServant.gameObject.SetActive(false);
        labelPieceCount.gameObject.SetActive(false);
        labelPieceCountSlash.gameObject.SetActive(false);
        GetComponent<BoxCollider>().enabled = false;
        GradeRoot.SetActive(true);
        servantIcon.color = Color.white;
    }
    /// <summary>
    /// 서번트 아이콘 상태 - PiceItem
    /// </summary>
    private void IconStatePieceItem()
    {
        // Piece item state hides every label and the grade, then redraws the portrait in the
        // masked piece form.
        spriteLockIcon.gameObject.SetActive(false);
        GradeRoot.SetActive(false);
        labelServantLevel.gameObject.SetActive(false);
        labelUsingServant.gameObject.SetActive(false);
        labelPieceCount.gameObject.SetActive(false);
        labelPieceCountSlash.gameObject.SetActive(false);
        GetComponent<BoxCollider>().enabled = false;

        SetServantIconImage(eMaskType.Mask);
        servantIcon.color = Color.white;
    }
    /// <summary>
    /// 서번트 아이콘 상태 - InfoWindow
    /// </summary>
    private void IconStateInfoWindow()
    {
        // Texts here are set but their label objects are not re-activated, so visibility stays as
        // the prefab or an earlier state left it.
        labelPieceCount.text = string.Empty;

        spriteLockIcon.gameObject.SetActive(false);
        GradeRoot.SetActive(true);

        SetServantIconImage();
        SetServantGrade();

        // An unsummoned servant gets a grey portrait and summon progress. For example, 3 pieces
        // against a summonCount of 10 shows "3 / 10", while 10 or more shows the orange summon
        // text.
        if (servantInfo.IsSummonCheck == false)
        {
            labelServantLevel.text = string.Empty;

            servantIcon.color = Color.grey;

            int pieceCount = servantInfo.PieceCount;
            int reqSummonCount = servantInfo.ServantData.summonCount;

            if (pieceCount < reqSummonCount)
            {
                labelPieceCountSlash.text = string.Format("{0} / {1}", pieceCount, reqSummonCount);
            }
            else
            {
                labelPieceCountSlash.text = string.Format("소환 가능");
                labelPieceCountSlash.color = new Color(1.0f, 0.5f, 0.0f, 1.0f);
            }
        }
        else
        {
            // A summoned servant gets the promotion hint, a white portrait and its level label
            // instead.
            SetEnablePromotion();

            servantIcon.color = Color.white;
            SetServantLevel();
        }

        labelUsingServant.gameObject.SetActive(ServantInfo.IsEquipCheck ? true : false);
    }
    /// <summary>
    /// 서번트 아이콘 상태 - RegistrationWindow
    /// </summary>
    private void IconStateRegistrationWindow()
    {
        labelServantLevel.text = string.Empty;
        labelPieceCount.text = string.Empty;
        labelPieceCountSlash.text = string.Empty;

        GradeRoot.SetActive(true);

        SetServantIconImage();

        // Unsummoned servants are greyed and locked here; summoned ones are white and unlocked.
        servantIcon.color = (ServantInfo.IsSummonCheck ? Color.white : Color.grey);

        spriteLockIcon.gameObject.SetActive(ServantInfo.IsSummonCheck ? false : true);
        // The in-use label follows IsEquipCheck in this state, as it does in the info window.
        labelUsingServant.gameObject.SetActive(ServantInfo.IsEquipCheck ? true : false);
    }
    /// <summary>
    /// 서번트 아이콘 상태 - PieceWindow
    /// </summary>
    private void IconStatePieceWindow()
    {
        // Piece window state shows the masked portrait with the raw piece count and no grade,
        // level or lock.
        spriteLockIcon.gameObject.SetActive(false);
        GradeRoot.SetActive(false);
        labelUsingServant.gameObject.SetActive(false);
        labelServantLevel.text = string.Empty;
        labelPieceCountSlash.text = string.Empty;
        SetServantIconImage(eMaskType.Mask);

        servantIcon.color = Color.white;
        labelPieceCount.text = servantInfo.PieceCount.ToString();
    }
    /// <summary>
    /// 서번트 아이콘 상태 - Achievement
    /// </summary>
    private void IconStateAchievementWindow()
    {
        // Achievement state keeps only the portrait and grade, greyed when not summoned, with the
        // collider off.
        GetComponent<BoxCollider>().enabled = false;
        labelUsingServant.gameObject.SetActive(false);
        spriteLockIcon.gameObject.SetActive(false);
        labelPieceCount.gameObject.SetActive(false);
        labelPieceCountSlash.gameObject.SetActive(false);
        labelServantLevel.gameObject.SetActive(false);
        GradeRoot.SetActive(true);

        servantIcon.color = (ServantInfo.IsSummonCheck ? Color.white : Color.grey);
    }
}
