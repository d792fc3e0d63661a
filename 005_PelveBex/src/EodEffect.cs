/*
 * Places a pooled visual effect on an entity's transform, keeps it following that transform, and
 * hands it back to EodEffectManager when its time runs out. ActivateEffect resets timing, chooses
 * a socket node and start pose from socketType, then shows the object and plays its sound. Each
 * LateUpdate advances elapsedTime, reapplies the socket's pose, and releases the effect on timeout
 * or when the socket is lost. In PVP scenes it is also released when the owner dies. Setting
 * AttatchEntity switches placement from the owner Transform to that entity, and that entity's
 * death expires the effect in the same frame.
 */
#pragma warning disable 0168

using System;
using UnityEngine;

using PelveBex.EvilOfDarkness.GameDatascript;


public class EodEffect : MonoBehaviour {
	public enum eEffectFollowType
	{
		Follow		= 0,	
		Fixed				,
	}
	
	public enum eEffectSocketType
	{
		Root 				= 0,
		Socket 				,
		LifeBarPos			,	
		Transform,
	}
	
	/// <summary>
	/// Added to the socket position. It is rotated by the socket's rotation for every socket type
	/// except Transform.
	/// </summary>
	public Vector3 offset;
	
	public eEffectFollowType positionType = eEffectFollowType.Follow;
	public eEffectFollowType rotationType = eEffectFollowType.Follow;

	public eEffectSocketType socketType = eEffectSocketType.Root;
	/// <summary>
	/// Looked up on the entity for the Socket type; when the lookup returns null, the entity's root
	/// transform is used instead.
	/// </summary>
	public string socketName;
	
	/// <summary>
	/// SetupDisplay deactivates these objects when the owner is not the local player's entity.
	/// </summary>
	public GameObject[] onlyViewMyCharacterEffects;
	
	//- public members
	public string m_strEffectName = string.Empty;
	public bool m_bOwnerDieCheck = true;

#region Accessors
	public PelveBex.EvilOfDarkness.GameDatascript.Effect	Data { get { return data; } set { data = value; } }
	public Transform	SocketNode { set { socketNode = value; } }
	public bool			OwnerDieCheck { get { return m_bOwnerDieCheck; } set { m_bOwnerDieCheck = value; } }
	public Transform	Owners { set { owner = value; } }
	public EodEntity	OwnerEntity { get { return ownwerEntity; } set { ownwerEntity = value; } }
	/// <summary>
	/// The setter also raises _AttatchEffect, which makes InitializeTransform place the effect on
	/// this entity instead of the owner.
	/// </summary>
	public EodEntity	AttatchEntity { get { return attatchEntity; } set { attatchEntity = value; _AttatchEffect = true; } }
	/// <summary>
	/// A zero value falls back to data.effectDuration, so Data must be set first. For example,
	/// setting 0 with data 2.5 gives 2.5.
	/// </summary>
	public float		EffectDuration { set { if(value == 0.0f) duration = data.effectDuration; else duration = value; } get { return duration; } }	
	
	public Vector3 Position
	{
		get { return cachedTransform.position; }
		set { cachedTransform.position = value; }
	}
	
	public Vector3 OffSetPosition
	{
		get { return cachedTransform.position; }
		// The setter adds offset without rotating it, and the getter returns the raw position with
		// the offset still included.
		set { cachedTransform.position = value + offset; }
	}
#endregion Accessors
	#region Implementation
	public void Initialize( bool exceptInitTransform = false )
	{
		// When exceptInitTransform is true, socketNode stays null, so the caller must set
		// SocketNode before the next LateUpdate. Otherwise a Follow effect releases itself.
		socketNode = null;
		elapsedTime = 0.0f;
		
		if( exceptInitTransform == false )
			InitializeTransform();
	}
	
	public void InitUseCheckOwnerDieRemove( bool bUse )
	{
		_UseCheckOwnerDieRemove = bUse;
	}
		
	public void Release()
	{
		owner = null;
		
		EodEffectManager.Get.Release(this);
	}

	public void ActivateEffect()
	{
		// Placement happens before activation and sound, so the sound plays at the effect's new
		// position.
		Initialize();

		gameObject.SetActive(true);
		
		PlaySound();
		SetupDisplay();
	}
#endregion Implementation
	
	#region Monobehaviour functions
	protected virtual void Awake()
	{
		// The prefab's scale is kept here so InitializeTransform can multiply it by the socket's
		// scale on each reuse.
		cachedTransform = base.transform;
		initScale		= cachedTransform.localScale;
		
		_AttatchEffect = false;
	}
	
	private void SetupDisplay()
	{
		if(onlyViewMyCharacterEffects == null) 	return;
		if(OwnerEntity == null) 				return;
		
		if(EodSceneManager.Get.CurrentScene.GetMyEntity() == null) return;
		
		if(EodSceneManager.Get.CurrentScene.GetMyEntity() != OwnerEntity)
		{
			// 자신의 캐릭터에 대한 Effect출력이 아닌 경우 이펙트 출력하지 않도록..
			foreach(var characterEffect in onlyViewMyCharacterEffects)
			{
				if(characterEffect == null) continue;
			
				characterEffect.SetActive(false);
			}
		}
	}
	
	void LateUpdate() {
		elapsedTime += Time.deltaTime;
				
		UpdateTransform();
		
		//- Effect Life Check
		if( elapsedTime >= duration )
		{
			Release();
		}
		
		if( m_bOwnerDieCheck == false ) { return; }
		
		// The death release applies only in PVP scenes, while the object is active and the owner
		// check is enabled.
		if( null != ownwerEntity && ownwerEntity.IsDead == true && PelveBex.EvilOfDarkness.TableEnum.Type.PVP == EodSceneManager.Get.CurrentScene.SceneType && this.gameObject.active == true )
		{
			if( null != ownwerEntity && ownwerEntity.IsDead == true )
				Release();
		}
	}
		
