/*
 * Holds a list of Unity Renderer components, created empty with each instance so callers can add
 * to it at once.
 */
using UnityEngine;
public class CMaterials
{
	public System.Collections.Generic.List<Renderer>	renderers = new System.Collections.Generic.List<Renderer>();
}
