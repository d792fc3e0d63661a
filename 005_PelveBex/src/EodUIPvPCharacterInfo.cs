using System.Collections;
using WelraRel;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;

/// <summary>
/// UI PVP캐릭터 정보
/// </summary>
public sealed class EodUIPvPCharacterInfo : MonoBehaviour
{
    // 캐릭터 메인
    public GameObject m_CharMain = null;

    /// <summary>
    /// 직업 아이콘
    /// </summary>
    public UISprite m_ClassIcon;

    #region private dataMember
    /// <summary>
    /// 캐릭터 게임 오브젝트
    /// </summary>
    private GameObject m_CharacterObject = null;

    /// <summary>
    /// 캐릭터 엔티티
    /// </summary>
    private EodEntity m_UIMyEntity = null;

    /// <summary>
    /// 캐릭터 정보
    /// </summary>
    private CharacterInfo m_CharacterInfo = null;

    /// <summary>
    /// 캐릭터 레벨
    /// </summary>
    public UILabel m_LabelCharacterLevel = null;

    /// <summary>
    /// 가디언 레벨
    /// </summary>
    public UILabel m_LabelGuardianLevel = null;

    /// <summary>
    /// 캐릭터 이름
    /// </summary>
    public UILabel m_LabelCharacterName = null;

    /// <summary>
    /// 주간 전투력 점수(PVP)
    /// </summary>
    public UILabel m_LabelWeekFightPointDesc = null;

    /// <summary>
    /// 주간 전투력 수치(PVP)
    /// </summary>
    public UILabel m_LabelWeekFightPointValue = null;

    /// <summary>
    /// 유저 정보
    /// </summary>
    public PvpUserData m_rankingRankInfo = null;
    #endregion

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
    /// 초기화
    /// </summary>
    public void Initialize()
    {
        InitializeText();

        m_UIMyEntity = null;
        m_rankingRankInfo = null;
    }