	private void InitializeAttatchTransform()
	{
		Vector3 position = Vector3.zero;
		
		if(attatchEntity != null)
		{
			socketNode = attatchEntity.transform;
			position = attatchEntity.LifeBarUIPosition;
		}
		else return;
	}	
	
	/// <summary>
	/// In every socket type except Transform, position is left at zero, so the effect lands at
	/// offset in world space. For example, an offset of (0,1,0) gives world (0,1,0).
	/// </summary>
	private void InitializeTransform()
	{
		Vector3 position = Vector3.zero;
		
		switch(socketType)
		{
		case eEffectSocketType.Root:
			if(_AttatchEffect)
			{
				if(attatchEntity != null)
				{
					socketNode = attatchEntity.transform;
					//- LifeBarUIPosition으로 받아 셋팅하면, Summon되는 Root기준의 UI위치 체크가 되어지게 되는 오류발생.
					     position = socketNode.position;
				}
			}
			else
			{
				socketNode = owner;
				position = socketNode.position;
			}
			break;
		case eEffectSocketType.Socket:
			if(_AttatchEffect)
			{
				if(attatchEntity != null)
				{
					socketNode = attatchEntity.GetSocketTransform(socketName);
					//- LifeBarUIPosition으로 받아 셋팅하면, Summon되는 Root기준의 UI위치 체크가 되어지게 되는 오류발생.
					if(socketNode == null) 	socketNode = attatchEntity.transform;
					position = socketNode.position;
					
				}
			}
			else
			{
				// An owner without an EodEntity makes the method return here, leaving position,
				// rotation and scale unchanged.
				EodEntity targetEntity = owner.GetComponent<EodEntity>();
				if(targetEntity != null)
				{
					socketNode = targetEntity.GetSocketTransform(socketName);
					if(socketNode == null) 	socketNode = owner;
					position = socketNode.position;
				} else return;			
			}
			break;
		case eEffectSocketType.LifeBarPos:
			if(_AttatchEffect)
			{
				if(attatchEntity != null)
				{
					socketNode = attatchEntity.transform;
					position = attatchEntity.LifeBarUIPosition;
				}
			}
			else
			{
				EodEntity targetEntity = owner.GetComponent<EodEntity>();
				if(targetEntity != null)
				{
					socketNode = owner;
					position = targetEntity.LifeBarUIPosition;
				} else return;
			}
			break;
		case eEffectSocketType.Transform:
			socketNode = cachedTransform;
			break;
		default: return;
		}
		
		if( socketType != eEffectSocketType.Transform )
			cachedTransform.position = position + (socketNode.rotation * offset);
		else
			cachedTransform.position = position + offset;
		
		switch(rotationType)
		{
		case eEffectFollowType.Follow:
			cachedTransform.rotation = socketNode.rotation;
			break;
		// The owner's rotation is copied once here, and UpdateTransform does not change it
		// afterwards.
		case eEffectFollowType.Fixed:
			if(owner != null)
			{
				cachedTransform.rotation = owner.rotation;			
			}
			break;
		}
		if(owner != null)
		{
			// Scales are multiplied per axis, so a prefab scale of (1,1,1) on a socket scaled
			// (2,2,2) gives (2,2,2).
			cachedTransform.localScale = Vector3.Scale(initScale , socketNode.localScale);
		}
	}
	
	/// <summary>
	/// A destroyed socket compares equal to null in Unity, which is why a lost socket releases the
	/// effect instead of following it.
	/// </summary>
	private void UpdateTransform()
	{
		if(rotationType == eEffectFollowType.Follow)
		{
			if(socketNode != null) cachedTransform.rotation = socketNode.rotation;
			else Release();
		}
	
		if( socketType != eEffectSocketType.Transform )
		{
			if(positionType == eEffectFollowType.Follow)
			{
				if(socketNode != null)
				{
					cachedTransform.position = (socketNode.position + (socketNode.rotation * offset));
				}
				else Release();
			}
			else if(positionType == eEffectFollowType.Fixed)
			{
				if(socketNode == null) Release();
			}
		}
		else if(socketNode != cachedTransform)
		{
			cachedTransform.position = socketNode.position + offset;
		}
		
		if(_AttatchEffect)
		{
			if(attatchEntity == null || attatchEntity.IsDead == true)
			{
				_AttatchEffect = false;
				// LateUpdate runs the life check after this method, so the effect is released in
				// the same frame.
				elapsedTime = duration;
			}
		}
	}	
	
	private void PlaySound()
	{
		// Requires Data to be set, because it reads the sound key from it.
		if(string.IsNullOrEmpty(data.sound))
			return;
		
		EodSoundManager.Get.PlaySound(cachedTransform.position, data.sound);
	}	
	
#endregion Monobehaviour functions

	PelveBex.EvilOfDarkness.GameDatascript.Effect data			= null;
	Transform	owner			= null;
	Transform	cachedTransform = null;
	Transform	socketNode		= null;

	float elapsedTime;
	Vector3	initScale;
	float 	duration;

	/// <summary>
	/// Used for the local-player display filter and the PVP death check, while attatchEntity only
	/// affects placement.
	/// </summary>
	EodEntity ownwerEntity		= null;
	EodEntity attatchEntity		= null;
	
	bool _AttatchEffect;
	bool _UseCheckOwnerDieRemove;
}
