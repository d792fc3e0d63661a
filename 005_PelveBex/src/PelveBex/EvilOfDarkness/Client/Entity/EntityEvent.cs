/*
 * Defines pooled event classes. Each constructor stamps its eType so that EventPool files the
 * object under that slot. Each Create takes a recycled instance from EventPool or builds a new
 * one, and callers fill the public fields afterwards.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.Client.Entity
{
	public sealed class UseCameraEnterAI : EventBase
	{
		/// <summary>
		/// The initializer runs only when the object is constructed, not when the pool hands back a
		/// used instance.
		/// </summary>
		public bool start = true ;
		public UseCameraEnterAI():base()
		{
			eventType = eType.UseCameraEnterAI ;
		}

		public static UseCameraEnterAI Create()
		{
			// The as cast yields null if the pool slot for this type holds an object of another
			// class.
			return EventPool.Get.GenerateEvent(eType.UseCameraEnterAI) as UseCameraEnterAI ;
		}

	}

	public sealed class InputChanged : EventBase
	{
		public bool hasAnyInput ;
		public InputChanged():base()
		{
			eventType = eType.InputChanged ;
		}
		public static InputChanged Create()
		{
			return EventPool.Get.GenerateEvent(eType.InputChanged) as InputChanged ;
		}
	}

	public sealed class ShakeCamera : EventBase
	{
		public string shakeKey ; 
		public ShakeCamera():base()
		{
			eventType = eType.ShakeCamera ;
		}
		public static ShakeCamera Create()
		{
			return EventPool.Get.GenerateEvent(eType.ShakeCamera) as ShakeCamera ;
		}
	}
	
	public sealed class DoSetupItemInventory : EventBase
	{
		public List<ItemInfo> itemInfosInBag;
		public List<ulong> equipItemInfos;

		public DoSetupItemInventory():base()
		{
			// The type name differs from the class name, and CreateEvent maps DoSetupInventory to
			// this class, so the two must be kept in step.
			eventType = eType.DoSetupInventory ;
		}

		public static DoSetupItemInventory Create()
		{
			return EventPool.Get.GenerateEvent(eType.DoSetupInventory) as DoSetupItemInventory ;
		}
	}
	
	public sealed class EquipItems : EventBase
	{
		public EquipmentSetInfo equipItemsInfo;

		public EquipItems()
			: base()
		{
			eventType = eType.EquipItems;
		}

		public static EquipItems Create()
		{
			return EventPool.Get.GenerateEvent(eType.EquipItems) as EquipItems ;
		}
	}


	public sealed class ContentsGo : EventBase
	{
		public EodWayPoint.eType type;
		public ContentsGo():base()
		{
			eventType = eType.ContentsGo ;
		}
		public static ContentsGo Create()
		{
			return EventPool.Get.GenerateEvent(eType.ContentsGo) as ContentsGo ;
		}
	}

	public sealed class ContentsUIReset : EventBase
	{		
		public ContentsUIReset():base()
		{
			eventType = eType.ContentsUIReset ;
		}
		public static ContentsUIReset Create()
		{
			return EventPool.Get.GenerateEvent(eType.ContentsUIReset) as ContentsUIReset ;
		}
	}

}//end of namespace
