/*
 * Drives one tutorial character portrait from a dialogue unit: it places the main image on the
 * left or right, shows the face variant the unit asks for, and tweens every image between two
 * configured colors. SetEodUITutorialCharacter is the entry point; it resets the component, stores
 * the unit, then applies position, face and color in that order. SetBeforeCharacterColor runs the
 * same color tween from a passed-in type instead of the stored one. The dialogue manager uses it
 * to dim the portrait that is not speaking.
 */
using UnityEngine;


#region << PelveBex.EvilOfDarkness >>
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.GameDatascript;
#endregion

public sealed class EodUITutorialCharacter : MonoBehaviour 
{
	//public
	public GameObject m_mainCharacterImage;
	/// <summary>
	/// Face-variant objects. Only indexes 0 and 1 are used, so the array needs at least two
	/// entries. The color methods also need a TweenColor component on each of them.
	/// </summary>
	public GameObject[] m_characterImage;

	public TutorialDialogue.Unit m_tutorialDialogue;
	/// <summary>
	/// Taken from the unit's charImagePosition. Only eLeft and eRight move the image; any other
	/// value, including the eCenter set by Initialize, leaves the current transform as it is.
	/// </summary>
	public eCharacterPosType m_eCharacterPosType;
	public eColorProgressType m_eColorType;
	public Vector3 m_vecLeftPos;
	/// <summary>
	/// Local position used for the right-hand slot, paired with a 180 degree Y rotation.
	/// </summary>
	public Vector3 m_becRightPos;
	/// <summary>
	/// Two tween end colors. eBlack tweens index 0 to index 1; every other color type tweens index
	/// 1 back to index 0. At least two entries are required.
	/// </summary>
	public Color[] m_colorCharacterImage;
	
	void Awake()      
	{
	}

	void Start()
	{
		
	}

	void Update()
	{
		
	}
	
	//--------------------------------------------------------------------
	public void Initialize()
	{
		// Returns the component to a neutral state: no unit, centered, no color.
		// SetEodUITutorialCharacter calls this first, so a null unit leaves the portrait reset
		// without touching its transform, faces or colors.
		InitializeText();
		m_tutorialDialogue = null;

		m_eCharacterPosType = eCharacterPosType.eCenter;
		m_eColorType = eColorProgressType.eNone;
	}
	
	private void InitializeText()
	{
	}

	public void SetEodUITutorialCharacter(TutorialDialogue.Unit tutorialDialogue, eColorProgressType eColorType)
	{
		Initialize();

		m_tutorialDialogue = tutorialDialogue;
		// All three visual steps read m_tutorialDialogue, so they only run when a unit was given.
		if( m_tutorialDialogue != null )
		{
			// The table's integer position is cast straight to the enum. A value outside eLeft and
			// eRight skips the transform change.
			m_eCharacterPosType = (eCharacterPosType)tutorialDialogue.charImagePosition;
			m_eColorType = eColorType;

			// Position, then face, then color. SetFacialExpression must run after
			// m_tutorialDialogue is stored, because it dereferences the unit without a null check.
			SetCharacterImagePos();
			SetFacialExpression();
			SetCharacterColor(  );
		}
	}

	private void SetCharacterImagePos()
	{
		switch( m_eCharacterPosType )
		{
			case eCharacterPosType.eLeft:
			{
				m_mainCharacterImage.transform.localPosition = m_vecLeftPos;
				// A zero rotation keeps the art facing its authored direction on the left side.
				m_mainCharacterImage.transform.localRotation = Quaternion.Euler( 0f, 0f, 0f );
			}break;

			case eCharacterPosType.eRight:
			{
				m_mainCharacterImage.transform.localPosition = m_becRightPos;
				// A 180 degree turn about Y mirrors the image, so the right-hand speaker faces the
				// other way from the left-hand one.
				m_mainCharacterImage.transform.localRotation = Quaternion.Euler( 0f, 180f, 0f );
			}break;
		}
	}

	public void SetFacialExpression()
	{
		// Both variants are hidden first, so at most one is shown after the switch.
		NGUITools.SetActive( m_characterImage[0], false );
		NGUITools.SetActive( m_characterImage[1], false );

		// faceType 1 shows variant 0 and faceType 2 shows variant 1. A value of 0, or any value
		// outside 0 to 2, leaves both hidden.
		switch( m_tutorialDialogue.faceType )
		{
			case 0: break;
			case 1: NGUITools.SetActive( m_characterImage[0], true ); break;
			case 2: NGUITools.SetActive( m_characterImage[1], true ); break;
		}
	}
	
	public void SetBeforeCharacterColor( eColorProgressType eColorType )
	{
		// Same tween as SetCharacterColor, but the type comes from the argument and the stored
		// m_eColorType is not changed. For example, passing eBlack runs every image from color 0
		// to color 1 over 0.3 seconds.
		if( eColorType == eColorProgressType.eBlack )
		{
			m_mainCharacterImage.gameObject.GetComponent<TweenColor>().from = m_colorCharacterImage[0];
			m_mainCharacterImage.gameObject.GetComponent<TweenColor>().to = m_colorCharacterImage[1];
			m_mainCharacterImage.gameObject.GetComponent<TweenColor>().duration = 0.3f;	
			// PlayForward starts the tween and ResetToBeginning rewinds it, so the fade begins
			// from the from color even if this tween has already finished once.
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

	public void SetCharacterColor(  )
	{
		// Uses the color type stored by SetEodUITutorialCharacter. The dialogue manager always
		// passes eWhite there, so a newly shown speaker takes the else branch and fades from color
		// 1 to color 0.
		if( m_eColorType == eColorProgressType.eBlack )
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
	
	public void OnClose()
	{
		
	}

}
