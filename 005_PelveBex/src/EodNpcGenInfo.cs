/*
 * Marks an NPC spawn point that EodMap's lobby placement reads; it yields a random position near
 * itself and draws a translucent white editor sphere.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;

public class EodNpcGenInfo : MonoBehaviour
{
    public string generatorName = string.Empty;
    public int index;
    public float radius;

    public float gizmoRadius = 3.0f;

    private Transform cachedTransform;
    public float m_fGizmoAlpha = 0.4f;
    void Awake()
    {
        cachedTransform = transform;
    }

    public Vector3 RandomSpawnningPosition
    {
        get
        {
            // X and Z offsets are independent, so points fill a square of side 2·radius rather
            // than a circle; y stays at the marker's height for the caller to snap to terrain.
            float offsetX = Random.Range(-radius, radius);
            float offsetZ = Random.Range(-radius, radius);

            return transform.position + new Vector3(offsetX, 0, offsetZ);
        }
    }

    /// <summary>
    /// 기즈모 표시를 통해 테스트에 도움이되도록 함.
    /// </summary>
    void OnDrawGizmos()
    {
        // EOD Color 참조 -> 알파값 0.4
        Color drawcolor = Color.white;
        drawcolor.a = m_fGizmoAlpha;

        Gizmos.color = drawcolor;
        Gizmos.DrawSphere(transform.position, gizmoRadius);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
