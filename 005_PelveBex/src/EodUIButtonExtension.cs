/*
 * Wraps an NGUI button so it can be switched between enabled and disabled looks and run a list of
 * click delegates. Awake captures the sprite's and label's starting colours. The enabled state
 * later restores these colours and the disabled state swaps in disabledColor. When a separate
 * disable sprite is assigned, the two sprites are shown or hidden instead of being tinted.
 */
using System.Collections.Generic;
using UnityEngine;

public class EodUIButtonExtension : MonoBehaviour
{
	public UISprite buttonImage; 
	public UILabel buttonLabel;
	public UISprite disableSprite;

	BoxCollider boxCollider;

	Color defaultSpriteColor;
	Color defaultLabelColor;
	public Color disabledColor = Color.gray;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	public EodUIButtonExtension()
	{
	}

	/// <summary>
	/// Fetches the BoxCollider on first use if Awake has not cached it yet.
	/// </summary>
	public BoxCollider BoxCollider
	{
		get
		{
			if (boxCollider == null)
			{
				boxCollider = GetComponent<BoxCollider>();
			}
			return boxCollider;
		}
	}

	/// <summary>
	/// With no label assigned, reading gives an empty string and writing does nothing.
	/// </summary>
	public string Text
	{
		get
		{
			return buttonLabel == null ? string.Empty : buttonLabel.text;
		}

		set
		{
			if (buttonLabel != null)
			{
				buttonLabel.text = value;
			}
		}
	}

	void Awake()
	{
		boxCollider = GetComponent<BoxCollider>();

		if (buttonImage != null)
		{
			defaultSpriteColor = buttonImage.color;
		}

		if (buttonLabel != null)
		{
			defaultLabelColor = buttonLabel.color;
		}
	}

	/// <summary>
	/// Turns the collider off as well, so a disabled button also stops receiving clicks.
	/// </summary>
	public void Active(bool value)
	{
		if (boxCollider != null)
		{
			boxCollider.enabled = value;
		}

		if (disableSprite != null)
		{
			disableSprite.gameObject.SetActive(!value);
			buttonImage.gameObject.SetActive(value);
		}
		else
		{
			if (buttonImage != null)
			{
				buttonImage.color = (value == true) ? defaultSpriteColor : disabledColor;
			}

			if (buttonLabel != null)
			{
				buttonLabel.color = (value == true) ? defaultLabelColor : disabledColor;
			}
		}
	}

	/// <summary>
	/// Changes only the look and leaves the collider as it is, so the button stays clickable.
	/// </summary>
	public void ActiveOnlyColor(bool value)
	{
		if (disableSprite != null)
		{
			disableSprite.gameObject.SetActive(!value);
			buttonImage.gameObject.SetActive(value);
		}
		else
		{
			if (buttonImage != null)
			{
				buttonImage.color = (value == true) ? defaultSpriteColor : disabledColor;
			}
			if (buttonLabel != null)
			{
				buttonLabel.color = (value == true) ? defaultLabelColor : disabledColor;
			}
		}
	}

	/// <summary>
	/// Runs every delegate in onClick in list order.
	/// </summary>
	void OnClick()
	{
		if (onClick != null)
		{
			EventDelegate.Execute(onClick);
		}
	}
}
