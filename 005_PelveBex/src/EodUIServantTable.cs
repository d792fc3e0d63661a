/*
 * Builds the grid of companion icons from the selected character's ServantRack and keeps one icon
 * selected in whichever window, info or piece, is shown. Icons are created once, on the first
 * active call, and reused afterwards. The two Set...WindowTable methods switch every icon's type,
 * stop the toggle group from having no selection and push the selected icon's info upward.
 * Assigning ServantInfo forwards the value to the parent EodUIServant's active window.
 */
using System.Collections.Generic;
using UnityEngine;

using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIServantTable : MonoBehaviour
{
    public UITable uiTable;

    /// <summary>
    /// Null until the first active CreateServantIcons call, and used as the created-once flag.
    /// </summary>
    private List<EodUIServantIcon> servantIcons;

    private EodUIServant            parent;
    private ServantInfo             servantInfo;

    /// <summary>
    /// The parent is dereferenced here, so CreateServantIcons must have stored it before this
    /// setter is used.
    /// </summary>
    public ServantInfo ServantInfo {
        set {
            servantInfo = value;
            parent.ThrowServantInfoOnActivatedWindow(value);
        }
    }

    private void Awake() {
    }

    private void Start() {
    }

    private void Update() {
    }

    private void Initialize() {
    }

    /// <summary>
    /// Visibility is set first, so an inactive call only hides the table. The parent is stored only
    /// on the first active call.
    /// </summary>
    public void CreateServantIcons(EodUIServant parent, bool isActive) {
        gameObject.SetActive(isActive);

        if (isActive) {
            if (servantIcons != null) {
                return;
            }

            servantIcons = new List<EodUIServantIcon>();
            this.parent = parent;

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            GameObject rootWindow = EodUIManager.Get.CreateSubUI("ServantIcon");
            // If the prefab is null, the list stays empty but non-null, so later calls do not try
            // to build it again.
            if (rootWindow != null) {
                foreach (ServantInfo servantInfo in characterInfo.ServantRack) {
                    GameObject ui = NGUITools.AddChild(uiTable.gameObject, rootWindow);
                    EodUIServantIcon servantIcon = ui.GetComponent<EodUIServantIcon>();
                    servantIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.InfoWindow, this);

                    this.servantIcons.Add(servantIcon);
                }
            }

            uiTable.repositionNow = true;
        }
    }

    /// <summary>
    /// Requires CreateServantIcons to have run. Icons whose toggle is on get full alpha and send
    /// their info upward; the others get alpha 0. If none is on, the first icon is selected, so an
    /// empty list fails on index 0.
    /// </summary>
    public void SetServantInfoWindowTable() {
        bool isServantInTheBattleTeam = false;
        for (int i = 0; i < servantIcons.Count; ++i) {
            servantIcons[i].ChangeIconType(EodUIServantIcon.eIconType.InfoWindow);

            UIToggle componentUIToggle = servantIcons[i].GetComponent<UIToggle>();
            componentUIToggle.optionCanBeNone = false;
            if (componentUIToggle.value) {
                isServantInTheBattleTeam = true;
                componentUIToggle.activeSprite.alpha = 1.0f;
                servantIcons[i].ThrowServantInfoToParent();
            }
            else {
                componentUIToggle.activeSprite.alpha = 0.0f;
            }
        }


        if (isServantInTheBattleTeam == false) {
            servantIcons[0].GetComponent<UIToggle>().value = true;
            servantIcons[0].GetComponent<UIToggle>().activeSprite.alpha = 1.0f;
            servantIcons[0].ThrowServantInfoToParent();
        }
    }

    /// <summary>
    /// Works like SetServantInfoWindowTable but switches the icons to PieceWindow.
    /// </summary>
    public void SetServantPieceWindowTable() {
        bool isServantInTheBattleTeam = false;
        for (int i = 0; i < servantIcons.Count; ++i) {
            servantIcons[i].ChangeIconType(EodUIServantIcon.eIconType.PieceWindow);

            UIToggle componentUIToggle = servantIcons[i].GetComponent<UIToggle>();
            componentUIToggle.optionCanBeNone = false;
            if (componentUIToggle.value) {
                isServantInTheBattleTeam = true;
                componentUIToggle.activeSprite.alpha = 1.0f;
                servantIcons[i].ThrowServantInfoToParent();
            }
            else {
                componentUIToggle.activeSprite.alpha = 0.0f;
            }
        }


        if (isServantInTheBattleTeam == false) {
            servantIcons[0].GetComponent<UIToggle>().value = true;
            servantIcons[0].GetComponent<UIToggle>().activeSprite.alpha = 1.0f;
            servantIcons[0].ThrowServantInfoToParent();
        }
    }  
}
