/*
 * Runs a scripted sequence of network test events as a Unity component. Subclasses fill
 * networkEventHandlers in RegisterEventHandlers, which runs on every OnEnable. While the network
 * manager reports ready, Update then calls DoTest for the handler at currentIndex each frame. Next
 * moves the cursor forward, and once the cursor passes the end of the list the unit marks itself
 * complete. EodTestManager reads Stopped, Complete and TestIndex to switch units on, switch
 * finished ones off and move on to the next unit.
 */
using System.Collections.Generic;
using UnityEngine;

using PelveBex.EvilOfDarkness.Client.Test;

public abstract class EodTestBase : UnityEngine.MonoBehaviour, IEodTestBase
{
	[HideInInspector]
	public EodTestManager manager;
	public EodTestManager Manager { set { manager = value; } }

	/// <summary>
	/// Position in the manager's running list; it stays -1 until the manager assigns one.
	/// </summary>
	public int testIndex = -1;
	public int TestIndex { get { return testIndex; } set { testIndex = value; } }

	/// <summary>
	/// The manager registers a unit only when this is true.
	/// </summary>
	public bool willBeTest = true;
	public bool WillBeTest { get { return willBeTest; } }

	protected int currentIndex = 0;
	protected bool complete = false;
	/// <summary>
	/// True only after Stop has set the cursor to -1, which also makes Update return early.
	/// </summary>
	public bool Stopped { get { return currentIndex == -1 ? true : false; } }
	public bool Complete { get { return complete; } }

	protected List<PelveBex.EvilOfDarkness.Client.Test.INetworkEvent> networkEventHandlers = new List<PelveBex.EvilOfDarkness.Client.Test.INetworkEvent>();

	/// <summary>
	/// Clears and rewinds this unit, then moves the manager's cursor back to this unit's TestIndex
	/// so the manager drives it again.
	/// </summary>
	public virtual void Reset()
	{
		if (networkEventHandlers != null)
			networkEventHandlers.Clear();
		currentIndex = 0;
		complete = false;
		if (manager != null)
			manager.ResetParticularTest( this );
	}

	public void UpdateCheckActivate()
	{
		if (!gameObject.activeSelf && !Complete)
		{
			gameObject.SetActive( true );
		}
	}

	public bool UpdateCheckDeactivate()
	{
		if(gameObject.activeSelf && Complete)
		{
			gameObject.SetActive( false );
			return true;
		}
		return false;
	}

	/// <summary>
	/// With 3 handlers, the third call leaves currentIndex at 3, and the next Update then sets
	/// complete.
	/// </summary>
	public void Next()
	{
		var msg = string.Format( "({0} / {1}) 번째 테스트 이벤트 완료", currentIndex + 1, networkEventHandlers.Count );
		currentIndex++;
	}

	public void Stop()
	{
		currentIndex = -1;
		foreach ( var net in networkEventHandlers )
		{
			if ( net == null )
				continue;
			net.Clear();
		}
	}

	protected abstract void RegisterEventHandlers();

	/// <summary>
	/// Runs every frame while the cursor stays on one index, so Next must be called to move on; a
	/// null entry is skipped but does not move the cursor either.
	/// </summary>
	protected virtual void DoTest()
	{
		var net = networkEventHandlers[ currentIndex ];
		if ( net != null )
		{
			net.Test();
			
		}
	}

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void OnEnable()
	{
		RegisterEventHandlers();
	}

	/// <summary>
	/// Checks run in order: finished, stopped, past the last handler, then network readiness before
	/// testing.
	/// </summary>
	protected virtual void Update()
	{
		if ( complete )
			return;
		if ( currentIndex < 0 )
			return;
		if ( currentIndex >= networkEventHandlers.Count )
		{
			complete = true;
			var n = this.name + " : 테스트 완료";
			
			return;
		}
		if ( EodNetworkManager.Get.IsReady )
		{
			DoTest();
		}
	}
}
