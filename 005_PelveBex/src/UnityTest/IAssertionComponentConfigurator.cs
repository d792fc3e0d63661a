// ReSharper disable InconsistentNaming
using UnityEngine;

namespace UnityTest
{
	/// <summary>
	/// Write-only settings for update-based and time-based checks, plus read access to the
	/// AssertionComponent.
	/// </summary>
	public interface IAssertionComponentConfigurator
	{
		int UpdateCheckStartOnFrame { set; }
		int UpdateCheckRepeatFrequency { set; }
		bool UpdateCheckRepeat { set; }
		float TimeCheckStartAfter { set; }
		float TimeCheckRepeatFrequency { set; }
		bool TimeCheckRepeat { set; }
		AssertionComponent Component { get; }
	}
}
