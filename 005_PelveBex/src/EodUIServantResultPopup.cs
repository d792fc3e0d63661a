/*
 * Displays the result of a servant summon or promotion: a title for the result type, the servant's
 * localized name, a grade sprite sized by grade, and the servant's game prefab added under
 * characterRoot, which plays a spawn animation and then an idle animation.
 * SetEodUIServantResultPopup is the entry point, OnClickOK leaves the current UI state, and
 * OnClose destroys the model and the popup.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using System.Collections;
using UnityEngine;

public sealed class EodUIServantResultPopup : MonoBehaviour
{
    [HideInInspector]
    public enum ResultType
    {
        SummonResult,
        PromotionResult,
    }

    public GameObject characterRoot;
    public UILabel labelResultTitleName;
    public UILabel labelServantName;
    public UISprite spriteServantGrade;

    private ServantInfo servantInfo;
    private GameObject servantModel;

    private void Awake()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void Initialize()
    {
    }

    /// <summary>
    /// A null servant leaves the title, name, model and grade unset.
    /// </summary>
    public void SetEodUIServantResultPopup(ServantInfo servantInfo, ResultType resultType)
    {
        this.servantInfo = servantInfo;

        if (servantInfo != null)
        {
            SetResultTitleName(resultType);
            SetServantName();

            SetServantModel();
            SetServantGrade();
        }
    }

    public void OnClickOK()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // This only leaves the state; destroying the model and popup happens in OnClose.
        EodStateManager.Get.OutState();
    }

    public void OnClose()
    {
        Destroy(servantModel);
        servantModel = null;

        Destroy(gameObject);
    }

    private void SetServantModel()
    {
        // The model is resolved through the character table, the prefab table and then the
        // resource manager; if any step is missing, the method returns and servantModel stays
        // null.
        PelveBex.EvilOfDarkness.GameDatascript.Character charData = EodGameDatascriptManager.Get.CharacterTable.GetData(servantInfo.GeneralTypeCode);
        if (charData == null)
        {
            return;
        }

        PelveBex.EvilOfDarkness.GameDatascript.Prefab prefabData = EodGameDatascriptManager.Get.PrefabTable.GetData(charData.prefabForGamePlay);
        if (prefabData == null)
        {
            return;
        }

        // filePath must end with a separator; for example, "Char/" and "Knight" produce
        // "GameData/Char/Knight".
        string prefabPath = "GameData/" + prefabData.filePath + prefabData.fileName;
        GameObject prefabRes = EodGameManager.Get.ResourceManager.GetResData(prefabPath, eResFileType.Prefab) as GameObject;
        if (prefabRes == null)
        {
            return;
        }

        // The prefab's own scale is reapplied because NGUITools.AddChild resets the child's local
        // scale.
        Vector3 scale = prefabRes.transform.localScale;
        servantModel = NGUITools.AddChild(characterRoot, prefabRes);
        servantModel.transform.localScale = scale;
        servantModel.layer = 20;

        Animator animator = servantModel.GetComponent<Animator>();
        StartCoroutine(SetAnimation(animator));
    }

    /// <summary>
    /// The spawn flag stays on until layer 0's normalized time reaches 1; idle is then set and
    /// cleared after the end of the frame, so it is on for a single frame.
    /// </summary>
    IEnumerator SetAnimation(Animator animator)
    {
        animator.SetBool("spawn", true);

        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
        {
            yield return null;
        }

        animator.SetBool("spawn", false);
        animator.SetBool("idle", true);

        yield return new WaitForEndOfFrame();

        animator.SetBool("idle", false);
    }

    private void SetResultTitleName(ResultType resultType)
    {
        switch (resultType)
        {
            case ResultType.SummonResult:
                this.labelResultTitleName.text = "소환 성공";
                break;
            case ResultType.PromotionResult:
                this.labelResultTitleName.text = "승급 성공";
                break;
        }
    }

    private void SetServantName()
    {
        Servant servantData = servantInfo.ServantData;
        if (servantData != null)
        {
            this.labelServantName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(servantInfo.ServantData.nameTextKey);
        }
    }

    private void SetServantGrade()
    {
        // The width grows by 57 per grade step, so a grade of 3 gives 171.
        this.spriteServantGrade.width = (int)servantInfo.eGrade * 57;
    }
}
