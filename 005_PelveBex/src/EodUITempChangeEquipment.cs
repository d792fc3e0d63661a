/*
 * Cycles the selected character's equipment through serialized preset sets, with one array per
 * class. Each call to OnChangeMyEquipmentSet applies the next set of the character's class to the
 * current scene.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Define;

public sealed class EodUITempChangeEquipment : EodUIBase
{
	[SerializeField]
	public EquipmentSetInfo[] equipmentSetBerserker;
	public EquipmentSetInfo[] equipmentSetDemonHunter;
	public EquipmentSetInfo[] equipmentSetArchon;
	public EquipmentSetInfo[] equipmentSetKnight;

	public bool equipmentSetFold = false;

	/// <summary>
	/// Index of the set last applied. It starts at -1 so the first call applies index 0, and one
	/// index is shared by all four class arrays.
	/// </summary>
	private int currentEquipmentSetIndex = -1;

	public override void SetVisible(bool visible)
	{
		// Base SetVisible is not called here. The flag is stored, and the game object is toggled
		// only when its active state differs.
		this.visible = visible;

		if (gameObject.activeSelf != visible)
			gameObject.SetActive(visible);
	}

	public void OnChangeMyEquipmentSet()
	{
		ChangeEquipmentSet();
	}

	void ChangeEquipmentSet()
	{
		int characterGeneralCode = EodDataManager.Get.SelectedCharacter.GeneralTypeCode;
		PelveBex.EvilOfDarkness.GameDatascript.Character characterData = EodGameDatascriptManager.Get.CharacterTable.GetData(characterGeneralCode);
		EquipmentSetInfo[] selectedEquipmentSet = null;

		switch (characterData.classType)
		{
			case PelveBex.EvilOfDarkness.Define.Character.eClass.Berserker:
				selectedEquipmentSet = equipmentSetBerserker;
				break;
			case PelveBex.EvilOfDarkness.Define.Character.eClass.DemonHunter:
				selectedEquipmentSet = equipmentSetDemonHunter;
				break;
			case PelveBex.EvilOfDarkness.Define.Character.eClass.Archon:
				selectedEquipmentSet = equipmentSetArchon;
				break;
			case PelveBex.EvilOfDarkness.Define.Character.eClass.Knight:
				selectedEquipmentSet = equipmentSetKnight;
				break;
		}

		// A class outside the four cases leaves the set null, and nothing changes.
		if (selectedEquipmentSet == null)
			return;

		currentEquipmentSetIndex++;

		// Wraps back to the start: with three sets, successive calls apply 0, 1, 2, 0 and so on.
		if (currentEquipmentSetIndex < 0 || currentEquipmentSetIndex >= selectedEquipmentSet.Length)
			currentEquipmentSetIndex = 0;

		EodSceneBase currentScene = EodSceneManager.Get.CurrentScene;
		currentScene.SetMyEquipments(selectedEquipmentSet[currentEquipmentSetIndex]);
	}
}
