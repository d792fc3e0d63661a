/*
 * Runs a three-second revive countdown for the local player. StartReviveCheck arms the timer, and
 * each Update frame drains it, moves the slider and refreshes the remaining-seconds label. When
 * the timer reaches zero, ReviveEntity runs and the "CharacterRevival" UI is removed. Reviving
 * puts the player's entity back into the Spawn state, clears its dead flag and applies the
 * invincibility option. When a model component is present it also refills life and stamina, and it
 * finally repositions the entity on its team's revive point.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

public class EodUICharacterRevival : EodUIBase
{
    //### UI ELEMENT ###
    public UILabel m_LabelTitle;
    public UILabel m_LabelDieDesc;
    public UILabel m_LabelRemainSecond;

    public UISlider m_SliderTime;

    //### REVIVE TICK ###
    bool m_bStartReviveCheck = false;
    /// <summary>
    /// Seconds left in the countdown. Update decrements it by the frame time, and StartReviveCheck
    /// resets it to 3.
    /// </summary>
    float m_fReviveTick = 3.0f;     //3초 카운트타임
    /// <summary>
    /// Divisor for the slider fraction, so the slider runs from 1 down to 0 over the full
    /// countdown.
    /// </summary>
    float m_fMaxTime = 3.0f;        //3초 카운트타임
    /// <summary>
    /// Last whole-second value seen by Update. The label is rewritten only when the truncated
    /// remaining time differs from it.
    /// </summary>
    int m_nOldTick = 3;             //3초 카운트타임

    //### SET VISIBLE ###
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        if (visible)
        {
            Initialize();
        }                                                                    
    }

    public void Initialize()
    {

    }

    /// <summary>
    /// Must be called to start the countdown. Resetting all three values here means calling it
    /// again restarts a full three seconds.
    /// </summary>
    public void StartReviveCheck()
    {
        m_bStartReviveCheck = true;
        m_fReviveTick = 3.0f;
        m_fMaxTime = 3.0f;
        m_nOldTick = 3;
        m_SliderTime.value = 1.0f;
	}

    void Start()
    {
    }

    void ReviveEntity()
    {
        EodSceneManager.Get.CurrentScene.GetMyEntity().ChangeState(EodEntity.eState.Spawn);
        EodSceneManager.Get.CurrentScene.GetMyEntity().IsDead = false;
        
        if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
        {
            EodOccupationManager.Get.SendNetReviveStart(EodSceneManager.Get.CurrentScene.GetMyEntity()._EntityKey);
        }

        // Grants the invincibility option through the entity's option manager before the life
        // refill and repositioning below.
        EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().GetOptMngSum.SetEctOption(null, EOptionBase.Invincible_State, 0.0f, 1.0f, true);

        // Life and stamina are refilled, and the life change is sent, only when the entity has a
        // model component.
        if( EodSceneManager.Get.CurrentScene.GetMyEntity().transform.GetComponent<EodEntityModelComponent>() != null)
        {
            EodSceneManager.Get.CurrentScene.GetMyEntity().transform.GetComponent<EodEntityModelComponent>().SetDarkState(1);

            float fMaxLife = EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().LifeMax;
            float fMaxStamina = EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().StaminaMax;

            EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().Life = fMaxLife;
            EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().Stamina = fMaxStamina;
            EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().RefreshUpdate();

            EodOccupationManager.Get.SendNetLifeChange(EodSceneManager.Get.CurrentScene.GetMyEntity()._EntityKey, fMaxLife, fMaxLife);
        }


        // To correct team position -trigger
        EodSceneManager.Get.CurrentScene.GetMap().SetTeamPosition(EodSceneManager.Get.CurrentScene.GetMyEntity(), 1);//0:Move, 1:Revive
    }

    //### UPDATE ###
    void Update() 
    {
        if (m_bStartReviveCheck)
        {
            // Uses frame time, so the countdown tracks real seconds regardless of frame rate.
            m_fReviveTick -= Time.deltaTime;
            if(m_fReviveTick <= 0.0f)
            {
				// Clearing the flag first stops later frames from reviving the entity twice before
				// the UI is removed.
				m_bStartReviveCheck = false;
                m_fReviveTick = 0f;
                ReviveEntity();

                EodUIManager.Get.RemoveUI("CharacterRevival");
            }
            else
            {
                // With 1.5 s left, the percent is 1.5 / 3 = 0.5, which puts the slider at half.
                float percent = (m_fReviveTick / m_fMaxTime);
                m_SliderTime.value = percent;

                // Truncation makes the label show the ceiling of the time left: 2.4 s gives nTick
                // 2 and shows "3", and 0.5 s gives 0 and shows "1". The first frame (about 2.98 s)
                // differs from the stored 3, so "3" appears at once.
                int nTick = (int)m_fReviveTick;
                if(m_nOldTick != nTick)
                    m_LabelRemainSecond.text = (nTick + 1).ToString();

                m_nOldTick = nTick;
            }
        }
    }
}
