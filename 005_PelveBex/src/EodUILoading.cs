/*
 * Loading screen that shows a random tip line and a random picture, swaps the picture every 10
 * seconds while loading, and hides itself once progress reaches 1. Guild and world boss dungeon
 * modes show a separate guild loading screen instead.
 */
using UnityEngine;
using System;


public sealed class EodUILoading : EodUIBaseLoading {
	public UISprite baseTexture;
	public UITexture textureLoading;
	public UISlider m_LoadingBar;
	public UILabel labelDescription;
	public UILabel downloadDescriptionLabel;
	public EodUIGuildLoading m_GuildLoadingScreen;
	
	public bool m_checkloadingStart;
	public float m_nowRandomTextureChangeTime;
	public float m_addLoadingDelayTime = 1.0f; //--> 로딩 창이 떠있는 전반적인 시간이 조금 짦아서 딜레이를 넣어놓음

	// Use this for initialization
	void Awake () {
		// Shifting the tick count left and then right by 32 keeps its low 32 bits, sign-extended,
		// so the cast to int cannot overflow.
		UnityEngine.Random.seed = (int)(System.DateTime.Now.Ticks << 32 >> 32);
	}
	
	void Update()
	{
		if(m_checkloadingStart)
		{
			m_nowRandomTextureChangeTime += Time.deltaTime;
			if(m_nowRandomTextureChangeTime >= 10)
			{
				m_nowRandomTextureChangeTime = 0;
				SetImage();
			}
		}
	}


	/// <summary>
	/// Each time the object is enabled, the background is restored and a new tip and picture are
	/// picked.
	/// </summary>
	void OnEnable()
	{
		SetBackground(true);
		InitializeText();
		SetImage();
	}

	public override void SetVisible(bool Visible)
	{
		base.SetVisible(Visible);

		if (Visible)
		{
			Initialize();
			m_checkloadingStart = true;
			m_nowRandomTextureChangeTime = 0;
			
			m_LoadingBar.value = 0;

			switch(EodSceneManager.Get.m_eInGameMode)
			{
			// These two modes turn off the picture and its timer and show the guild screen in its
			// place.
			case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GuildDungeon:
			case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.WorldBossDungeon:
				textureLoading.gameObject.SetActive(false);
				m_checkloadingStart = false;
				m_GuildLoadingScreen.SetVisible(true);
				return;
			}
		}
		else
		{
			m_checkloadingStart = false;
			m_nowRandomTextureChangeTime = 0;
			m_GuildLoadingScreen.SetVisible(false);

			// Cancels a pending SetVisibleAddDelay, so a delayed hide scheduled earlier does not
			// fire after the screen is already hidden.
			CancelInvoke();
		}
	}
	
	public void Initialize() {
		SetAlpha( 1f );
	}
	
	// 로딩 문구
	public void InitializeText() {
		int loadingDesStart = 1901; //--> 이게 ... 실제적으로 보인다. 
		int loadingDesEnd = 1921;

		// Random.Range with int arguments excludes the upper bound, so the ID is one of 1901 to
		// 1920.
		int nextIndex = UnityEngine.Random.Range(loadingDesStart, loadingDesEnd);

		labelDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(nextIndex);
		downloadDescriptionLabel.text = null;
	}

	public override void SetProgress(float progress, bool checkAddDelay = false)
	{
		m_LoadingBar.value = progress;
		// With checkAddDelay set, the hide waits m_addLoadingDelayTime seconds (1 by default)
		// through Invoke, and the bar shows the full value in the meantime.
		if(progress >= 1)
		{
			if(checkAddDelay)
				Invoke("SetVisibleAddDelay",m_addLoadingDelayTime);
			else
				SetVisible(false);
		}
	}

	public void SetVisibleAddDelay()
	{
		SetVisible(false);
	}

	private void SetImage()
	{
		int loadingrandomStart = 1;
		int loadingrandomEnd = 8; //--> 실제적으로 보인다. 
		// The upper bound is exclusive, so nextIndex is 1 to 7, which gives texture IDs 552001001
		// to 552001007.
		int nextIndex = UnityEngine.Random.Range(loadingrandomStart, loadingrandomEnd);
		int textureStartID = 552001000;
		textureLoading.mainTexture = EodUIBase.GetTexture(textureStartID + nextIndex);
	}

	public void SetBackground(bool bUse)
	{
		if(bUse)
		{
			labelDescription.gameObject.SetActive(true);
			baseTexture.gameObject.SetActive(true);
			textureLoading.gameObject.SetActive(true);
		}
		else
		{
			labelDescription.gameObject.SetActive(false);
			baseTexture.gameObject.SetActive(false);
			textureLoading.gameObject.SetActive(false);
		}
	}

	public void SetDownloadProgress(float fProgress)
	{
		// Progress is a fraction: 0.4567 becomes 45.7 after scaling by 100 and rounding to one
		// decimal, and is then placed into the format text with ID 303.
		downloadDescriptionLabel.text = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(303), Math.Round(fProgress * 100, 1));
	}

	public void SetMasterDataloadProgress(float fProgress)
	{
		downloadDescriptionLabel.text = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(404), Math.Round(fProgress * 100, 1));
	}
}
