    /// <summary>
    /// Transcendent-dungeon wave-start banner that removes itself. SetWaveNumber fills the wave
    /// name and number labels, and Update adds Time.deltaTime to m_NowTime while m_DurationCheck is
    /// true. Once m_NowTime reaches m_Duration, which defaults to 3 s (about 180 frames at 60 fps),
    /// the flag is cleared first so the request happens once, and EodUIManager removes the UI named
    /// "TranscendDungeonStartFX".
    /// </summary>
    public sealed class EodUITranscendWaveStartFX : EodUIBase
    {
        #region Variable
        public UILabel m_LabelWaveName, m_LabelWaveNumber;

        public float m_NowTime                          = 0.0f;
        public float m_Duration                         = 3.0f;
        public bool m_DurationCheck = true;
        #endregion

        #region Property
        public void SetWaveNumber(string strWaveName, string stageNumber)
        {
            m_LabelWaveName.text = strWaveName;
            m_LabelWaveNumber.text = stageNumber;
        }
        #endregion

        #region MonoBehaivour
        // Update is called once per frame
        public void Update()
        {
            if( m_DurationCheck == true )
            {
                m_NowTime += UnityEngine.Time.deltaTime;

                if( m_NowTime >= m_Duration )
                {
                    m_DurationCheck = false;

                    DestroyWaveStartFX();
                }
            } 
        }
        #endregion

        #region Method
        public void DestroyWaveStartFX()
        {
            EodUIManager.Get.RemoveUI("TranscendDungeonStartFX");
        }
        #endregion
    }
