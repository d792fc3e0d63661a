/*
 * Transcendent-dungeon wave-clear banner that removes itself. SetWaveNumber writes the label, and
 * Update adds Time.deltaTime to m_NowTime while m_DurationCheck is true. Once m_NowTime reaches
 * m_Duration, which defaults to 3 s (about 180 frames at 60 fps), it asks EodUIManager to remove
 * the "TranscendDungeonClearFX" UI.
 */
using UnityEngine;

    public class EodUITranscendWaveClearFX : EodUIBase
    {
        #region Variable
        public UILabel  m_LabelWaveNumber;
        public float    m_NowTime       = 0.0f;
        public float    m_Duration      = 3.0f;
        public bool     m_DurationCheck = true;
        #endregion

        #region Property
        public void SetWaveNumber(string stageNumber)
        {
            m_LabelWaveNumber.text = stageNumber;
        }
        #endregion

        #region MonoBehaivour
        // Update is called once per frame
        public void Update()
        {
            if (m_DurationCheck == true)
            {
                m_NowTime += Time.deltaTime;

                if (m_NowTime >= m_Duration)
                {
                    // The flag is cleared before the removal request, so even if Update runs again
                    // before the object goes away, RemoveUI is called only once.
                    m_DurationCheck = false;

                    DestroyWaveStartFX();
                }
            }
        }
        #endregion

        #region Method
        public void DestroyWaveStartFX()
        {
            EodUIManager.Get.RemoveUI("TranscendDungeonClearFX");
        }
        #endregion
    }
