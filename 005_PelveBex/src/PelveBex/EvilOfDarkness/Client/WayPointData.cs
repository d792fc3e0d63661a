/*
 * Runtime waypoint whose target follows an attached town NPC AI when one is set, and otherwise
 * stays at a fixed position.
 */
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
	public class WayPointData
	{
        public EodWayPoint.eType type;
        public Vector3		position;
        public float		radius;
        private EodTownNpcAIComponent m_pTownNpcAI = null;

        /// <summary>
        /// Reads the NPC's AroundPosition whenever an AI is attached, so the target can move
        /// between calls.
        /// </summary>
        public Vector3 NowPosition
        {
            get
            {
                if(m_pTownNpcAI != null)
                {
                    return m_pTownNpcAI.AroundPosition;
                }
                else
                {
                    return position;
                }
            }
        }

        public EodTownNpcAIComponent TownNpcAI
        {
            get
            {
                return m_pTownNpcAI;
            }
            set
            {
                m_pTownNpcAI = value;
            }
        }

        /// <summary>
        /// The check is inclusive: with radius 3, a distance of exactly 3 counts as arrived.
        /// </summary>
        public bool IsArrived(Vector3 currentPosiion)
        {
            float distance = Vector3.Distance(currentPosiion, NowPosition);
            if(distance <= radius)
            {
                return true;
            }
            return false;
        }
	}
}
