/*
 * Serializable settings for a rotation about the Y axis. The direction, start delay, target angle,
 * rotation time and weighting time are public fields. The in-use and rotation-ended flags are
 * private and reached only through the SetUsed/IsUsed and SetRotateEnd/IsRotateEnd pairs, which
 * neither check nor change anything else.
 */
using UnityEngine;

[System.Serializable]
public class CRotateYData
{
	private bool _UseState;

	public ERotateYDirection _eRotateY;

	private bool _UpdateRotateEnd;

	public float _RotateStartDelay;

	public float _WantedRotateAngleValue;

	public float _RotateionTime;

	public float _WeightedRateTime;

	public CRotateYData()
	{
	}

	public void SetUsed(bool bUsed)
	{
		this._UseState = bUsed;
	}

	public bool IsUsed()
	{
		return this._UseState;
	}

	public void SetRotateEnd(bool bEnd)
	{
		this._UpdateRotateEnd = bEnd;
	}

	public bool IsRotateEnd()
	{
		return this._UpdateRotateEnd;
	}
}
