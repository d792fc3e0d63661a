/*
 * Test outcome states stored as a byte, with Inconclusive first at zero.
 */
using UnityEngine;

namespace UnityTest
{
	public enum TestResultState : byte
	{
		Inconclusive,
		NotRunnable,
		Skipped,
		Ignored,
		Success,
		Failure,
		Error,
		Cancelled
	}
}
