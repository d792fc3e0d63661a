/*
 * Shows one speaker portrait for a dialogue line. SetEodUIQuestCharacter activates the object,
 * stores the unit, and then runs the steps that read it: placing and mirroring the main image left
 * or right, showing one of two expression images by faceType, and starting colour tweens on the
 * main and expression images. SetFacialExpression reads dialogueUnit, so it needs a unit stored
 * first.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIQuestCharacter : MonoBehaviour 
{
    // Fields
    public GameObject m_mainCharacterImage;

    /// <summary>
    /// index 0 - 첫번 째 표정
    /// index 1 - 두번 째 표정
    /// </summary>
    public GameObject[] m_characterImage;

    /// <summary>
    /// The line being shown. Facial expression and position are read from it.
    /// </summary>
    public QuestDialogue.Unit dialogueUnit;
	
	/// <summary>
	/// The local position used when the unit asks for the left side.
	/// </summary>
	public Vector3 m_vecLeftPos;

    /// <summary>
    /// The local position used when the unit asks for the right side. That side is also mirrored.
    /// </summary>
    public Vector3 m_becRightPos;

    /// <summary>
    /// Needs at least two entries, because the tweens read indices 0 and 1.
    /// </summary>
    public Color[] m_colorCharacterImage; 

    #region Methods
    private void Awake()
	{
    }
	
	private void Start()
	{
    }

    private void Update()
    {

    }

    // Public Methods
    public void SetEodUIQuestCharacter(QuestDialogue.Unit unit)
    {
        this.gameObject.SetActive(true);
        this.dialogueUnit = unit;
        // A null unit still activates the portrait but leaves its position, expression and colour
        // as they were.
        if (this.dialogueUnit != null)
        {
            SetCharacterImagePos();
            SetFacialExpression();
            SetCharacterColor();
        }
    }

    // Private Methods
    void SetCharacterImagePos()
    {
        // Position values other than left and right leave the transform unchanged.
        switch ((eCharacterPosType)(this.dialogueUnit.charImagePosition))
        {
            case eCharacterPosType.eLeft:
                {
                    this.m_mainCharacterImage.transform.localPosition = this.m_vecLeftPos;
                    this.m_mainCharacterImage.transform.localRotation = Quaternion.Euler(0,0,0);
                    break;
                }
            case eCharacterPosType.eRight:
                {
                    this.m_mainCharacterImage.transform.localPosition = this.m_becRightPos;
                    // A 180 degree turn about Y mirrors the portrait so it faces the other way.
                    this.m_mainCharacterImage.transform.localRotation = Quaternion.Euler(0, 180, 0);
                    break;
                }
        }
    }

    public void SetFacialExpression()
    {
        // Both expressions are hidden first so that at most one remains. faceType 0, or any value
        // other than 1 and 2, shows neither.
        NGUITools.SetActive(this.m_characterImage[0], false);
        NGUITools.SetActive(this.m_characterImage[1], false);

        switch (this.dialogueUnit.faceType)
        {
            case 0:
                break;
            case 1:
                NGUITools.SetActive(this.m_characterImage[0], true);
                break;
            case 2:
                NGUITools.SetActive(this.m_characterImage[1], true);
                break;
        }
    }

    public void SetCharacterColor()
    {
        var colorType = eColorProgressType.eWhite;

        if (colorType == eColorProgressType.eBlack)
        {
            this.m_mainCharacterImage.gameObject.GetComponent<TweenColor>().from = this.m_colorCharacterImage[0];
            this.m_mainCharacterImage.gameObject.GetComponent<TweenColor>().to = this.m_colorCharacterImage[1];
            this.m_mainCharacterImage.gameObject.GetComponent<TweenColor>().duration = 0.3f;
            this.m_mainCharacterImage.gameObject.GetComponent<TweenColor>().PlayForward();
            this.m_mainCharacterImage.gameObject.GetComponent<TweenColor>().ResetToBeginning();

            this.m_characterImage[0].gameObject.GetComponent<TweenColor>().from = this.m_colorCharacterImage[0];
            this.m_characterImage[0].gameObject.GetComponent<TweenColor>().to = this.m_colorCharacterImage[1];
            this.m_characterImage[0].gameObject.GetComponent<TweenColor>().duration = 0.3f;
            this.m_characterImage[0].gameObject.GetComponent<TweenColor>().PlayForward();
            this.m_characterImage[0].gameObject.GetComponent<TweenColor>().ResetToBeginning();

            this.m_characterImage[1].gameObject.GetComponent<TweenColor>().from = this.m_colorCharacterImage[0];
            this.m_characterImage[1].gameObject.GetComponent<TweenColor>().to = this.m_colorCharacterImage[1];
            this.m_characterImage[1].gameObject.GetComponent<TweenColor>().duration = 0.3f;
            this.m_characterImage[1].gameObject.GetComponent<TweenColor>().PlayForward();
            this.m_characterImage[1].gameObject.GetComponent<TweenColor>().ResetToBeginning();
        }
        else
        {
            // Each image's TweenColor is set to run from the second configured colour to the first
            // over 0.3 seconds. Each image needs a TweenColor component.
            this.m_mainCharacterImage.gameObject.GetComponent<TweenColor>().from = this.m_colorCharacterImage[1];
            this.m_mainCharacterImage.gameObject.GetComponent<TweenColor>().to = this.m_colorCharacterImage[0];
            this.m_mainCharacterImage.gameObject.GetComponent<TweenColor>().duration = 0.3f;
            this.m_mainCharacterImage.gameObject.GetComponent<TweenColor>().PlayForward();
            this.m_mainCharacterImage.gameObject.GetComponent<TweenColor>().ResetToBeginning();

            this.m_characterImage[0].gameObject.GetComponent<TweenColor>().from = this.m_colorCharacterImage[1];
            this.m_characterImage[0].gameObject.GetComponent<TweenColor>().to = this.m_colorCharacterImage[0];
            this.m_characterImage[0].gameObject.GetComponent<TweenColor>().duration = 0.3f;
            this.m_characterImage[0].gameObject.GetComponent<TweenColor>().PlayForward();
            this.m_characterImage[0].gameObject.GetComponent<TweenColor>().ResetToBeginning();

            this.m_characterImage[1].gameObject.GetComponent<TweenColor>().from = this.m_colorCharacterImage[1];
            this.m_characterImage[1].gameObject.GetComponent<TweenColor>().to = this.m_colorCharacterImage[0];
            this.m_characterImage[1].gameObject.GetComponent<TweenColor>().duration = 0.3f;
            this.m_characterImage[1].gameObject.GetComponent<TweenColor>().PlayForward();
            this.m_characterImage[1].gameObject.GetComponent<TweenColor>().ResetToBeginning();
        }

    }
    #endregion
}
