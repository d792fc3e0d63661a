using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Valkyrie.VPaint
{
	public enum VPaintBlendMode
	{
		Opaque,
		Additive,
		Multiply,
		Overlay,
	}

	public enum VPaintActionType
	{
		HueShift,
		Saturation,
		Brightness,
		OpacityAdjustment,
		Contrast,
		TintColor,
	}
}
