/*
 * Abstract base for UI windows. It keeps a visible flag in step with the GameObject's active state
 * and fades the alpha of the child UIPanels in and out with coroutines. It also holds the window's
 * UI table row for its key and its dontDestroy flag. Static helpers load atlases, textures and
 * sprites from image or item codes. SetImage chooses between a texture and an atlas sprite and
 * sets a background by the item's equip type.
 */
using System;
using System.Collections;
using UnityEngine;

public abstract class EodUIBase : MonoBehaviour
{
    /// <summary>
    /// FadeIn checks this every frame and stops when SetVisible(false) has been called.
    /// </summary>
    protected bool visible;
    private PelveBex.EvilOfDarkness.GameDatascript.UI data = null;
    /// <summary>
    /// Collected once by FindPanels and never refreshed, so panels added later are not faded.
    /// </summary>
    private UIPanel[] panels = null;

    // ---------------------------------------------------------
    public virtual void SetVisible(bool visible)
    {
        this.visible = visible;

        // visible의 값에 따라 게임 오브젝트의 활성화 여부를 설정
        if (gameObject.activeSelf != visible)
            gameObject.SetActive(visible);
    }

    // ---------------------------------------------------------
    public void IgnoreFadeIn()
    {
        // Takes effect only if the panels were already collected; it does not search for them
        // itself.
        if (panels == null || panels.Length == 0)
            return;

        // 바로 보이게 
        SetAlpha(1);
    }

    public void SetActiveEneble()
    {
        SetVisible(true);
        enabled = true;
    }

    public IEnumerator FadeIn(float duration)
    {
        // A zero duration ends at once, without activating the window or changing alpha.
        if (duration == 0f)
            yield break;

        // 일단 활성화 한 다음
        SetActiveEneble();

        // 알파값 조정 시도
        FindPanels();

        if (!CanAdjustAlpha)
            yield break;

        float currentAlpha = 0;
        // For example, a duration of 0.5 gives a speed of 2 per second. At 60 frames per second
        // that adds about 0.033 per frame, so the fade takes about 30 frames.
        float alphaSpeed = 1f / duration;

        // 일단 알파값 0으로 세팅하고
        SetAlpha(0);
        yield return null;

        while (currentAlpha < 1)
        {
            // Hiding during the fade leaves the panels at a partial alpha.
            if (!visible)
                yield break;

            // deltaTime을 이용해서 알파값으로 fade in시킨다
            currentAlpha += Time.deltaTime * alphaSpeed;
            // Clamping keeps alpha from overshooting 1 on the last frame.
            if (currentAlpha >= 1)
                currentAlpha = 1;

            SetAlpha(currentAlpha);
            yield return null;
        }

        // fade가 다 끝나면 바로 enabled가 활성화 되도록 설정
        SetActiveEneble();
        yield return null;
    }

    public IEnumerator FadeOut(float duration)
    {
        if (duration == 0f)
            yield break;

        FindPanels();

        if (!CanAdjustAlpha)
            yield break;

        float currentAlpha = 1;
        float alphaSpeed = 1f / duration;

        // Starts from full alpha whatever the panels showed before.
        SetAlpha(1);
        yield return null;

        // The clamp below makes the loop end at exactly 0 rather than skipping past it.
        while (currentAlpha != 0)
        {
            currentAlpha -= (Time.deltaTime * alphaSpeed);
            if (currentAlpha < 0)
                currentAlpha = 0;

            SetAlpha(currentAlpha);
            yield return null;
        }

        // The window is deactivated only after alpha has reached 0.
        SetVisible(false);
    }

    // ---------------------------------------------------------
    public PelveBex.EvilOfDarkness.GameDatascript.UI Data
    {
        set { data = value; }
    }

    public string UIKey
    {
        get
        {
            if (data == null)
            {
                // Windows with no UI data assigned report an empty key.
                return string.Empty;
            }

            return data.name;
        }
    }

    public bool IsDontDestroy
    {
        get
        {
            // Reads the table row directly, so Data must have been set before this is read.
            return data.dontDestroy;
        }
    }

    public bool Visible
    {
        get
        {
            return visible;
        }
    }

    protected void SetAlpha(float alpha)
    {
        // 까먹고 Find 안한 경우도 처리
        if (panels == null)
        {
            // Lets SetAlpha work even when FindPanels has not yet been called.
            FindPanels();
        }

        // 모든 패널에 동일한 alpha 값을 적용
        Array.ForEach(panels, panel =>
        {
            panel.alpha = alpha;
        });
    }

    // ---------------------------------------------------------
    private void FindPanels()
    {
        // 이미 찾은 경우는 다시 찾지 않는다.
        if (panels == null)
        {
            // 자식까지 모두 UIPanel이 있는지 찾는다.
            // 활성화 되지 않았다면 찾지 못할 수 있다.
            panels = GetComponentsInChildren<UIPanel>();
        }
    }

    private bool CanAdjustAlpha
    {
        // True once FindPanels has fetched the array, even if the array is empty.
        get { return (panels != null) ? true : false; }
    }

    //------------------------------------------------
    public static UIAtlas GetAtlas(string strPath)
    {
        // Loads a prefab from Resources by path and returns its UIAtlas component, or null if the
        // prefab is missing.
        GameObject pM = Resources.Load(strPath) as GameObject;
		if (pM != null) {
			return pM.GetComponent<UIAtlas>();
		}

        return null;
    }

    public static Texture GetTexture(string path)
    {
        const string _ResourceFolder = "GameData/";
        // The path is taken relative to the GameData/ resource folder.
        Texture pTexture = EodResourceManager.Get.LoadTexture(_ResourceFolder + path);
        return pTexture;
    }