    /// <summary>
    /// 텍스트 초기화
    /// </summary>
    public void InitializeText()
    {
        m_LabelCharacterLevel.text = string.Empty;
        m_LabelCharacterName.text = string.Empty;
        m_LabelGuardianLevel.text = string.Empty;
        m_LabelWeekFightPointDesc.text = string.Empty;
        m_LabelWeekFightPointValue.text = string.Empty;

        m_LabelWeekFightPointDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21314);
    }

    /// <summary>
    /// PvP캐릭터 Ui셋팅
    /// </summary>
    /// <param name="characterInfo">캐릭터 정보</param>
    /// <param name="pUserRank">유저정보</param>
    public void SetEodUIPvPCharacterInfo(CharacterInfo characterInfo, PvpUserData pUserRank)
    {
        // The previous rank data and entity reference are cleared before the new data is assigned,
        // so nothing from an earlier profile is left over.
        Initialize();

        m_rankingRankInfo = pUserRank;

        // 캐릭터 정보 셋팅
        m_CharacterInfo = characterInfo;

        // With no character info the labels stay blank and no 3D model is created; the rank data
        // is still stored.
        if (m_CharacterInfo != null)
        {
            // 캐릭터 셋팅
            SetCharacterVisible();
            SetCharacterLevel();
            SetGuardianLevel();
            SetCharacterName();
            SetWeekFightPoint();
            SetClass(m_CharacterInfo.GeneralTypeCode);
        }
    }

    /// <summary>
    /// 레벨 설정
    /// </summary>
    public void SetCharacterLevel()
    {
        m_LabelCharacterLevel.text = string.Format("Lv.{0}", m_CharacterInfo.Level);
    }

    /// <summary>
    /// 가디언 레벨 설정
    /// </summary>
    public void SetGuardianLevel()
    {
        m_LabelGuardianLevel.text = string.Format("GDLv.{0}", m_CharacterInfo.GuardianLevel);
    }

    /// <summary>
    /// 이름 설정
    /// </summary>
    public void SetCharacterName()
    {
        m_LabelCharacterName.text = m_CharacterInfo.Name;
    }

    /// <summary>
    /// 일주일간 전투력 점수(PVP)
    /// </summary>
    public void SetWeekFightPoint()
    {
        // The opponent's rank data is optional; without it the weekly score shows "-".
        if (m_rankingRankInfo != null)
        {
            m_LabelWeekFightPointValue.text = m_rankingRankInfo.point.ToString();
        }
        else
        {
            m_LabelWeekFightPointValue.text = "-";
        }
    }

    /// <summary>
    /// 캐릭터 보여주기 설정
    /// </summary>
    public void SetCharacterVisible()
    {
        GameObject chatacter = LoadCharacter();

        if (chatacter == null)
        {
            return;
        }

        // Only Y is reset to 0, which puts the model's feet on the parent's origin while its X and
        // Z stay as they are.
        chatacter.transform.localPosition = new Vector3(chatacter.transform.localPosition.x, 0, chatacter.transform.localPosition.z);
    }

    /// <summary>
    /// 직업 설정
    /// </summary>
    /// <param name="GeneralTypeCode">character DT에 GeneralTypeCode</param>
    public void SetClass(int GeneralTypeCode)
    {
        PelveBex.EvilOfDarkness.GameDatascript.Character character = EodGameDatascriptManager.Get.CharacterTable.GetData(GeneralTypeCode);

        if (character == null)
        {
            return;
        }
        
        m_ClassIcon.spriteName = character.iconImageName;
        m_ClassIcon.MakePixelPerfect();
    }

    #region LoadCharacter
    /// <summary>
    /// 캐릭터 로드
    /// </summary>
    /// <returns></returns>
    private GameObject LoadCharacter()
    {
        // The previous preview model is destroyed before a new one is built, so reopening the
        // panel never stacks several models. Destroying null does nothing in Unity.
        Destroy(m_CharacterObject);

        m_UIMyEntity = null;

        EodEntity characterEntity = EntityBuilder.CreateInvenUIPlayer(m_CharacterInfo);

        // The entity is activated later, once all async resource loads are done, so it is not
        // spawned before its assets are ready.
        StartCoroutine(ActivatePlayer(characterEntity));

        // The 0.5625 constant is a 9:16 ratio. On a 1080x2340 screen, aspect = 2.1667 and the
        // scale is 0.5625 / 2.1667 ≈ 0.26. On a 16:9 screen or a wider one the scale is capped at
        // 1.
        float aspect = Screen.height / (float)Screen.width;
        float calcAspect = 0.5625f / aspect;
        calcAspect = calcAspect > 1f ? 1f : calcAspect;

        characterEntity.transform.parent = m_CharMain.transform;
        characterEntity.transform.localPosition = Vector3.zero;
        // This builds the quaternion directly from raw components (0, 160, 0, 0), not from Euler
        // angles, so 160 is not a rotation in degrees.
        characterEntity.transform.localRotation = new Quaternion(0, 160f, 0, 0);
        characterEntity.transform.localScale = new Vector3(calcAspect, calcAspect, calcAspect);

        // UI에서 사용하는 MyEntity
        m_CharacterObject = characterEntity.gameObject;
        m_UIMyEntity = characterEntity;

        // 카메라가 따라가도록 세팅
        EodCamera.Get.FollowingTarget = EodEntityManager.Get.MyEntity;

        return characterEntity.gameObject;
    }

    private IEnumerator ActivatePlayer(EodEntity player)
    {
        // This waits one frame at a time until the resource manager reports no async loads
        // pending. There is no timeout.
        while (EodResourceManager.Get.HasResourceAsyncLoad)
        {
            yield return null;
        }

        player.gameObject.SetActive(true);
        player.ActivateEntity(EodEntity.eState.Spawn, false);
    }
    #endregion
}
