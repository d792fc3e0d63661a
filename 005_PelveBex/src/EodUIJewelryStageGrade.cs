/*
 * Exposes a lock object, a level label and a grade number; its initialization and click handler
 * have empty bodies.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;

public sealed class EodUIJewelryStageGrade : MonoBehaviour {

	public GameObject m_SpriteLock;
	public UILabel m_Labellevel;
	public int m_StageGrade;
	void Awake()
	{
	}

	void Start () {
	
	}

	void Update () {
	}

	public void Initialize( ) {

		InitializeText();
	}
	
	void InitializeText() {
		
	}

	public void OnClickStage()	{
	}
}
