/*
 * Holds a rune stone option's name label, minimum-value label and equip type, with no behaviour.
 */
using UnityEngine;

public sealed class EodUIRuneStoneOptionSlot : MonoBehaviour
{
	public UILabel								m_LabelRuneStoneOptionName		= null;
	
	public UILabel								m_LabelRuneStoneOptionMinValue	= null;
	
	public eEquipType							m_eEquipType					= eEquipType.eNone;

	void Awake()
	{

	}

	void Start()
	{

	}

	void Update()
	{

	}
}
