/*
 * Shows and hides a panel through EodUIBase; showing it runs Initialize, which in turn calls
 * InitializeText.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUIFacebookInvitationManager : EodUIBase
{
    #region ----- Variable -----

    #region ===== Public =====
    /// <summary>
    /// Public reference to an EodUIFriendWindow, assigned from outside this class.
    /// </summary>
    public EodUIFriendWindow m_mainParent;
    #endregion

    #region ===== Private =====
    #endregion

    #endregion


    #region ----- Function -----

    #region ===== MonoBehaviour =====
    private void Awake()
    {

    }

    private void Start()
    {

    }

    private void Update()
    {

    }
    #endregion

    #region ===== Initialize =====
    public void Initialize()
    {
        InitializeText();
    }

    //Set Data
    private void InitializeText()
    {

    }
    #endregion

    #region ===== Set Function =====
    /// <summary>
    /// Base visibility is applied first, then texts are refreshed only when the panel is being
    /// shown.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    public void SetEodUIFacebookInvitationManager()
    {
    }
    #endregion

    #region ===== Callback Function =====
    #endregion

    #endregion

    #region ----- UI Event -----
    public void OnClose()
    {
        // Hiding goes through the overridden SetVisible, so no text refresh runs on close.
        this.SetVisible(false);
    }
    #endregion

}
