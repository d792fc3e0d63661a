using System;
using System.Collections.Generic;

using UnityEngine;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;


public class EodGameMessageManager : MonoBehaviour
{
	/// <summary>
	/// This is an instance property that returns the static field, so callers need an instance to
	/// reach it.
	/// </summary>
	public	EodGameMessageManager Singleton
	{
		get{return singleton;}
	}


	/// <summary>
	/// Set in Awake. If several instances exist, the last one to wake wins.
	/// </summary>
	private static EodGameMessageManager singleton = null;

	//이벤트 리스너
	List<EodGameMessage>		eventListeners = new List<EodGameMessage>(100);

	List<EodGameMessage>		cachedEventObjects = new List<EodGameMessage>(100);


	//생성자
	public EodGameMessageManager()
	{
	}

	/// <summary>
	/// 리스너 추가
	/// </summary>
	/// <param name="Listener"></param>
	/// <returns></returns>
	public int	AddListener(EodIEventListener Listener)
	{
		// Returns 0 without storing the listener.
		return 0;
	}

	public EodGameMessage GenerateEventObject(EodGameMessage.Type EventType)
	{

		// Always returns null.
		return null;
	}

	void Awake()
	{
		singleton = this;
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	void LateUpdate()
	{
	}
}
