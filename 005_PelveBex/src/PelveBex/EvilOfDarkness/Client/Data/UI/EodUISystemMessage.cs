/*
 * Modal system-message popup with either an OK button or OK and Cancel buttons, kept as a scene
 * singleton. Awake stores the instance and OnDestroy clears it; Get asks EodUIManager to build the
 * "SystemMessage" unit when none exists. SetText or SetText_NotOutState stores the callbacks,
 * switches the button nodes, writes the message and shows the popup. OnOK and OnCancel may call
 * EodStateManager.OutState before running their callback. Callers such as the town map call
 * InState(OkMessageButton) just before showing it, so this OutState pairs with that push.
 */
using static PelveBex.EvilOfDarkness.TableEnum;
using System;
using UnityEngine;

    public sealed class EodUISystemMessage : EodUIBase
    {
        /// <summary>
        /// None matches neither branch in SetText, so both button nodes keep whatever active state
        /// they already had.
        /// </summary>
        public enum eState
        {
            None = 0,
            OK = 1,
            OKCancel = 2
        }

        #region Singleton
        private static EodUISystemMessage instance = null;
        public static EodUISystemMessage Get
        {
            get
            {
                // The returned value is the static field, which the new unit's Awake assigns; the
                // local result of GenerateUIUnit is not used to fill it.
                if (instance == null)
                {
                    EodUISystemMessage ui = EodUIManager.Get.GenerateUIUnit("SystemMessage", null) as EodUISystemMessage;
                }

                return instance;
            }
        }
        #endregion

        #region Variable
        public GameObject okCancelNode = null;
        public GameObject okNode = null;

        public UILabel messageLabel = null;
        public UILabel labelOk_1 = null;
        public UILabel labelOk_2 = null;
        public UILabel labelCancel = null;

        private Action okCallBack = null;
        private Action cancelCallBack = null;
        private Action hideCallBack = null;

        /// <summary>
        /// When true, OK and Cancel call OutState before their callback. SetText sets it to true
        /// and SetText_NotOutState sets it to false, so each show decides it afresh.
        /// </summary>
        private bool m_bUserOutState = true;
        #endregion

        #region MonoBehaivour
        private void Awake()
        {
            instance = this;

            InitializeText();
        }

        /// <summary>
        /// Both OK labels get the same text id. The labels are refilled in Awake and on every show,
        /// so they follow the current language at the moment the popup opens.
        /// </summary>
        public void InitializeText()
        {
            labelOk_1.text = string.Empty;
            labelOk_2.text = string.Empty;
            labelCancel.text = string.Empty;

            labelOk_1.text               = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21085);
            labelOk_2.text               = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21085);
            labelCancel.text             = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21086);
        }

        private void OnDestroy()
        {
            instance = null;
        }
        #endregion

        #region Method
        /// <summary>
        /// Callbacks are replaced on every call, so passing null clears any callback left from an
        /// earlier message. Alpha is forced back to 1 before showing.
        /// </summary>
        public void SetText(eState state, string message, Action okCallBack = null, Action cancelCallBack = null, Action hideCallBack = null)
        {
            InitializeText();
            SetAlpha(1.0f);

            m_bUserOutState = true;
            if (state == eState.OK)
            {
                NGUITools.SetActive(this.okCancelNode, false);
                NGUITools.SetActive(this.okNode, true);
            }
            else if (state == eState.OKCancel)
            {
                NGUITools.SetActive(this.okCancelNode, true);
                NGUITools.SetActive(this.okNode, false);
            }

            this.okCallBack = okCallBack;
            this.cancelCallBack = cancelCallBack;
            this.hideCallBack = hideCallBack;

            this.messageLabel.text = message;

            SetVisible(true);
        }

        /// <summary>
        /// Same as SetText except that the buttons skip OutState. It also does not reset alpha, so
        /// the popup keeps its current alpha.
        /// </summary>
        public void SetText_NotOutState(eState state, string message, Action okCallBack = null, Action cancelCallBack = null, Action hideCallBack = null)
        {
            InitializeText();

            m_bUserOutState = false;
            if (state == eState.OK)
            {
                NGUITools.SetActive(this.okCancelNode, false);
                NGUITools.SetActive(this.okNode, true);
            }
            else if (state == eState.OKCancel)
            {
                NGUITools.SetActive(this.okCancelNode, true);
                NGUITools.SetActive(this.okNode, false);
            }

            this.okCallBack = okCallBack;
            this.cancelCallBack = cancelCallBack;
            this.hideCallBack = hideCallBack;
            this.messageLabel.text = message;

            SetVisible(true);
        }

        // 확인 버튼을 클릭
        public void OnOK()
        {
            // Presses made with more than one finger down are ignored.
            if (Input.touchCount > 1)
            {
                return;
            }

            if( this.okCallBack != null )
            {
                // The state is popped before the callback runs, so the callback sees the state
                // after the pop. Neither OK nor Cancel hides the popup; hiding happens through
                // OnHide.
                if(m_bUserOutState)
                    EodStateManager.Get.OutState();

                okCallBack();
            }
            else
            {
                if (m_bUserOutState)
                    EodStateManager.Get.OutState();
            }
        }

        // 취소 버튼을 클릭
        public void OnCancel()
        {
            // Multi-touch presses are ignored here, as in OnOK.
            if (Input.touchCount > 1)
            {
                return;
            }

            if (this.cancelCallBack != null)
            {
                // OutState comes before cancelCallBack, and it runs even when no callback is set,
                // as long as the flag is true.
                if (m_bUserOutState)
                    EodStateManager.Get.OutState();

                cancelCallBack();
            }
            else
            {
                if (m_bUserOutState)
                    EodStateManager.Get.OutState();
            }
        }

        public void OnHide()
        {
            // The popup is hidden before hideCallBack runs, so the callback sees it already
            // hidden.
            SetVisible(false);

            if( hideCallBack != null )
            {
                hideCallBack();
            }
        }
        #endregion
    }
