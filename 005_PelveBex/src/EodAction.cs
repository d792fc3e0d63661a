/*
 * Runs one timed action for an entity and the time events built from its data. The expected order
 * is: construct, call BuildEventList, optionally prepare resources, call InitializeAction, then
 * call Update every frame until IsFinished is true. Update advances a shared elapsed time and
 * hands it to every event. It ends the action once that time reaches the action time scaled by the
 * entity's attack and time-control speeds.
 */
#pragma warning disable 0168
using System;
using System.Collections.Generic;
using UnityEngine;

using PelveBex.EvilOfDarkness.GameDatascript;


public class EodAction
{
	/// <summary>
	/// Each built event gets this entity as its Owner, and InitializeAction and Update read its
	/// death state and combat ability from it.
	/// </summary>
	EodEntity owner;
	
	PelveBex.EvilOfDarkness.GameDatascript.Action.Unit data;
	
	float	elapsedTime;

	bool	started;
	bool	finished;

	/// <summary>
	/// Stays null until BuildEventList runs, so the prepare methods, InitializeAction and Update
	/// all need that call first.
	/// </summary>
	System.Collections.Generic.List<PelveBex.EvilOfDarkness.Client.TimeEvent>	events 			= null;
	float																			lastActionTime;
	float																			attackSpeedRatio= 1.0f;
	
	public EodAction(EodEntity owner , PelveBex.EvilOfDarkness.GameDatascript.Action.Unit data)
	{
		this.owner	= owner;
		this.data	= data;
	}
	
	public void BuildEventList( System.Collections.Generic.List<PelveBex.EvilOfDarkness.Data.ActionEvent> lstActEvent )
	{
		this.events = new System.Collections.Generic.List<PelveBex.EvilOfDarkness.Client.TimeEvent>();
		
		foreach( PelveBex.EvilOfDarkness.Data.ActionEvent actEvent in lstActEvent )
		{
			PelveBex.EvilOfDarkness.Client.TimeEvent newEvent = PelveBex.EvilOfDarkness.Client.ActionEventBuilder.CreateAction(actEvent);
			
			// The first entry whose type the builder does not map ends the build, so later entries
			// in the list are not added.
			if( null == newEvent ) { return ; }
			
			newEvent.Owner = owner;
			events.Add(newEvent);
		}
	}
	
	public void PrepareResourceNew()
	{
		foreach( PelveBex.EvilOfDarkness.Client.TimeEvent evt in events )
		{
			evt.PrepareResourceNew();
		}
	}

	public void PrepareResource()
	{
		foreach(PelveBex.EvilOfDarkness.Client.TimeEvent evt in events)
		{
			evt.PrepareResource();
		}
	}

	public void InitializeAction()
	{
		elapsedTime = 0.0f;
		started = true;
		finished = false;
		
		// The action time is copied here, so each run uses the value from when it started.
		lastActionTime = data.actionTime;
		
		// A dead owner runs at normal speed; otherwise the attack ratio is stored, and Update
		// multiplies it by the current time-control speed.
		if( owner.IsDead == true )
			attackSpeedRatio = 1.0f;
		else
			attackSpeedRatio = owner.GetCombateAblility().AttackRatio;
		
		foreach(PelveBex.EvilOfDarkness.Client.TimeEvent evt in events)
		{
			evt.Initialize();
		}
	}
	
	public void Update()
	{
		if( started == false )
			return;
		
		if( finished == true )
			return;
		
		// TimeCtrlSpeed is applied here only, not in the value stored at start, so time control
		// counts once: ratio 1.2 and time speed 0.5 gives 0.6.
		float attSpeed = attackSpeedRatio * owner.GetCombateAblility().TimeCtrlSpeed;
		
		elapsedTime += Time.deltaTime;
		
		foreach(PelveBex.EvilOfDarkness.Client.TimeEvent evt in events)
		{
			// Events receive the unscaled elapsed time, while the end test below scales the action
			// time by speed.
			evt.Update(elapsedTime);
		}
		
		// With actionTime 2.0 and speed 0.6, the action ends after about 3.33 s. A speed of zero
		// makes the float limit infinite, so the action does not end while the speed stays zero.
		if( elapsedTime >= lastActionTime / attSpeed )
		{
			finished = true;
			OnEnd();
		}
	}
	
	public void Stop()
	{
	}
	
	/// <summary>
	/// Stays true after the end until InitializeAction clears it for the next run.
	/// </summary>
	public bool IsFinished { get { return finished; } }
	
	private void OnEnd()
	{
	}
};
