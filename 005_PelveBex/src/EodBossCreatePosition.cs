/*
 * Exposes this object's world position through a Transform cached in Awake, so BossPosition works
 * only after Awake runs, and draws a sphere in gizmoColor at m_fGizmoAlpha opacity in the editor.
 */
using UnityEngine;using System.Collections;public class EodBossCreatePosition:MonoBehaviour {
public Vector3 BossPosition {
get {return this.cachedTransform.position;}
}private Transform cachedTransform;
public float m_fGizmoAlpha=0.4f;
public float gizmoRadius=2;
public Color gizmoColor=Color.red;
void Awake() {this.cachedTransform=this.transform;}
void OnDrawGizmos() {var col=this.gizmoColor;col.a=this.m_fGizmoAlpha;Gizmos.color=col;Gizmos.DrawSphere(this.transform.position,this.gizmoRadius);}
void Start() {}
void Update() {}
}
