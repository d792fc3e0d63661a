/*
 * Four quality levels, numbered from High at 0 to Fastest at 3.
 */
using UnityEngine;

namespace FxProNS
{
	public enum EffectsQuality
	{
		High = 0,
		Normal = 1,
		Fast = 2,
		Fastest = 3
	}


}
