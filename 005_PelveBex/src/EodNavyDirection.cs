/*
 * A waypoint marker in a chain of markers that removes itself when the player reaches it or gets
 * past it. Each marker links to its previous and next markers. When a marker is consumed, it arms
 * the next marker's behind-the-player check and removes the previous marker. Consuming a marker
 * takes it out of the map's extra objects and destroys its game object.
 */
using UnityEngine;

public class EodNavyDirection : MonoBehaviour
{
	// Variables

    bool m_bFistIn = false;
    bool m_bPalyerBackCheck = false;

    /// <summary>
    /// Captured once in Start; moving the marker later does not change the point being tested.
    /// </summary>
    Vector3 m_vPos = Vector3.zero;
    Vector3 m_vDistance = Vector3.zero;
    Vector3 m_vNavyDir = Vector3.zero;

    EodNavyDirection oldNavy;
    EodNavyDirection nextNavy;

    public void SetEodOldNavy(EodNavyDirection pOldNavy)    {   oldNavy = pOldNavy;   }
    public void SetEodNextNavy(EodNavyDirection pNextNavy)  {   nextNavy = pNextNavy;   }
    public void InitRemoveOldNavy() { m_bPalyerBackCheck = true; }

    /// <summary>
    /// Reach radius in world units; the check uses full 3D distance, so height counts.
    /// </summary>
    float fCheckDist = 1.0f;
	
	void Awake()
    {
        m_bFistIn = false;
        m_bPalyerBackCheck = false;

        fCheckDist = 1.0f;
    }

	// Use this for initialization
	void Start () {

        m_vPos = this.transform.position;

	}
	
	// Update is called once per frame
	void Update () {
	
        if (m_bFistIn != true)
        {
            if (EodEntityManager.Get.MyEntity != null)
            {
                m_vDistance = EodEntityManager.Get.MyEntity.Position - m_vPos;

                if (m_vDistance.magnitude <= fCheckDist)
                {
                    m_bFistIn = true;

                    if (nextNavy != null) { nextNavy.InitRemoveOldNavy(); }
                    if (oldNavy != null) { oldNavy.Remove(); }

                    EodSceneManager.Get.CurrentScene.GetMap().RemoveEtc(this.transform.gameObject);

                    Destroy(this.transform.gameObject);

                    return;
                }
            }

            // Armed only when the previous marker is consumed and calls InitRemoveOldNavy.
            if (m_bPalyerBackCheck == true)
            {
                float fPlayerY = EodEntityManager.Get.MyEntity.Rotation.eulerAngles.y;
                // Rotating the offset by the negative yaw puts it in the player's facing frame,
                // where positive z is ahead. With the player at yaw 90 and the marker 2 units
                // along -x, z comes out as -2, so the marker counts as passed; a marker at +x
                // gives z = 2.
                Quaternion rot = Quaternion.Euler(0f, -fPlayerY, 0f);

                m_vNavyDir = m_vPos - EodEntityManager.Get.MyEntity.Position;

                m_vNavyDir = rot * m_vNavyDir;

                if (m_vNavyDir.z <= 0)
                {
                    m_bPalyerBackCheck = false;

                    if (nextNavy != null) { nextNavy.InitRemoveOldNavy(); }
                    if (oldNavy != null) { oldNavy.Remove(); }

                    EodSceneManager.Get.CurrentScene.GetMap().RemoveEtc(this.transform.gameObject);

                    Destroy(this.transform.gameObject);

                    return;
                }
            }
        }

	}//Update


    public void Remove()
    {
        EodSceneManager.Get.CurrentScene.GetMap().RemoveEtc(this.transform.gameObject);

        Destroy(this.transform.gameObject);

    }//Remove
}
