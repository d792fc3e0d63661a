/*
 * Timed actions attached to a projectile, advanced by the projectile with its elapsed flight time
 * each frame. An event starts once startTime is reached, runs Process each later frame, can fire
 * extra ticks on a buff timer, and ends once startTime plus duration has passed. Initialize resets
 * only the started and finished flags so a pooled projectile can replay its events; the buff-tick
 * counters are left as they are. The one concrete event opens the projectile's hit-detection
 * window for its duration.
 */
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
    public abstract class ProjectileEvent
    {
        public EodProjectile projectile;

        public float startTime;

        public float duration;

        public bool m_bUseBuffTick;// 버프 틱 사용
        public float buffPercent = 0f;// 버프 틱 작동
        public float buffTick = 0f;// 버프 틱 초기화 값

        public float m_BuffTickCheck = 0f;// 현재 버프 틱 체크 용도
        public int m_nBuffNowCount = 0;// 현재 버프 틱 누적 카운트
        public int m_nBuffTickCount = 0;// 최대 버프 틱 누적 카운트

        public bool finished;

        public bool started;

        public virtual void PrepareResourceNew()
        {
        }
        public virtual void PrepareResource()
        {
        }

        public virtual void Start() 
        { 
        }

        public virtual void EventTick()
        {
        }

        public virtual void End()
        { 
        }

        public virtual void Process()
        { 
        }

        public void Initialize()
        {
            finished = false;
            started = false;
        }


        /// <summary>
        /// On the starting frame it only runs Start and the first tick, so Process and the end
        /// check begin on the next frame.
        /// </summary>
        public void Update(float elapsedTime)
        {
            if (!started)
            {
                if (elapsedTime >= startTime)
                {
                    started = true;
                    Start();
                    EventTick();
                }
                return;
            }

            if (finished)
            {
                return;
            }

            Process();

            if (m_bUseBuffTick == true)
            {
                m_BuffTickCheck += Time.deltaTime;
                // Ticks fire when the tick timer reaches buffTick while the current count is below
                // the maximum; the timer then restarts from zero.
                if (m_BuffTickCheck >= buffTick && m_nBuffNowCount < m_nBuffTickCount)
                {
                    m_BuffTickCheck = 0f;
                    EventTick();
                }
            }

            if (elapsedTime >= startTime + duration && !finished)
            {
                finished = true;
                End();
            }
        }
    }

    /// <summary>
    /// Turns hit detection on at start time and off at end, giving the projectile a timed hit
    /// window.
    /// </summary>
    public sealed class ProjectileEventActivateDetection : ProjectileEvent
    {
        public override void Start()
        {
            projectile.ActivateDetection = true;
        }

        public override void End()
        {
            projectile.ActivateDetection = false;
        }
    }
}
