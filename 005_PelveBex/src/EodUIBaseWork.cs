/*
 * Plain closable window. Making it visible re-runs Initialize, and the close button hides it
 * unless more than one touch is active.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;

public sealed class EodUIBaseWork : EodUIBase
{
	private void Awake()
	{

	}

	private void Start()
	{
		
	}

	private void Update()
	{

	}

	public void Initialize()
    {
		InitializeText();

	}

    private void InitializeText()
    {

	}

	public override void SetVisible(bool visible)
    {
		base.SetVisible(visible);
		if( visible )
		{
			Initialize();
		}
	}

    public void OnClickClose() {

        // 리모콘 누를때 다른 버튼도 눌러짐으로
        // 터치가 2 이상이면 사용 안함
        if ( Input.touchCount > 1)
        {
            return;
        }

        SetVisible( false );
	}
}
