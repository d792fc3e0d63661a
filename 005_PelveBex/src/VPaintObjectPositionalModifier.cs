/*
 * Delegate that maps a color and a float distance to a Color.
 */
using UnityEngine;

public delegate Color VPaintObjectPositionalModifier(Color color, float distance);
