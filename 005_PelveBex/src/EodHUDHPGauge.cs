using UnityEngine;

/// <summary>
/// Pooled HP bar that follows one entity's LifeBarUIPosition; it goes back to the pool by itself
/// after duration seconds without a hit, or when the entity dies.
/// </summary>
public sealed class EodHUDHPGauge : MonoBehaviour
{
	public event System.Action OnReleased = null;

	public UISlider sliderHP;
	public UISprite spriteHP;
	public float duration = 3.0f;

	private Camera worldCamera, guiCamera;
	private Transform cachedTransform;
	private EodEntity target;
	private float elapsedTime;
	private bool finished = true;

	private Color cColor_Blue = new Color(0.0f, 0.5f, 1.0f);
	private Color cColor_Red = new Color(1.0f, 0.0f, 0.0f);

	void Awake()
	{
		cachedTransform = transform;
		worldCamera = EodCamera.Get.mainCamera;
		guiCamera = EodUIManager.Get.uiCamera;
	}

	public void ActivateGage(EodEntity t, EodEntity.eForce eTeam)
	{
		target = t;
		if (spriteHP != null)
		{
			spriteHP.color = eTeam == EodEntity.eForce.Blue ? cColor_Blue : cColor_Red;
		}
		ResetGage();
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Keeps the bar up for another duration and redraws the life ratio.
	/// </summary>
	public void Refresh()
	{
		elapsedTime = 0.0f;
		finished = false;
		UpdateGage();
	}

	public void ResetGage()
	{
		Refresh();
		UpdatePosition();
	}

	public void Release()
	{
		target = null;
		finished = true;

		if (OnReleased != null)
		{
			OnReleased();
		}

		EodHUDHPGaugeManager.Get.ReleaseHPGauge(this);
	}

	void LateUpdate()
	{
		if (finished == true)
		{
			return;
		}

		elapsedTime += Time.deltaTime;
		if (elapsedTime >= duration || target == null)
		{
			Release();
			return;
		}

		UpdateGage();
		UpdatePosition();
	}

	private void UpdateGage()
	{
		if (target == null || sliderHP == null)
		{
			return;
		}

		float lifeMax = target.GetCombateAblility().LifeMax;
		sliderHP.value = lifeMax > 0f ? Mathf.Clamp01(target.GetCombateAblility().Life / lifeMax) : 0f;
	}

	private void UpdatePosition()
	{
		if (target == null || target.CashedTr == null || worldCamera == null || guiCamera == null)
		{
			return;
		}

		Vector3 viewportPosition = worldCamera.WorldToViewportPoint(target.LifeBarUIPosition);
		Vector3 nguiWorldPosition = guiCamera.ViewportToWorldPoint(viewportPosition);
		nguiWorldPosition.z = 0.0f;
		cachedTransform.position = nguiWorldPosition;
	}
}
