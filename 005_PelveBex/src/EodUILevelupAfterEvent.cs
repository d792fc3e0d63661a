/*
 * Runs queued coroutines one after another on this component, stepping each one to its end and
 * passing on what it yields. Once the queue is empty it destroys its own GameObject. Tasks that
 * are enqueued while the run is in progress still execute.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class EodUILevelupAfterEvent : MonoBehaviour
{
	private Queue<IEnumerator> tasks = new Queue<IEnumerator>();

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}

	public void AddEvent(IEnumerator task)
	{
		tasks.Enqueue(task);
	}

	public void StartEvent()
	{
		StartCoroutine(Run());
	}

	private IEnumerator Run()
	{
		int totalCount = tasks.Count;

		while (tasks.Count > 0)
		{
			IEnumerator task = tasks.Dequeue();

			while (task.MoveNext())
			{
				yield return task.Current;
			}
		}

		Destroy(gameObject);
	}
}
