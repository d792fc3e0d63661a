/*
 * Loading screen with a progress bar and a version label.
 */
using UnityEngine;

public sealed class EodUIIntroLoading : EodUIBaseLoading
{
	public UISlider progressBar;
	public UILabel labelVersionText;

	private float currentValue;

	public override void SetProgress (float progress, bool checkAddDealay=false)
	{
		if( progressBar != null )
		{
			// Cached so that Start can apply a value set before it ran; without a bar the value is
			// ignored.
			currentValue = progress;
			progressBar.value = progress;
		}
	}

	void Start ()
	{
		if(progressBar != null)
		{
			progressBar.value = currentValue;
		}
		labelVersionText.text = string.Format("v{0}", PelveBex.EvilOfDarkness.Version.Text);
	}
}
