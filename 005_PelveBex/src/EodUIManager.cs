/*
 * Keeps a registry of live UI units keyed by their UI table name. It creates each unit on demand
 * from the table's resource path under GameData/UI, parents it under the main or combo-effect
 * root, and registers it hidden. Visibility, lookup and removal all go through that dictionary.
 * Entries whose object has been destroyed are dropped or recreated on later calls. Whole-screen
 * fades run every registered unit's fade coroutine in parallel. Per-object fades drive panel alpha
 * frame by frame. On Start it derives two ratios between the UI root height and the screen height.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using Action = System.Action;

public class EodUIManager : MonoBehaviour
{
    public static class GameObjectName
    {
        public const string Owner = "UIManager";
        public const string UIRoot = "UI Root";
    }

    /// <summary>
    /// Keys of the UI table, each the name of its unit.
    /// </summary>
    public static class NameInfo
    {
        public const string CharacterRevival = "CharacterRevival";
        public const string Chatting = "Chatting";
        public const string Intro = "Intro";
        public const string MatchingConsent = "MatchingConsent";
        public const string OccupationBattleMatching = "OccupationBattleMatching";
        public const string OccupationGage = "OccupationGage";
        public const string OccupationPartyInvitePopup = "OccupationPartyInvitePopup";
        public const string OccupationWarWindow = "OccupationWarWindow";
        public const string PvP = "PvP";
        public const string PvPMatch = "PvPMatch";
        public const string RankingInfoWindow = "RankingInfoWindow";
        public const string SelectCharacter = "SelectCharacter";
        public const string ServantMiniInfo = "ServantMiniInfo";
        public const string SystemMessage = "SystemMessage";
        public const string TranscendenceMatching = "TranscendenceMatching";
        public const string TranscendencePartyInvitePopup = "TranscendencePartyInvitePopup";
    }

    public enum eAttachType { Normal, ComboEffect }

    /// <summary>Unit names whose ToString() is the key of the UI table.</summary>
    public enum eUnitUIName { Skill }

    /// <summary>
    /// Key is the UI table name. An entry can compare equal to null once its object is destroyed,
    /// which GenerateUIUnit, SetVisible and RemoveUI check for.
    /// </summary>
    private Dictionary<string, EodUIBase> activatedUIUnits = new Dictionary<string, EodUIBase>();

    public UIRoot uiRoot;
    public Camera uiCamera;
    public GameObject mainUIs;
    public UIPanel panelComboEffects;

    public EodHUDDamageManager hudDamageManager;
    public EodHUDHPGaugeManager hudLifeGaugeManager;
    public EodHUDHP2dNavyManager hud2dNavyManager;
    public EodUserNameManager userNameManager;
    public EodSpeechBubbleManager speechBubbleManager;

    //UI내 screen 길이 / 디바이스 스크린 길이
    private float screenResolutionRatio;

    /// <summary>
    /// Replaced on every whole-screen FadeOut or FadeIn call, so only the latest controller is
    /// held.
    /// </summary>
    private ParallelTaskController tasks;

    public static EodUIManager Get
    {
        get
        {
            return EodGameManager.Get.UIManager;
        }
    }

    public EodUIBase GetUIUnit(string key)
    {
        EodUIBase unit = null;

        if (activatedUIUnits.TryGetValue(key, out unit) == false)
        {
            return null;
        }

        return unit;
    }

    public bool ExistUIUnit(string key)
    {
        return activatedUIUnits.ContainsKey(key);
    }

    public EodUIBase GenerateUIUnit(string key, Transform parent = null)
    {
        return GenerateUIUnit(key, eAttachType.Normal, parent);
    }

    /// <summary>
    /// Returns the registered unit when it is still alive, in which case attachType and parent are
    /// ignored. A destroyed entry is unregistered and rebuilt. It can return null when the prefab
    /// lacks an EodUIBase.
    /// </summary>
    public EodUIBase GenerateUIUnit(string key, eAttachType attachType, Transform parent = null)
    {
        EodUIBase unit = null;
        if (activatedUIUnits.TryGetValue(key, out unit) == false)
        {
            unit = CreateUIUnit(key, attachType, parent);
        }
        else
        {
            if (unit == null)
            {
                activatedUIUnits.Remove(key);
                unit = CreateUIUnit(key, attachType, parent);
            }
        }

        return unit;
    }

    /// <summary>
    /// Destroys every unit not flagged IsDontDestroy. Keys are gathered first because the
    /// dictionary cannot be changed while it is enumerated. Destroy completes at the end of the
    /// frame, but the entries are removed now.
    /// </summary>
    public void Clear()
    {
        List<string> removeKeyList = new List<string>();

        foreach (var iter in activatedUIUnits)
        {
            EodUIBase eachUnit = iter.Value;
            if (eachUnit.IsDontDestroy == false)
            {
                removeKeyList.Add(iter.Key);
            }
        }

        foreach (string eachKey in removeKeyList)
        {
            if (activatedUIUnits[eachKey] != null)
            {
                GameObject obj = activatedUIUnits[eachKey].gameObject;
                Destroy(obj);
            }

            activatedUIUnits.Remove(eachKey);
        }
        removeKeyList.Clear();
    }

    /// <summary>
    /// Unknown keys are ignored. DestroyImmediate removes the object at once, so a later call for
    /// the same key builds a fresh unit. Afterwards every entry whose value is null is swept out.
    /// </summary>
    public void RemoveUI(string key)
    {
        EodUIBase unit = null;

        if (activatedUIUnits.TryGetValue(key, out unit) == false)
        {
            return;
        }

        if (activatedUIUnits[key] != null)
        {
            GameObject obj = activatedUIUnits[key].gameObject;
            DestroyImmediate(obj);
        }

        activatedUIUnits.Remove(key);

        if (activatedUIUnits.ContainsValue(null))
        {
            List<string> removeKeyList = new List<string>();
            foreach (var iter in activatedUIUnits)
            {
                if (iter.Value == null)
                {
                    removeKeyList.Add(iter.Key);
                }
            }
            foreach (string eachKey in removeKeyList)
            {
                activatedUIUnits.Remove(eachKey);
            }
        }
    }

    /// <summary>
    /// Returns false for an unregistered key rather than creating it.
    /// </summary>
    public bool GetVisible(string key)
    {
        EodUIBase unit = null;

        if (activatedUIUnits.TryGetValue(key, out unit) == false)
        {
            return false;
        }

        return unit.Visible;
    }

    /// <summary>
    /// Showing an unregistered key creates it; hiding one does nothing. A registered entry whose
    /// object is gone is removed instead of being shown or hidden.
    /// </summary>
    public void SetVisible(string key, bool visible)
    {
        if (activatedUIUnits.ContainsKey(key) == false)
        {
            // 메시지박스등 nowui가 없어도 visible고 호출해야 하는 경우가 있어서 자동생성하도록 함.
            if (visible == true)
            {
                GenerateUIUnit(key);
                activatedUIUnits[key].SetVisible(visible);
            }
        }
        else
        {
            if (activatedUIUnits[key] != null)
            {
                activatedUIUnits[key].SetVisible(visible);
            }
            else
            {
                RemoveUI(key);
            }
        }
    }

    /// <summary>
    /// First removes the two notice FX units so they are not faded. On a multiplayer transcendence
    /// end, the in-game chat unit is left out. All other registered units fade together, and the
    /// coroutine waits until the whole controller finishes.
    /// </summary>
    public IEnumerator FadeOut(float duration, bool bEnd = false)
    {
        tasks = new ParallelTaskController();

        EodUIMatrix_Fade_FX uiMatrixFX = EodUIManager.Get.GetUIUnit("Matrix_Fade_FX") as EodUIMatrix_Fade_FX;
        EodUIRankingUserNoticeFX pUIRankMatrixFx = EodUIManager.Get.GetUIUnit("RankingUserNoticeFX") as EodUIRankingUserNoticeFX;
        if (uiMatrixFX != null)
        {
            EodUIManager.Get.RemoveUI("Matrix_Fade_FX");
        }
        if (pUIRankMatrixFx != null)
        {
            EodUIManager.Get.RemoveUI("RankingUserNoticeFX");
        }

        bool bMultyMode = false;
        if (EodSceneManager.Get.m_eInGameMode == eInGameMode.Transcendence_Multy &&
            EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
            bMultyMode = true;
        }

        List<EodUIBase> guiList;

        if (bEnd == true && bMultyMode == true)
        {
            guiList = new List<EodUIBase>(); 
            foreach (var pUiBase in this.activatedUIUnits.Values)
            {
                if (pUiBase.UIKey != "InGameChatting")
                {
                    guiList.Add(pUiBase);
                }
            }
        }
        else
        {
            guiList = this.activatedUIUnits.Values.ToList();
        }

        guiList.ForEach(eachUI => tasks.Add(eachUI.FadeOut(duration)));

        yield return StartCoroutine(tasks.Run());
    }

    public void FadeOut(GameObject target, float duration, Action callback = null)
    {
        StartCoroutine(FadeOutEffector(target, duration, callback));
    }

    /// <summary>
    /// A zero duration hides the target at once. Otherwise alpha starts at 1 and drops by
    /// deltaTime/duration per frame; for example, duration 0.5 gives a speed of 2, about 0.067 per
    /// frame at 30 fps, or roughly 15 frames. The target is deactivated after the loop, and the
    /// callback runs last.
    /// </summary>
    private IEnumerator FadeOutEffector(GameObject target, float duration, Action callback)
    {
        UIPanel[] panels = target.GetComponentsInChildren<UIPanel>();

        if (panels == null || duration == 0.0f)
        {
            target.SetActive(false);
            yield break;
        }

        float currentAlpha = 1.0f;
        float alphaSpeed = 1.0f / duration;

        while (currentAlpha > 0.0f)
        {
            Array.ForEach(panels, panel => { panel.alpha = currentAlpha; });

            currentAlpha -= Time.deltaTime * alphaSpeed;

            yield return null;
        }

        if (target != null)
        {
            target.SetActive(false);
        }

        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Unlike FadeOut, units flagged IsDontDestroy are skipped here.
    /// </summary>
    public IEnumerator FadeIn(float duration)
    {
        tasks = new ParallelTaskController();

        List<EodUIBase> guiList = this.activatedUIUnits.Values.ToList();
        guiList.ForEach(eachUI =>
                        {
                            if (eachUI.IsDontDestroy == true)
                            {
                                return;
                            }
                            tasks.Add(eachUI.FadeIn(duration));
                        });

        yield return StartCoroutine(tasks.Run());
    }

    public void FadeIn(GameObject target, float duration, Action callback = null)
    {
        StartCoroutine(FadeInEffector(target, duration, callback));
    }

    /// <summary>
    /// The target is activated before the first frame so the rising alpha is visible.
    /// </summary>
    private IEnumerator FadeInEffector(GameObject target, float duration, Action callback)
    {
        UIPanel[] panels = target.GetComponentsInChildren<UIPanel>();

        // An instant request shows the target at full alpha at once.
        if (panels == null || duration == 0.0f)
        {
            target.SetActive(true);
            if (panels != null) Array.ForEach(panels, panel => { panel.alpha = 1.0f; });
            yield break;
        }

        target.SetActive(true);

        float currentAlpha = 0.0f;
        float alphaSpeed = 1.0f / duration;

        while (currentAlpha < 1.0f)
        {
            Array.ForEach(panels, panel => { panel.alpha = currentAlpha; });

            currentAlpha += Time.deltaTime * alphaSpeed;

            yield return null;
        }

        // The loop exits after writing a value just below 1, so full opacity is set explicitly
        // before the callback.
        Array.ForEach(panels, panel => { panel.alpha = 1.0f; });

        if (callback != null)
        {
            callback();
        }
    }

    public float ScreenResolutionRatio
    {
        get { return screenResolutionRatio; }
    }

    private float screenResolutionRateUnity;

    public float ScreenResolutionRatioUnity
    {
        get
        {
            return screenResolutionRateUnity;
        }
    }

    public float UIRootHight
    {
        get
        {
            return uiRoot.activeHeight;
        }
    }


    private void Start()
    {
        SetupUIRoot();
    }

    /// <summary>
    /// Finds the UI Root child when none is assigned; if it is absent, both ratios stay 0.
    /// </summary>
    private void SetupUIRoot()
    {
        if (uiRoot == null)
        {
            Transform uiRootTransform = this.transform.FindChild(GameObjectName.UIRoot);
            if (uiRootTransform != null)
            {
                uiRoot = uiRootTransform.GetComponent<UIRoot>();
            }
            else
            {
                return;
            }
        }

        //UI root의 screen 사이즈 / 기기 screen 사이즈
        screenResolutionRateUnity = (float)uiRoot.activeHeight / Screen.height;

        //UIroot의 screen 사이즈/ real screen 사이즈
        screenResolutionRatio = (float)uiRoot.activeHeight / EodGameSettings.Get.LastHeight;
    }

    /// <summary>
    /// The attach type picks the default parent, and an explicit parent overrides it. The transform
    /// is reset to local identity at unit scale and moved to the main UI layer. A prefab without
    /// EodUIBase is returned as null and never registered. Callers check the key first because
    /// Dictionary.Add throws on a duplicate. New units are registered hidden.
    /// </summary>
    private EodUIBase CreateUIUnit(string key, eAttachType attachType, Transform parent)
    {
        UI uiTable = EodGameDatascriptManager.Get.UITable.GetData(key);

        string resourcePath = "GameData/UI/" + uiTable.resourcePath;
        GameObject instantiateObject = EodResourceManager.Get.LoadGameData(resourcePath);

        switch (attachType)
        {
            case eAttachType.Normal:
                {
                    instantiateObject.transform.parent = mainUIs.transform;
                }
                break;
            case eAttachType.ComboEffect:
                {
                    instantiateObject.transform.parent = panelComboEffects.transform;
                }
                break;
        }

        if (parent != null)
        {
            instantiateObject.transform.parent = parent;
        }


        instantiateObject.transform.localPosition = Vector3.zero;
        instantiateObject.transform.localRotation = Quaternion.identity;

        instantiateObject.transform.localScale = Vector3.one;
        instantiateObject.layer = mainUIs.layer;
        EodUIBase unit = instantiateObject.GetComponent<EodUIBase>();
        if (unit == null)
        {
            return null;
        }

        unit.Data = uiTable;

        activatedUIUnits.Add(key, unit);
        unit.SetVisible(false);

        return unit;
    }

    /// <summary>
    /// Returns the resource object for a table key without parenting, transform setup or
    /// registration, unlike CreateUIUnit.
    /// </summary>
    public GameObject CreateSubUI(string key)
    {
        UI uiTable = EodGameDatascriptManager.Get.UITable.GetData(key);

        GameObject instantiateObject = null;

        string resourcePath = "GameData/UI/" + uiTable.resourcePath;

        instantiateObject = EodResourceManager.Get.GetResData(resourcePath) as GameObject;

        return instantiateObject;
    }

    /// <summary>
    /// Blocks state exit while the waiting unit is shown; RemoveWaitingUI clears the block only if
    /// that unit is still registered.
    /// </summary>
    public void CreateWaitingUI(bool showLoadingUI = true, bool showBlock = true, bool bDelayTime = true)
    {
        EodUIWaiting uiWaiting = EodUIManager.Get.GenerateUIUnit("Waiting") as EodUIWaiting;
        if (uiWaiting != null)
        {
            EodStateManager.Get.OutStateStop = true;
            uiWaiting.SetVisible(true);
            uiWaiting.SetWaitingStart(showLoadingUI, showBlock, bDelayTime);
        }
    }

    public void RemoveWaitingUI()
    {
        EodUIWaiting uiWaiting = EodUIManager.Get.GetUIUnit("Waiting") as EodUIWaiting;
        if (uiWaiting != null)
        {
            EodStateManager.Get.OutStateStop = false;
            uiWaiting.RemoveWaitingStart();
        }
    }

    /// <summary>
    /// Runs the given enumerator as a coroutine on this manager, so it keeps running across callers
    /// that are themselves disabled.
    /// </summary>
    public void ReplaceCoroutine(IEnumerator enumerator)
    {
        StartCoroutine(enumerator);
    }
}
