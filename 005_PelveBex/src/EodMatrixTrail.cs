/*
 * Drives a weapon trail that bobs vertically around its parent's height for a timed period.
 * PlayTrail starts the countdown and activates the trail. Update moves the height up at _MoveScale
 * per second and down at one per second, between plus and minus _MaxMoveRange. When the time runs
 * out, StropTrail puts the object back at the parent's height and deactivates the trail.
 */
using UnityEngine;
using Xft;

public class EodMatrixTrail : MonoBehaviour
{
	public bool				_UseTrail = true;

	public bool				_Start;
	public bool				_MoveUpPos = true;
	private bool			_OriginalMoveUpPos = true;

	public float			_Height;
	public float			_MaxMoveRange = 0.5f;
	public float			_MoveScale = 1.5f;
	private float			_OriginalHeight;

	private float			_UsingTime;
	private float			_EndCheckTick;

	public Transform		_Parent;
	public XWeaponTrail		SimpleTrail;


	public void Awake()
	{

	}

	public void Start()
	{
		_Height = 0.0f;
		_OriginalMoveUpPos = _MoveUpPos;

		if (false == _UseTrail)
			return;

		// Playing and then stopping at once leaves the trail initialised but hidden until a later
		// PlayTrail.
		SimpleTrail.Init(transform);

		PlayTrail(0.0f);
		StropTrail();
	}

	private void	ActiveTrail(bool bActive)
	{
		if (bActive)
		{
			SimpleTrail.Activate(transform);
		}
		else
		{
			SimpleTrail.Deactivate();
		}
	}

	public void PlayTrail(float UsingTime)
	{
		_Start = true;
		_MoveUpPos = _OriginalMoveUpPos;
		_UsingTime = UsingTime;

		ActiveTrail(true);
	}

	public void StropTrail()
	{
		SetPosition(0.0f);
		_Start = false;
		_MoveUpPos = _OriginalMoveUpPos;
		_Height = 0.0f;

		ActiveTrail(false);
	}

	/// <summary>
	/// Keeps x and z and takes y from _Parent plus the offset, so _Parent must be assigned.
	/// </summary>
	private void SetPosition(float fNowHeight)
	{
		//Vector 좌표계
		Vector3 Position = Vector3.zero;

		Position.x = transform.position.x;
		Position.y = _Parent.position.y + fNowHeight;
		Position.z = transform.position.z;

		transform.position = Position;
	}

	// Update is called once per frame
	void Update()
	{
		if (_Start == false) return;

		_UsingTime -= Time.deltaTime;

		if (_UsingTime < 0.0f)
		{
			_UsingTime = 0.0f;

			StropTrail();
			return;
		}

		if (_MoveUpPos == true)
		{
			// With the defaults 0.5 and 1.5, rising from 0 to 0.5 takes about a third of a second,
			// while falling from 0.5 to -0.5 takes a full second.
			_Height += Time.deltaTime * _MoveScale;
			if (_Height >= _MaxMoveRange)
			{
				_MoveUpPos = false;
				_Height = _MaxMoveRange;
			}
		}
		else
		{
			_Height -= Time.deltaTime;
			if (_Height <= -_MaxMoveRange)
			{
				_MoveUpPos = true;
				_Height = -_MaxMoveRange;
			}
		}

		SetPosition(_Height);
	}
}
