using UnityEngine;
using PelveBex.EvilOfDarkness.Data;

/// <summary>
/// Holds the socket option for one socket of one item. nothing is shown by the code here.
/// </summary>
public sealed class EodUIItemRuneStoneSocketSlot : MonoBehaviour
{
	// 룬스톤 소켓 슬롯 다시 특정 부위 아이템 정보로 되돌림

	public UISprite				m_SpritRuneStoneIcon;

	private ItemInfo			m_ItemInfo		= null;
	private OptionData			m_OptionData	= null;
	private int					m_SlotIndex;

	void Awake() {}
	
	// Use this for initialization
	void Start() {}
	
	// Update is called once per frame
	void Update() {}
	
	public void Initialize()
	{
		InitializeText();
	}
	
	private void InitializeText() {}

	/// <summary>
	/// 특정 아이템 부위 슬롯 기반으로 룬스톤 정보를 넣어줌...
	/// </summary>
	/// 
	/// <param name="nSlot"></param>
	/// <param name="pItemInfo"></param>
	public void SetRuneStoneSocketSlot( int nSlot, ItemInfo pItemInfo  )
	{
		Initialize();
		m_SlotIndex		= nSlot;
		m_ItemInfo		= pItemInfo;		// 특정 부위

		if( m_ItemInfo != null )
		{
			// A null item leaves the previous m_OptionData in place.
			m_OptionData	= m_ItemInfo.GetSocketOptionData( nSlot );
		}
		else
		{
		}
	}
}
