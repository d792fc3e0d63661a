using UnityEngine;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;


public sealed class EodUILastMonster : EodUIBase {

	public UILabel monstergrade;
	public UILabel monstername;

	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Destroys the whole GameObject, not only this component.
	/// </summary>
	public void DestroyObject()
	{		
		Destroy(gameObject);
	}

	public void Initialize()
	{
	
	}


	/// <summary>
	/// Runs Initialize every time the screen is shown.
	/// </summary>
	public override void SetVisible(bool visible) {
		base.SetVisible(visible);
		if (visible) {
			Initialize();
		}
	}

}
