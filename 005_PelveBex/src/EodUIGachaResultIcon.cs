/*
 * Shows one gacha reward as an icon with its image, localized name, grade mark, amount and a
 * grade-colored particle. The popup creates it and calls SetEodUIGachaResultIcon once with the
 * item data. That call starts the entry animation coroutine, which holds the popup's IsAnimating
 * flag true until the intro clip is nearly done and then may auto-equip the item. When itemInfo is
 * null the icon keeps its prefab state and does not animate.
 */
using UnityEngine;
using System.Collections;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Define.Item;
using static PelveBex.EvilOfDarkness.TableEnum;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Client.Define;

public sealed class EodUIGachaResultIcon : MonoBehaviour
{
	public GameObject		itemGradeMark;
	public UITexture		textureItemIcon;
	public UITexture		textureItemIconServantBack;
	public UITexture		textureItemIconBack;
	public UILabel			labelItemName;
	public UILabel			labelItemGrade;
	public UILabel			labelItemAmount;

	public Animator 		animator;
	public ParticleSystem	particleGradeColor;
	
	/// <summary>
	/// Kept so the StartAnimation coroutine can use the item after the setup call has returned.
	/// </summary>
	private ItemInfo		itemInfo;
	
	/// <summary>
	/// Popup that owns this icon; its IsAnimating flag is switched on and off by StartAnimation.
	/// </summary>
	private EodUIGachaResultPopup parent;
	
	#region Initialize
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
	/// Both references are stored before the null check, so a null item still records the parent
	/// but starts no coroutine.
	/// </summary>
	public void SetEodUIGachaResultIcon(EodUIGachaResultPopup parent, ItemInfo itemInfo, int amount)
	{
		this.itemInfo = itemInfo;
		this.parent = parent;
		
		if( itemInfo != null )
		{
			// Started before the setters run; the coroutine sets IsAnimating on the popup at once
			// and does its waiting on later frames.
			StartCoroutine( StartAnimation () );

			SetItemImage();
			SetItemName();
			SetItemGrade();
			SetItemAmount(amount);			
			SetGradeParticle();
		}
	}
	#endregion
	
	#region Start Animation
	private IEnumerator StartAnimation ()
	{
		parent.IsAnimating = true;
		
		animator.SetTrigger("GoodShopGachaResult_Icon");
		
		// Waits on layer 0 until its current state reaches 90% of its normalized time, checking
		// once per frame.
		while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.9f){		
			yield return null;
		}
		
		parent.IsAnimating = false;
		
		animator.SetTrigger("GoodShopGachaResult_PingPong");
		

		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		// Auto-equip runs only when no tutorial is in progress, or when the tutorial's general
		// code is none.
		if( EodTutorialManager.Get.m_nowProgressTutorialData == null || GeneralTypeCode.IsNone(EodTutorialManager.Get.GetNowTutorialGeneralCode()) )
		{			
			characterInfo.CheckAutoEquipmentItem(itemInfo);
		}
	}
	#endregion
	
	#region SetData
	
	private void SetItemImage ()
	{
		EodUIBase.SetImage( (int)itemInfo.GeneralTypeCode, textureItemIcon, textureItemIconServantBack );
		
		string pImagePath = "Image/";
		// The background texture is loaded from "Image/" plus a slot background name chosen by the
		// item's grade.
		string iconName = BackgroundGradeName.GetInvenSlotBackgroundName( itemInfo.ItemData.grade );
		
		textureItemIconBack.mainTexture = EodUIBase.GetTexture( pImagePath + iconName );
	}
	
	private void SetItemName ()
	{		
		labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( itemInfo.ItemData.nameTextKey );
	}
	
	private void SetItemGrade ()
	{
		labelItemGrade.text = itemInfo.ItemData.itemGrade.ToString();

		itemGradeMark.SetActive( (int)itemInfo.ItemGrade > 0 );
		// The mark's final visibility depends only on the division: it is shown for Potion, Rune
		// and Soul items and hidden for all others.
		if (itemInfo.Division == eItemDivision.Potion || itemInfo.Division == eItemDivision.Rune || itemInfo.Division == eItemDivision.Soul) 
		{
			itemGradeMark.SetActive (true);
		} 
		else 
		{
			itemGradeMark.SetActive (false);	
		}
	}
	
	private void SetItemAmount (int amount)
	{
		// For example, an amount of 3 shows "X3"; an amount of 1, 0 or less leaves the label
		// empty.
		labelItemAmount.text 	= ( amount > 1 ) ? string.Format( "X{0}", amount ) : string.Empty ;
	}

	private void SetGradeParticle()
	{
		// Items whose grade is 0 or less keep the particle's prefab color.
		if( (int)itemInfo.ItemGrade <= 0 )
		{
			return;
		}
		
		// The color table is zero-based, so an item with Grade 3 takes the color at index 2.
		particleGradeColor.startColor = EodDataManager.Get.ItemGradeColor[(int)itemInfo.Grade - 1] ;

		if( itemInfo.ItemGrade == eGrade.N) 
		{
			particleGradeColor.startColor = Color.black;
		}
	}
	#endregion
	
}