    public static Texture GetTexture(int imageCode)
    {
        var imageData = EodGameDatascriptManager.Get.ImageTable.GetData(imageCode);

        if (imageData == null)
            return null;
        const string _ResourceFolder = "GameData/";
        // The load path is "GameData/" followed by the image row's filePath and fileName. The
        // result is null when no image row exists.
        Texture pTexture = EodResourceManager.Get.LoadTexture(_ResourceFolder + imageData.filePath + imageData.fileName);
        return pTexture;
    }

    public static Texture GetTexture(PelveBex.EvilOfDarkness.GameDatascript.Item itemData)
    {
        if (itemData == null)
            return null;

        var imageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);

        if (imageData == null)
            return null;
        const string _ResourceFolder = "GameData/";
        Texture pTexture = EodResourceManager.Get.LoadTexture( _ResourceFolder + imageData.filePath + imageData.fileName);
        return pTexture;
    }

    public static UISprite GetSprite(int imageCode)
    {
        var imageData = EodGameDatascriptManager.Get.ImageTable.GetData(imageCode);
        if (imageData != null)
        {
            // The sprite gets the atlas from the prefab named by atlasName and the sprite name
            // from fileName. The result is null when the image row or the prefab is missing.
            UISprite sprite = new UISprite();
            GameObject pGameObject = Resources.Load(imageData.atlasName) as GameObject;
            if (pGameObject != null)
            {
                UIAtlas atlas = pGameObject.GetComponent<UIAtlas>();
                sprite.atlas = atlas;
                sprite.spriteName = imageData.fileName;
                return sprite;
            }
        }

        return null;
    }

    public static void SetImage(int itemGeneralCode, UITexture tex, UITexture texBackground = null, UISprite sprite = null)
    {
        // Nothing is done without a target texture. A missing item row or image row hides the
        // texture and, when given, the sprite.
        if (tex == null)
            return;

        const string _ResourceFolder = "GameData/";
        var itemData = EodGameDatascriptManager.Get.ItemTable.GetData(itemGeneralCode);

		if (itemData == null) {
			tex.gameObject.SetActive(false);
			if (sprite != null)
				sprite.gameObject.SetActive(false);
			return;
		}

        var imageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);
		if (imageData == null) {
			tex.gameObject.SetActive(false);
			if (sprite != null)
				sprite.gameObject.SetActive(false);
			return;
		}

        // The texture is tried first. If it is missing and a sprite was given, the texture is
        // hidden and the atlas sprite shown instead. With no sprite, the method returns and leaves
        // both the texture and the background untouched.
        Texture pTexture = EodResourceManager.Get.LoadTexture(_ResourceFolder + imageData.filePath + imageData.fileName);

        if (pTexture == null)
        {
			if (sprite == null)
                return;

            tex.gameObject.SetActive(false);

            GameObject pNewPrefab = Resources.Load(imageData.atlasName) as GameObject;
            if (pNewPrefab != null)
            {
                UIAtlas newAtlas = pNewPrefab.GetComponent<UIAtlas>();
                sprite.atlas = newAtlas;
                sprite.spriteName = imageData.fileName;
            }
            else
            {
                sprite.gameObject.SetActive(false);
            }
        }
        else
        {
            if (sprite != null)
            {
                sprite.gameObject.SetActive(false);
            }

            tex.gameObject.SetActive(true);
            tex.mainTexture = pTexture;

            // SupporterPiece icons use the clipping mask material; every other type clears the
            // material.
            if (itemData.equipType == eEquipType.SupporterPiece)
            {
                Material Mat = EodResourceManager.Get.LoadLocalResData("GameData/Icon/Servant/ClippingMask", eResFileType.Prefab
                , false, false) as Material;
                if (Mat != null)
                {
                    tex.material = Mat;
                }                
            }
            else
            {
                tex.material = null;
            }
        }
        
	    // The background is handled only when a background texture was supplied.
	    if (texBackground == null)
            return;

        // A Lotto item gets a background chosen by its grade, with no special material.
        if (itemData.equipType == eEquipType.Lotto)        // 로또키
        {
            // 배경 재설정
            texBackground.gameObject.SetActive(true);
            texBackground.material = null;

            const string _BackResourceFolder = "GameData/Image/";
            string bgName = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetLottoBackgroundName(itemData.grade);

            texBackground.mainTexture = EodResourceManager.Get.LoadTexture(_BackResourceFolder + bgName);
        }
        else if (itemData.equipType == eEquipType.SupporterPiece)    // 서번트 조각상자
        {
            // A SupporterPiece item gets a background chosen by the summon grade of the servant
            // whose piece code matches. If no such servant exists, the background is left as it
            // was.
            var servantData = EodGameDatascriptManager.Get.ServantTable.GetDataByServantPieceCode( itemData.generalTypeCode );
            if (servantData != null)
            {
                Material Mat = EodResourceManager.Get.LoadLocalResData("GameData/Icon/Servant/ClippingMask", eResFileType.Prefab
				, false, false) as Material;
                if (Mat != null)
                {
                    texBackground.material = Mat;
                }

                // 배경 재설정
                texBackground.gameObject.SetActive(true);
                const string _BackResourceFolder = "GameData/Image/";
                string bgName = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetServantPieceBackgroundGradeName( servantData.summonGrade );
                texBackground.mainTexture = EodResourceManager.Get.LoadTexture(_BackResourceFolder + bgName);
            }
            
        }
        else
        {
            // 배경 비우기
            texBackground.gameObject.SetActive(false);
        }
    }
};
