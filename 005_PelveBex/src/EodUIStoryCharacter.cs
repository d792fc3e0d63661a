/*
 * Drives one character portrait in a story dialogue. SetEodUIStoryCharacter resets the state,
 * reads the dialogue unit's image position and face type, and applies the given color mode. That
 * places and mirrors the main image, shows at most one of two expression images, and starts color
 * tweens on the main image and both expression images. SetBeforeCharacterColor runs the same
 * tweens for a mode passed in without storing it. Each of the three images needs a TweenColor
 * component, m_characterImage needs at least two entries, and m_colorCharacterImage needs at least
 * two colors.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIStoryCharacter : MonoBehaviour
{
    public GameObject m_mainCharacterImage = null;
    /// <summary>
    /// Expression overlays: index 0 is shown for face type 1 and index 1 for face type 2.
    /// </summary>
    public GameObject[] m_characterImage = null;

    public StoryDialogue.Unit m_storyDialogue = null;

    /// <summary>
    /// Set from the dialogue unit's charImagePosition and read by SetCharacterImagePos.
    /// </summary>
    public eCharacterPosType m_eCharacterPosType = eCharacterPosType.eCenter;
    public eColorProgressType m_eColorType = eColorProgressType.eNone;

    /// <summary>
    /// Local positions that the main image is moved to for the left and right slots.
    /// </summary>
    public Vector3 m_vecLeftPos;
    public Vector3 m_becRightPos;

    /// <summary>
    /// Index 0 and index 1 are the two ends of every color tween; which one is the start depends on
    /// the color mode.
    /// </summary>
    public Color[] m_colorCharacterImage = null;

    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Resets fields only. It does not move the image, stop tweens or hide expressions, so those
    /// keep their last state until a non-null dialogue is applied.
    /// </summary>
    public void Initialize()
    {
        InitializeText();

        m_storyDialogue = null;
        m_eCharacterPosType = eCharacterPosType.eCenter;

        m_eColorType = eColorProgressType.eNone;
    }

    private void InitializeText()
    {
    }

    public void SetEodUIStoryCharacter(StoryDialogue.Unit storyDialogue, eColorProgressType eColorType)
    {
        // With null data the fields stay reset and the portrait keeps its previous look.
        Initialize();
        m_storyDialogue = storyDialogue;

        if (m_storyDialogue != null)
        {
            // charImagePosition is cast straight to the enum, so its numbers must match the enum's
            // values.
            m_eCharacterPosType = (eCharacterPosType)storyDialogue.charImagePosition;
            m_eColorType = eColorType;

            SetCharacterImagePos();
            SetFacialExpression();
            SetCharacterColor();
        }
    }

    /// <summary>
    /// eLeft uses m_vecLeftPos with no rotation, and eRight uses m_becRightPos with a 180-degree
    /// turn about Y, which mirrors the image. eCenter and any other value leave the transform where
    /// it was.
    /// </summary>
    private void SetCharacterImagePos()
    {
        switch (m_eCharacterPosType)
        {
            case eCharacterPosType.eLeft:
                m_mainCharacterImage.transform.localPosition = m_vecLeftPos;
                m_mainCharacterImage.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
                break;
            case eCharacterPosType.eRight:
                m_mainCharacterImage.transform.localPosition = m_becRightPos;
                m_mainCharacterImage.transform.localRotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
                break;
        }
    }

    /// <summary>
    /// Both overlays are hidden first, so face type 0, or any value other than 1 or 2, shows only
    /// the main image.
    /// </summary>
    public void SetFacialExpression()
    {
        NGUITools.SetActive(m_characterImage[0], false);
        NGUITools.SetActive(m_characterImage[1], false);

        switch (m_storyDialogue.faceType)
        {
            case 0:
                break;
            case 1:
                NGUITools.SetActive(m_characterImage[0], true);
                break;
            case 2:
                NGUITools.SetActive(m_characterImage[1], true);
                break;
        }
    }

    /// <summary>
    /// Runs the same tweens as SetCharacterColor, but driven by the argument, and leaves
    /// m_eColorType untouched.
    /// </summary>
    public void SetBeforeCharacterColor(eColorProgressType eColorType)
    {
        if (eColorType == eColorProgressType.eBlack)
        {
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().from = m_colorCharacterImage[0];
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().to = m_colorCharacterImage[1];
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().duration = 0.3f;
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().PlayForward();
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().ResetToBeginning();

            m_characterImage[0].gameObject.GetComponent<TweenColor>().from = m_colorCharacterImage[0];
            m_characterImage[0].gameObject.GetComponent<TweenColor>().to = m_colorCharacterImage[1];
            m_characterImage[0].gameObject.GetComponent<TweenColor>().duration = 0.3f;
            m_characterImage[0].gameObject.GetComponent<TweenColor>().PlayForward();
            m_characterImage[0].gameObject.GetComponent<TweenColor>().ResetToBeginning();

            m_characterImage[1].gameObject.GetComponent<TweenColor>().from = m_colorCharacterImage[0];
            m_characterImage[1].gameObject.GetComponent<TweenColor>().to = m_colorCharacterImage[1];
            m_characterImage[1].gameObject.GetComponent<TweenColor>().duration = 0.3f;
            m_characterImage[1].gameObject.GetComponent<TweenColor>().PlayForward();
            m_characterImage[1].gameObject.GetComponent<TweenColor>().ResetToBeginning();
        }
        else
        {
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().from = m_colorCharacterImage[1];
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().to = m_colorCharacterImage[0];
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().duration = 0.3f;
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().PlayForward();
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().ResetToBeginning();

            m_characterImage[0].gameObject.GetComponent<TweenColor>().from = m_colorCharacterImage[1];
            m_characterImage[0].gameObject.GetComponent<TweenColor>().to = m_colorCharacterImage[0];
            m_characterImage[0].gameObject.GetComponent<TweenColor>().duration = 0.3f;
            m_characterImage[0].gameObject.GetComponent<TweenColor>().PlayForward();
            m_characterImage[0].gameObject.GetComponent<TweenColor>().ResetToBeginning();

            m_characterImage[1].gameObject.GetComponent<TweenColor>().from = m_colorCharacterImage[1];
            m_characterImage[1].gameObject.GetComponent<TweenColor>().to = m_colorCharacterImage[0];
            m_characterImage[1].gameObject.GetComponent<TweenColor>().duration = 0.3f;
            m_characterImage[1].gameObject.GetComponent<TweenColor>().PlayForward();
            m_characterImage[1].gameObject.GetComponent<TweenColor>().ResetToBeginning();
        }
    }

    /// <summary>
    /// eBlack tweens each image from color 0 to color 1 over 0.3 seconds; any other mode, including
    /// eNone, runs the reverse, from color 1 to color 0. On each image the tween is given its
    /// endpoints and duration, PlayForward is called, then ResetToBeginning.
    /// </summary>
    public void SetCharacterColor()
    {
        if (m_eColorType == eColorProgressType.eBlack)
        {
            // The same five steps repeat for the main image and both expression images, so all
            // three tween together even when an expression image is hidden.
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().from = m_colorCharacterImage[0];
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().to = m_colorCharacterImage[1];
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().duration = 0.3f;
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().PlayForward();
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().ResetToBeginning();

            m_characterImage[0].gameObject.GetComponent<TweenColor>().from = m_colorCharacterImage[0];
            m_characterImage[0].gameObject.GetComponent<TweenColor>().to = m_colorCharacterImage[1];
            m_characterImage[0].gameObject.GetComponent<TweenColor>().duration = 0.3f;
            m_characterImage[0].gameObject.GetComponent<TweenColor>().PlayForward();
            m_characterImage[0].gameObject.GetComponent<TweenColor>().ResetToBeginning();

            m_characterImage[1].gameObject.GetComponent<TweenColor>().from = m_colorCharacterImage[0];
            m_characterImage[1].gameObject.GetComponent<TweenColor>().to = m_colorCharacterImage[1];
            m_characterImage[1].gameObject.GetComponent<TweenColor>().duration = 0.3f;
            m_characterImage[1].gameObject.GetComponent<TweenColor>().PlayForward();
            m_characterImage[1].gameObject.GetComponent<TweenColor>().ResetToBeginning();
        }
        else
        {
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().from = m_colorCharacterImage[1];
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().to = m_colorCharacterImage[0];
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().duration = 0.3f;
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().PlayForward();
            m_mainCharacterImage.gameObject.GetComponent<TweenColor>().ResetToBeginning();

            m_characterImage[0].gameObject.GetComponent<TweenColor>().from = m_colorCharacterImage[1];
            m_characterImage[0].gameObject.GetComponent<TweenColor>().to = m_colorCharacterImage[0];
            m_characterImage[0].gameObject.GetComponent<TweenColor>().duration = 0.3f;
            m_characterImage[0].gameObject.GetComponent<TweenColor>().PlayForward();
            m_characterImage[0].gameObject.GetComponent<TweenColor>().ResetToBeginning();

            m_characterImage[1].gameObject.GetComponent<TweenColor>().from = m_colorCharacterImage[1];
            m_characterImage[1].gameObject.GetComponent<TweenColor>().to = m_colorCharacterImage[0];
            m_characterImage[1].gameObject.GetComponent<TweenColor>().duration = 0.3f;
            m_characterImage[1].gameObject.GetComponent<TweenColor>().PlayForward();
            m_characterImage[1].gameObject.GetComponent<TweenColor>().ResetToBeginning();
        }
    }

    public void OnClose()
    {

    }
}
