/*
 * Drives EodTestBase units one at a time. Start gives each unit a back-reference, builds
 * runningTests with dense TestIndex values and picks the start index. Each Update activates the
 * current unit until it completes, then deactivates it and moves to the next. Reset resets every
 * unit and rebuilds the list.
 */
using UnityEngine;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness.Protocol.Common;

public class EodTestManager : MonoBehaviour
{
	public EodTestBase[] testUnits;
	public EodTestBase startTestUnit;
	/// <summary>
	/// The index that Reset returns the cursor to.
	/// </summary>
	private int startTestUnitIndex = 0;

	/// <summary>
	/// When set and a start unit exists, only that unit runs, renumbered to index 0.
	/// </summary>
	public bool onlyTestStartTestUnit;
	
	EodTestBase currentTestUnit;
	int currentTestUnitIndex = 0;
	List<EodTestBase> runningTests;

	/// <summary>
	/// Called from EodTestBase.Reset so that Update drives that unit again.
	/// </summary>
	public void ResetParticularTest( IEodTestBase targetTest )
	{
		currentTestUnitIndex = targetTest.TestIndex;
	}
	
	void Awake()
	{
		// A null or empty array gives capacity 0.
		int runningTestSize = testUnits != null && testUnits.Length > 0 ? testUnits.Length : 0;
		runningTests = new List<EodTestBase>( runningTestSize );
	}

	void Start()
	{
		SetupManager();
		SetupRunningTests();
		
		// RegisterRunningTests may have filled startTestUnit with the first running unit, so this
		// reads the TestIndex just assigned.
		if ( startTestUnit != null )
		{
			startTestUnitIndex = startTestUnit.TestIndex;
			currentTestUnitIndex = startTestUnit.TestIndex;
		}
	}

	/// <summary>
	/// With 3 running units, when unit 1 completes, UpdateCheckDeactivate returns true and the
	/// cursor moves to 2; past 2, Update does nothing. A stopped unit holds the cursor where it is.
	/// </summary>
	void Update()
	{
		if ( currentTestUnitIndex >= runningTests.Count )
		{
			return;
		}
		currentTestUnit = runningTests[ currentTestUnitIndex ];
		if ( currentTestUnit == null )
			return;
		if ( currentTestUnit.Stopped )
			return;
		currentTestUnit.UpdateCheckActivate();

		if ( currentTestUnit.UpdateCheckDeactivate() )
		{
			currentTestUnitIndex++;
		}
	}

	public void Reset()
	{
		runningTests.Clear();
		foreach ( var test in testUnits )
		{
			if ( test == null )
				continue;
			test.Reset();
		}
		currentTestUnit = startTestUnit;
		// Each test.Reset above moved the cursor through ResetParticularTest, so this assignment
		// overrides those moves.
		currentTestUnitIndex = startTestUnitIndex;
		SetupRunningTests();
	}

	void SetupManager()
	{
		foreach ( var test in testUnits )
		{
			if ( test == null )
				continue;
			test.Manager = this;
		}
	}

	void SetupRunningTests()
	{
		if ( onlyTestStartTestUnit && startTestUnit != null )
		{
			runningTests.Add( startTestUnit );
			startTestUnit.TestIndex = 0;
		}
		else
		{
			RegisterRunningTests();
		}
	}

	/// <summary>
	/// Units [A, null, B(WillBeTest false), C] give A index 0 and C index 1.
	/// </summary>
	void RegisterRunningTests()
	{
		runningTests.Clear();
		var currentTestIndex = 0;
		foreach ( var unit in testUnits )
		{
			if ( unit == null )
				continue;
			if ( unit.WillBeTest )
			{
				runningTests.Add( unit );
				unit.TestIndex = currentTestIndex++;
			}
		}
		if ( runningTests.Count <= 0 )
			return;
		if ( startTestUnit == null )
		{
			startTestUnit = runningTests[ 0 ];
		}
	}
}
