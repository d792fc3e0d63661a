using UnityEngine;
using PelveBex.EvilOfDarkness.Client.Entity;

/// <summary>
/// Entity performance component.
/// </summary>
public class EodEntityPerformanceComponent : EodEntityComponent
{

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		this.eventManager.Register<PerformanceLog>(OnPerformanceLog);
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	protected override void OnDestroy()
	{
		this.eventManager.Unregister<PerformanceLog>(OnPerformanceLog);
		base.OnDestroy();
	}

	/// <summary>
	/// Raises the performance log event.
	/// </summary>
	/// <param name="entityEvent">Entity event.</param>
	private void OnPerformanceLog(PerformanceLog entityEvent)
	{
		// The formatted string is built but never used, so this handler has no visible effect.
		string log = string.Format("At = {0}, execution time = {1}", entityEvent.name, entityEvent.executionTime);
	}

}
