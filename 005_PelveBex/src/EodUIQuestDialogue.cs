/*
 * Plays the current quest step's dialogue one line at a time. The lines are looked up by the quest
 * unit's dialogue id and queued, and a coroutine shows each line's text and speaker portrait and
 * then waits. A tap while the typewriter is still running completes the text, and a tap after
 * OnFisishedWriterEffect has set its flag moves to the next line. Two flags shared between the
 * coroutine and the NGUI handlers carry that state. After the last line, the quest manager is told
 * the dialogue is complete and the window hides.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed partial class EodUIQuestDialogue :  MonoBehaviour
{
    // Fields
    public UILabel labelTitleName;

    public UILabel labelDialogue;

    public TypewriterEffect writerEffect;

    public List<EodUIQuestCharacter> questCharacters = new List<EodUIQuestCharacter>();

    /// <summary>
    /// Set by OnFisishedWriterEffect and cleared for each new line. It decides whether a tap
    /// advances the dialogue or finishes the typing.
    /// </summary>
    bool isFinishedWriterEffect = false;

    /// <summary>
    /// Set by a tap after the text has finished. The coroutine polls it once per frame.
    /// </summary>
    bool isMoveNextDialogue = false;

    // Methods
    private void Awake()
    {
	}
		
	private void Start()
	{ 
    }

    // Public Methods
    public void SetEodUIQuestDialogue()
    {
        var dialogueId = EodQuestManager.Get.QuestUnitData.questDialogueId;
        var dialogueUnits = EodGameDatascriptManager.Get.QuestDialogueTable.GetListData(dialogueId);
        // With no lines found, the window stays as it was and CompleteQuestDialogue is never
        // called.
        if (dialogueUnits == null)
            return;

        Queue<QuestDialogue.Unit> units = new Queue<QuestDialogue.Unit>();
        dialogueUnits.ForEach(target => { units.Enqueue(target); });
        // The object is activated first because Unity cannot start a coroutine on an inactive
        // object.
        this.gameObject.SetActive(true);
        StartCoroutine(StartDialogueEvent(units));
    }

    IEnumerator StartDialogueEvent(Queue<QuestDialogue.Unit> units)
    {
        while (units.Count > 0)
        {
            QuestDialogue.Unit unit = units.Dequeue();

            SetDialogueText(unit);
            SetDialogueCharacterImage(unit);

            // Both flags are reset for every line, so taps made during the previous line cannot
            // skip this one.
            isMoveNextDialogue = false;
            isFinishedWriterEffect = false;
            while (!isMoveNextDialogue)
            {
                yield return null;
            }
        }

        // Reached only after every queued line has been advanced past.
        EodQuestManager.Get.CompleteQuestDialogue();

        this.gameObject.SetActive(false);
    }
    
    // Private Methods
    // Shows the portrait of the speaking character (tutorialCharType indexes questCharacters) only.
    void SetDialogueCharacterImage(QuestDialogue.Unit unit)
    {
        for (int i = 0; i < questCharacters.Count; i++)
        {
            if (i == unit.tutorialCharType) questCharacters[i].SetEodUIQuestCharacter(unit);
            else questCharacters[i].gameObject.SetActive(false);
        }
    }

    void SetDialogueText(QuestDialogue.Unit unit)
    {
        this.labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(unit.charNameTextCode);
        var titleNameText = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(unit.charNameTextCode);
        // A speaker name that contains {0} gets the player character's name substituted.
        if (titleNameText.Contains("{0}"))
        {
            var mainCharInfo = EodDataManager.Get.GetCharacterInfo();
            this.labelTitleName.text = string.Format(titleNameText, mainCharInfo.Name);
        }

        var dialogueText = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(unit.questDialogueTextCode);
        if (dialogueText.Contains("{0}"))
        {
            var mainCharInfo = EodDataManager.Get.GetCharacterInfo();
            // In the dialogue body, the player's name is wrapped in NGUI colour and bold markup
            // before substitution.
            var coloredName = string.Format("[FFAE34FF][b]{0}[-][/b]", mainCharInfo.Name);

            this.labelDialogue.text = string.Format(dialogueText, coloredName);
        }
        else
        {
            this.labelDialogue.text = dialogueText;
        }

        // The typewriter restarts so the new text types out from the beginning.
        this.writerEffect.ResetToBeginning();
    }

    #region NGUI Event Handler
    public void OnFisishedWriterEffect()
    {
        isFinishedWriterEffect = true;
    }

    public void OnClickNextDialogue()
    {
        if (Input.touchCount > 1)
            return;

        // The first tap finishes the typing, and a later tap advances, so one tap never does both.
        if (isFinishedWriterEffect)
        {
            isMoveNextDialogue = true;
        }
        else
        {
            writerEffect.Finish();
        }
    }
    #endregion
}
