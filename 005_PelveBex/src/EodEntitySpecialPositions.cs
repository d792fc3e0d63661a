/*
 * Fills in HUD, gauge, guardian stone and camera offsets on Awake, deriving them from the
 * CapsuleCollider height wherever the inspector left them at zero.
 */
using UnityEngine;

public class EodEntitySpecialPositions : MonoBehaviour
{
	public Vector3 DamageHUDOffset;
	public Vector3 DamageHUDRandom;
	public Vector3 HPGaugeOffset;
	public Vector3 CameraFocusOffset;

	private CapsuleCollider capsuleCollider;

	public Vector3 CamerastagetriggerEnterMonsterfocus;

	public Vector3 GuardianStoneOffset;

	// shadow 위치 조정
	public float modelhalfhight = 0.0f; 

	private void Awake()
	{
		capsuleCollider = GetComponent<CapsuleCollider>();
		if(capsuleCollider != null)
		{
			modelhalfhight = capsuleCollider.height / 2;
		}

		// A zero vector counts as unset, so a deliberate zero offset is replaced too, and the
		// random spread is overwritten along with it; a collider height of 2 gives a half height
		// of 1 and an offset of (0,1,0).
		if (DamageHUDOffset == Vector3.zero && capsuleCollider != null)
		{
			DamageHUDOffset = new Vector3(0f, capsuleCollider.height / 2f, 0f);
			DamageHUDRandom = new Vector3(0.2f, 0.2f, 0.2f);
		}

		if (HPGaugeOffset == Vector3.zero && capsuleCollider != null)
		{
			HPGaugeOffset = new Vector3(0f, capsuleCollider.height, 0f);
		}

		if( GuardianStoneOffset == Vector3.zero && capsuleCollider != null )
		{
			GuardianStoneOffset = new Vector3( 0.6f, capsuleCollider.height, 0f ) ;
		}

		// This default does not depend on a collider, so it applies even to entities without one.
		if( CamerastagetriggerEnterMonsterfocus == Vector3.zero )
		{
			CamerastagetriggerEnterMonsterfocus.z = 6 ;
		}
	}
}
