/*
 * Drives the continuous-battle display: it writes the running battle count and an animated
 * next-battle countdown into labels, switches a clear-result collider, and handles the pause
 * button. Pausing goes through an OK/Cancel dialog, and OnMessageBattlePause is the callback
 * handed to that dialog. The callback shows a follow-up notice if the battle manager is still in
 * BattleStart, then switches the manager to BattlePause.
 */
using UnityEngine;

public sealed class EodUIContinuousBattle : EodUIBase
{
	public UILabel labelBattleCount;
	public UILabel labelNextBattleCount;
	
	public GameObject ColliderClearResult;
	
	
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        if (visible)
        {
            Initialize ();
        }
    }
    
    void Initialize ()
	{	
	}
	
	public void SetBattleCount(int count, int remainPlayCount)
	{
		labelBattleCount.text = string.Format("{0}회 진행중", count);
	}
	
	public void SetNextBattleCount (int count)
	{
		// A count of zero or below hides the label. The scale tween is still rewound and replayed
		// on every call, so each new count, such as 3 then 2, animates from the tween's start.
		labelNextBattleCount.gameObject.SetActive(count>0?true:false);
		labelNextBattleCount.GetComponent<TweenScale>().ResetToBeginning();
		labelNextBattleCount.GetComponent<TweenScale>().PlayForward();
		labelNextBattleCount.text = count.ToString();
		
		
	}
	
	public void SetClearResultCollider(bool enable)
	{
		ColliderClearResult.SetActive(enable);
	}
	
	public void OnClickBattlePause()
	{
		// Multi-touch presses are ignored, so the dialog opens only from a single-finger tap.
		if(Input.touchCount > 1)
		{ return;	}
		
		EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(275),
		                               OnMessageBattlePause);
		
	}
	
	private void OnMessageBattlePause()
	{
		// This check runs before SetState below, so the notice depends on the state the battle had
		// when the callback ran.
		if(EodContinuousBattleManager.Get.currentState == EodContinuousBattleManager.eContinuousBattleState.BattleStart)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(276), null);
		}
		
		EodContinuousBattleManager.Get.SetState(EodContinuousBattleManager.eContinuousBattleState.BattlePause, null);
	}
	
}
