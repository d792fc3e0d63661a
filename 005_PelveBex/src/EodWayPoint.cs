/*
 * Scene marker that gives a position a waypoint type and a radius, and draws a translucent yellow
 * sphere in the editor.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;

public class EodWayPoint : MonoBehaviour
{
    /// <summary>
    /// Values count up from None = 0, so Max (25) equals the number of entries before it.
    /// </summary>
    public enum eType
    {
        None = 0,
        Dungeon,
        WeeklyDungeon,
        RiftDungeon,
        TranscenedenceDungeon,
        PresentBox,
        Guild,
        Rank,
        PVP,
        MailBox,
        EconomicActivity,
        Workshop,
        Challenge,
        RaidDungeon,
        NPC_1,
        NPC_2,
        NPC_3,
        NPC_4,
        NPC_5,
        NPC_6,
        NPC_7,
        NPC_8,
        NPC_9,
        NPC_10,
        EliteDungeon,

        Max,
    }

    public eType				wayPointType;
    public float				gizmoRadius;

    /// <summary>
    /// The gizmo is drawn with gizmoRadius and not this value, so the drawn sphere need not match
    /// it.
    /// </summary>
    public float				radius		= 3.0f;
    public float m_fGizmoAlpha = 0.4f;

    public Vector3				Position
    {
        get
        {
            return transform.position;
        }
    }

    void OnDrawGizmos()
    {
        Color color = Color.yellow;
        color.a = m_fGizmoAlpha;
        Gizmos.color = color;

        Gizmos.DrawSphere(transform.position, gizmoRadius);
    }
}
