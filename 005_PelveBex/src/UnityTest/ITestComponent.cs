/*
 * Contract for a test item that can be ordered against others through IComparable and queried for
 * how it should run and be judged.
 */
using System;
using UnityEngine;

namespace UnityTest
{
	public interface ITestComponent : IComparable<ITestComponent>
	{
		void EnableTest(bool enable);
		bool IsTestGroup();
		GameObject gameObject { get; }
		string Name { get; }
		ITestComponent GetTestGroup();
		bool IsExceptionExpected(string exceptionType);
		bool ShouldSucceedOnException();
		double GetTimeout();
		bool IsIgnored();
		bool ShouldSucceedOnAssertions();
		bool IsExludedOnThisPlatform();
	}
}
