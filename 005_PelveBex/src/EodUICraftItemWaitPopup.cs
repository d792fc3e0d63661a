/*
 * Shows a crafting progress bar that fills over a fixed time. SetVisible(true) calls Initialize,
 * which sets the text, puts the bar at zero, sets a three-second duration and starts the timer.
 * Each frame, Update adds deltaTime and sets the bar to elapsed time divided by duration. For
 * example, after 1.5 seconds the bar is at 0.5. Once the elapsed time reaches the duration, the
 * timer stops and the elapsed time returns to zero.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;

public sealed class EodUICraftItemWaitPopup : EodUIBase
{
    public UISlider m_CraftProgressBar;

    public UILabel m_labelCrafting = null;

    public bool m_checkWaitingTime;
    public float m_nowWaitingTime;
    public float m_maxWaitingTime;

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {
        if(m_checkWaitingTime == true)
        {
            m_nowWaitingTime += Time.deltaTime;
            UpdateProgressBar();

            // The bar keeps the last value set, at or above 1, while the counter resets so the
            // next run starts from zero.
            if(m_nowWaitingTime >= m_maxWaitingTime)
            {
                m_checkWaitingTime = false;
                m_nowWaitingTime = 0.0f;
            }
        }
    }

    private void UpdateProgressBar()
    {
        // The divisor is the duration set by Initialize, 3.0 seconds.
        m_CraftProgressBar.value = m_nowWaitingTime / m_maxWaitingTime; 
    }

    public void Initialize()
    {
        InitializeText();
        m_checkWaitingTime = false;
        m_nowWaitingTime = 0.0f;
        m_maxWaitingTime = 3.0f;
        m_CraftProgressBar.value = 0.0f;

        // The timer starts as the last step, after every value has been reset.
        SetCraftItemWaitPopup();
    }

    private void InitializeText()
    {
        m_labelCrafting.text = string.Empty;

        m_labelCrafting.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21350);
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }


    public void SetCraftItemWaitPopup()
    {
        m_checkWaitingTime = true;
    }


    public void OnClickCraftItemResultBack()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.OutState();
    }

    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        EodUIManager.Get.RemoveUI("CraftItemWaitPopup");
    }

}
