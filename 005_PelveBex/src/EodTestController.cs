/*
 * Resets the assigned EodTestBase unit; it does nothing when none is assigned.
 */
using UnityEngine;

public class EodTestController : MonoBehaviour 
{
	public EodTestBase target;

	public void Reset()
	{
		if ( target != null )
		{
			target.Reset();
		}
	}
}
