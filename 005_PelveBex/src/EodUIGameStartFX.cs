/*
 * Sets the stage number and title label texts. The DoPlayFX coroutine waits duration seconds
 * (2.867 by default) and then hides the component through SetVisible(false).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class EodUIGameStartFX : EodUIBase
{
    #region UI Widget To Edit
    public UILabel stageNumberLabel;
    public UILabel stageTitleLabel;
    public float duration = 2.867f;
    #endregion

    #region [EodUIGameStartFX UI Widget Control Method]

    // 스테이지 한글 진행상황 텍스트
    public void SetTile(string title)
    {
        stageTitleLabel.text = title;
    }

    // 스테이지 숫자 진행상황 텍스트
    public void SetNumber(string stageNumber)
    { 
        stageNumberLabel.text = stageNumber;
    }
    #endregion

    #region [EodUIGameStartFX Initialize Method]

    // Use this for initialization
    void Start()
    {
    }
    #endregion

    #region [EodUIGameStartFX Ienumerator Method]

    IEnumerator DoPlayFX()
    {
        // WaitForSeconds uses scaled time, so while Time.timeScale is 0 this wait does not end.
        yield return new WaitForSeconds(duration);
        SetVisible(false);
    }
    #endregion
}
