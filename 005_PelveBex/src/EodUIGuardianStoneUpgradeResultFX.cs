/*
 * Shows a timed result banner for a guardian stone upgrade and then removes itself. Making the
 * panel visible runs Initialize, which resets the timer with a two-second limit. It then fills the
 * title from the text table according to m_eUpgradeState and arms the countdown. Update advances
 * the timer only while it is armed. When the limit is reached, Update disarms the timer and asks
 * the UI manager to remove the success or failure effect by name. Because of this, m_eUpgradeState
 * must be set before the panel is shown.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Define;

public sealed class EodUIGuardianStoneUpgradeResultFX : EodUIBase
{
	public UILabel m_labelMainTitle;

    public eGuardianStoneUpgradeState m_eUpgradeState;

    public float m_delayNowTime = 0.0f;
    public float m_delayMaxTime = 0.0f;
    bool m_checkDestroyTime = false;       // 삭제 가능 시간인지 확인

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
        // Example: with m_delayMaxTime at 2.0 and frames of about 0.016 s, removal happens on
        // roughly the 125th armed frame. A state other than eSuccess or eFaile disarms the timer
        // without removing anything.
        if (m_checkDestroyTime)
        {
            m_delayNowTime += Time.deltaTime;

            if (m_delayNowTime >= m_delayMaxTime)
            {
                m_checkDestroyTime = false;
                m_delayNowTime = 0.0f;

                switch (m_eUpgradeState)
                {
                    case eGuardianStoneUpgradeState.eSuccess:
                        EodUIManager.Get.RemoveUI("GuardianStoneUpgradeSuccess_FX");
                        break;

                    case eGuardianStoneUpgradeState.eFaile:
                        EodUIManager.Get.RemoveUI("GuardianStoneUpgradeFaile_FX");
                        break;
                }
            }
        }
    }

    public void Initialize()
    {
        InitializeText();

        m_delayNowTime = 0.0f;
        m_delayMaxTime = 2.0f;
        m_checkDestroyTime = false;

        SetGuardianStoneUpgradeResultFX();
    }

    void InitializeText()
	{
	}

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if (visible)
		{
			Initialize();
		}
	}

    public void SetGuardianStoneUpgradeResultFX()
    {
        m_labelMainTitle.text = string.Empty;
        
        switch (m_eUpgradeState)
        {
            case eGuardianStoneUpgradeState.eSuccess:
                m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21175);
                break;

            case eGuardianStoneUpgradeState.eFaile:
                m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21176);
                break;
        }

        m_checkDestroyTime = true;
    }

    public void OnClose()
    {
        SetVisible(false);
    }
}
