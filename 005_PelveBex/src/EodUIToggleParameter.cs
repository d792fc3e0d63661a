using UnityEngine;

/// <summary>
/// Used by EodUIToggle functions as an extension to be able to override values.
/// </summary>
public class EodUIToggleParameter : MonoBehaviour
{
	#region Field
	[HideInInspector]
	public UIToggle toggle;

	/// <summary>
	/// Index associated with this toggle, read by other code.
	/// </summary>
	public int index;
	#endregion

	#region UnityMethod
	/// <summary>
	/// Caches the UIToggle on the same object, so one must be attached.
	/// </summary>
	void Awake()
	{
		toggle = GetComponent<UIToggle>();
	}
	#endregion
}
