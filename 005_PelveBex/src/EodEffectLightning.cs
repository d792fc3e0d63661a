/*
 * Effect that aims its LightningObject at a target and follows that target as its socket.
 */
using UnityEngine;

using Lightning;
public class EodEffectLightning : EodEffect {
	
	LightningObject	lightning;
		
	public void Show( Transform targetTrans )
	{
		lightning.Target = targetTrans;
		
		this.SocketNode = targetTrans;
			
		gameObject.SetActive(true);
	}
	
	protected override void Awake()
	{
		base.Awake();
		lightning = GetComponent<LightningObject>();
	}
}
