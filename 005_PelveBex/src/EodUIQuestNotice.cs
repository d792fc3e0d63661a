/*
 * Shows a quest notice: when made visible, it fills a title label from the quest manager's main
 * quest and a description label from its current quest unit, both through the current-language
 * text table. It then starts a coroutine that plays a sound, restarts the alpha tween, shows a
 * particle effect, waits, then plays the tween backwards and hides the particle. Only one such
 * coroutine runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIQuestNotice : EodUIBase
{
    public UILabel labelTitleName;
    public UILabel labelDescription;
    public TweenAlpha tweener;
    public ParticleSystem particle;
    public float waitingTime;
    public UIPlaySound playSound;

    /// <summary>
    /// Keeps the running fade coroutine so a repeat show can stop it first; otherwise an older
    /// timer would fade out the newer notice early.
    /// </summary>
    IEnumerator enumeratorFadeOut;

    QuestData.Unit QuestUnitData {
        get { return EodQuestManager.Get.QuestUnitData; }
    }

    QuestTitleInfo MainQuestData {
        get { return EodQuestManager.Get.MainQuestData; }
    }

    void Awake()
    {
    }

	void Start ()
    {
	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only true does anything here; a false value is ignored by this override.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        if (visible)
        {
            Initialize();
        }
    }

    void Initialize()
    {
        SetQuestTitleName();
        SetQuestDescription();

        if (enumeratorFadeOut != null)
        {
            StopCoroutine(enumeratorFadeOut);           
        }

        enumeratorFadeOut = FadeOut();
        StartCoroutine(enumeratorFadeOut);
    }

    IEnumerator FadeOut()
    {
        playSound.Play();
        tweener.ResetToBeginning();

        particle.gameObject.SetActive(true);
        // The wait spans the tween's own duration plus waitingTime, e.g. a 1.5 s tween and 2 s
        // wait give 3.5 s before the reverse.
        yield return new WaitForSeconds(waitingTime + tweener.duration);

        tweener.PlayReverse();
        particle.gameObject.SetActive(false);
    }

    void SetQuestTitleName()
    {
        // With no main quest set, the title keeps whatever text it had before.
        if (MainQuestData == null)
        {
            return;
        }

        labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(MainQuestData.textQuestTitleCode);
    }

    void SetQuestDescription()
    {
        if (EodQuestManager.Get.QuestUnitData == null)
        {
            return;
        }

        labelDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(QuestUnitData.textQuestDescCode);

        // Progress is appended only for quests needing two or more conditions; a count of 0 or 1
        // shows the bare description.
        if (EodQuestManager.Get.QuestUnitData.conditionCount < 2)
        {
            return;
        }

        // E.g. 3 of 5 conditions met appends "  (3/5)" to the description.
        string text = string.Format("  ({0}/{1})", EodQuestManager.Get.QuestConditionCount, EodQuestManager.Get.QuestUnitData.conditionCount);

        labelDescription.text = labelDescription.text + text;
    }
}
