/*
 * Town-map window that lets the player jump to content such as PvP and the various dungeons.
 * Showing it runs Initialize, which fills the labels, pushes the TownMapWindow state on
 * EodStateManager, clears the current selection and refreshes the notice markers from the selected
 * character. Each entry handler ignores multi-touch. Where there is a level gate, it shows an
 * OK-only system message when the character is too low. Otherwise it pops the window state,
 * records the chosen content in TownState and sends a ContentsGo event with a waypoint type to the
 * player's entity. The recorded selection stops a second click on the same entry from sending the
 * event again.
 */
using PelveBex.EvilOfDarkness.Client.Entity;
using static PelveBex.EvilOfDarkness.TableEnum;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

    public sealed class EodUITownmap : EodUIBase
    {
        #region Variable
        /// <summary>
        /// Notice markers shown on the map. SetTownMapNotice drives four of them: daily dungeon,
        /// PvP, rift dungeon and transcendent dungeon.
        /// </summary>
        public GameObject m_SpriteArbeitCheck, m_SpriteEnchanCheckt, m_SpriteRankingCheck, m_SpritePVPStageCheck,
            m_SpriteGuildCheck, m_SpriteTranscendentDungeonCheck, m_SpriteRiftDungeonCheck, m_SpriteGachaBoxCheck, m_SpriteDailyDungeonCheck, m_SpriteWeeksDungeonCheck,
            m_SpriteDungeonCheck, m_SpriteChallengeDungeonCheck;

        public UILabel m_LabelTitle, m_LabelDescription, labelArbeitDesc, labelEnchantDesc,
                labelRankingDesc, labelGachaBoxDesc, labelPvPDesc, labelRaidDesc, labelTranscendentDungeonDesc,
                labelRandomDungeonDesc, labelNormalDungeonDesc, labelDailyDungeonDesc, labelWeeksDungeonDesc, labelChallengeDungeonDesc;

        /// <summary>
        /// Content currently chosen on the map. It is set to eNone by Initialize and OnClose, and
        /// compared by the handlers so the same ContentsGo is not sent twice.
        /// </summary>
        private eTownTypeCode m_eTwonState;

        private bool m_ArbeitCheck;
        private bool m_EnchantCheck;
        private bool m_RankingCheck;
        private bool m_PvPCheck;
        private bool m_GuildCheck;
        private bool m_TranscendentDungeonCheck;
        private bool m_RandomDungeonCheck;
        private bool m_GachaBoxCheck;
        private bool m_DailyDungeonCheck;
        private bool m_WeeksDungeonCheck;
        private bool m_DungeonCheck;
        private bool m_ChallengeDungeonCheck;
        #endregion

        #region Property
        /// <summary>
        /// Some handlers use this property and others use the field directly; both read and write
        /// the same value.
        /// </summary>
        public eTownTypeCode TownState
        {
            get { return m_eTwonState;}
            set { m_eTwonState = value; }
        }

        public bool IsArbeitCheck
        {
            get { return m_ArbeitCheck; }
            set { m_ArbeitCheck = value; }
        }

        public bool IsEnchantCheck
        {
            get { return m_EnchantCheck; }
            set { m_EnchantCheck = value; }
        }

        public bool IsRankingCheck
        {
            get { return m_RankingCheck; }
            set { m_RankingCheck = value; }
        }

        public bool IsPvPCheck
        {
            get { return m_PvPCheck; }
            set { m_PvPCheck = value; }
        }

        public bool IsGuildCheck
        {
            get { return m_GuildCheck; }
            set { m_GuildCheck = value; }
        }

        public bool IsTranscendentDungeonCheck
        {
            get { return m_TranscendentDungeonCheck; }
            set { m_TranscendentDungeonCheck = value; }
        }

        public bool IsRandomDungeonCheck
        {
            get { return m_RandomDungeonCheck; }
            set { m_RandomDungeonCheck = value; }
        }

        public bool IsGachaBoxCheck
        {
            get { return m_GachaBoxCheck; }
            set { m_GachaBoxCheck = value; }
        }

        public bool IsDailyDungeonCheck
        {
            get { return m_DailyDungeonCheck; }
            set { m_DailyDungeonCheck = value; }
        }

        public bool IsWeeksDungeonCheck
        {
            get { return m_WeeksDungeonCheck; }
            set { m_WeeksDungeonCheck = value; }
        }

        public bool IsDungeonCheck
        {
            get { return m_DungeonCheck; }
            set { m_DungeonCheck = value; }
        }

        public bool IsChallengeDungeonCheck
        {
            get { return m_ChallengeDungeonCheck; }
            set { m_ChallengeDungeonCheck = value; }
        }
        #endregion

        #region MonoBehaivour
        private void Awake()
        {

        }

        private void Start()
        {

        }

        private void Update()
        {

        }

        #endregion

        #region Method
        // 타운맵 윈도우를 배치.
        public override void SetVisible(bool visible)
        {
            // Each show re-runs Initialize, which pushes TownMapWindow again. Hiding only calls
            // the base method, so the state stack and the selection are left as they are.
            base.SetVisible(visible);

            if (visible == true)
            {
                Initialize();
            }
        }

        public void OnClose()
        {
            // The selection is cleared before hiding, so the next click on any entry counts as a
            // new choice.
            m_eTwonState = eTownTypeCode.eNone;
            SetVisible(false);
        }

        /// <summary>
        /// Order matters here. Labels are filled first, then the window state is pushed, then the
        /// selection is reset, and then the markers are read from the current character data.
        /// </summary>
        public void Initialize()
        {
            InitializeText();
            EodStateManager.Get.InState(eStatePosition.TownMapWindow);

            m_eTwonState = eTownTypeCode.eNone;

            SetTownMapNotice();
        }

        private void InitializeText()
        {
            // Each label is blanked first and then given its localized text. If a lookup fails,
            // the label shows the lookup result rather than stale text.
            m_LabelTitle.text = string.Empty;
            m_LabelDescription.text = string.Empty;
            labelArbeitDesc.text = string.Empty;
            labelEnchantDesc.text = string.Empty;
            labelRankingDesc.text = string.Empty;
            labelGachaBoxDesc.text = string.Empty;
            labelPvPDesc.text = string.Empty;
            labelRaidDesc.text = string.Empty;
            labelTranscendentDungeonDesc.text = string.Empty;
            labelRandomDungeonDesc.text = string.Empty;
            labelNormalDungeonDesc.text = string.Empty;
            labelDailyDungeonDesc.text = string.Empty;
            labelWeeksDungeonDesc.text = string.Empty;
            labelChallengeDungeonDesc.text = string.Empty;

            m_LabelTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21017);
            m_LabelDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I15);
            labelArbeitDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21026);
            labelEnchantDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21027);
            labelRankingDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21028);
            labelGachaBoxDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21029);
            labelPvPDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21030);
            labelRaidDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21401);
            labelTranscendentDungeonDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21033);
            labelRandomDungeonDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21032);
            labelNormalDungeonDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21034);
            labelDailyDungeonDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21035);
            labelWeeksDungeonDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21036);
            labelChallengeDungeonDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I21339);
        }
        
        /// <summary>
        /// All four markers are hidden first and then shown one by one where the character's check
        /// returns true. If no character is found, all four stay hidden. Note that the
        /// daily-dungeon marker follows CheckWeeklyDungeonNotice.
        /// </summary>
        public void SetTownMapNotice()
        {
            NGUITools.SetActive(this.m_SpriteDailyDungeonCheck, false);
            NGUITools.SetActive(this.m_SpritePVPStageCheck, false);
            NGUITools.SetActive(this.m_SpriteRiftDungeonCheck, false);
            NGUITools.SetActive(this.m_SpriteTranscendentDungeonCheck, false);

            CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if(character != null)
            {
                if(character.CheckWeeklyDungeonNotice() == true)                NGUITools.SetActive(this.m_SpriteDailyDungeonCheck, true);
                if(character.CheckPvPDungeonNotice() == true)                   NGUITools.SetActive(this.m_SpritePVPStageCheck, true);
                if(character.CheckRiftDungeonNotice() == true)                  NGUITools.SetActive(this.m_SpriteRiftDungeonCheck, true);
                if(character.CheckTranscendenceDungeonNotice() == true)         NGUITools.SetActive(this.m_SpriteTranscendentDungeonCheck, true);
            }
        }

        /// <summary>
        /// Passed as the OK callback in OnClickPvP. SetText leaves the OutState flag on, so OnOK
        /// calls OutState once and this method calls it a second time.
        /// </summary>
        private void OnMessageOk()
        {
            EodStateManager.Get.OutState();
        }

        /// <summary>
        /// Pops the state before moving to a piece of content. Each handler calls this before
        /// changing TownState and sending its event.
        /// </summary>
        private void OnClickGoToBack()
        {
            EodStateManager.Get.OutState();
        }

        /// <summary>
        /// Back from the window closes it through OnClose, which clears the selection and hides the
        /// window.
        /// </summary>
        public void TownMapWindowBack()
        {
            OnClose();
        }

        public void OnClickArbeit()
        {
            // Apart from the multi-touch guard, this handler takes no action.
            if (Input.touchCount > 1)
            {
                return;
            }
        }

        public void OnClickEnchant()
        {
            if (Input.touchCount > 1)
            {
                return;
            }
        }

        public void OnClickRanking()
        {
            if (Input.touchCount > 1)
            {
                return;
            }
        }

        /// <summary>
        /// PvP requires level 15. For example, a level-14 character gets message I81 with
        /// OnMessageOk as its callback, while a level-15 character goes on to move. If the
        /// character lookup returns null, the level check is skipped and the move goes ahead.
        /// </summary>
        public void OnClickPvP()
        {
            if (Input.touchCount > 1)
            {
                return;
            }

            CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (character != null)
            {
                // OkMessageButton is pushed before the popup is shown, so the OutState done by
                // OnOK has a matching entry.
                if( character.Level < 15)
                {
                    // Ok버튼만 띄워주세요.
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I81), OnMessageOk, null, null);
                    return;
                }
            }

            // Because Initialize resets the selection each time the window opens, a second PvP
            // click in the same opening does nothing, while a click after reopening sends the
            // event again.
            if (m_eTwonState != eTownTypeCode.ePvP)
            {
                OnClickGoToBack();
                m_eTwonState = eTownTypeCode.ePvP;

                // The event goes to the player's own entity. The waypoint type chosen here decides
                // where the move leads.
                ContentsGo go = ContentsGo.Create();
                go.type = EodWayPoint.eType.PVP;

                EodEntityManager.Get.MyEntity.SendEvent(go);
            }
        }

        public void OnClickGuild()
        {
            if (Input.touchCount > 1)
            {
                return;
            }
        }

        /// <summary>
        /// The transcendent dungeon requires level 25 and shows message I199 otherwise. No callback
        /// is passed, so only the OutState inside OnOK undoes the pushed state.
        /// </summary>
        public void OnClickTranscendentDungeon()
        {
            if (Input.touchCount > 1)
            {
                return;
            }

            CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if(character != null)
            {
                if(character.Level < 25)
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I199), null, null, null);
                    return;
                }
            }


            if (TownState != eTownTypeCode.eTranscendentDungeon)
            {
                OnClickGoToBack();
                TownState = eTownTypeCode.eTranscendentDungeon;

                ContentsGo go = ContentsGo.Create();
                go.type = EodWayPoint.eType.TranscenedenceDungeon;

                EodEntityManager.Get.MyEntity.SendEvent(go);
            }
        }

        /// <summary>
        /// The rift dungeon's entry level comes from EodDataManager for EIGM_RIFT rather than a
        /// fixed number. If the character is below it, message I127 is shown. The selection is
        /// stored as eRiftDungeon and the waypoint is RiftDungeon.
        /// </summary>
        public void OnClickRandomDungeon()
        {
            if (Input.touchCount > 1)
            {
                return;
            }

            CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (character != null)
            {
                if (character.Level < EodDataManager.Get.GetDungeonEntryLevel(eInGameMode.EIGM_RIFT))
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I127), null, null, null);
                    return;
                }
            }

            if (m_eTwonState != eTownTypeCode.eRiftDungeon)
            {
                OnClickGoToBack();
                m_eTwonState = eTownTypeCode.eRiftDungeon;

                ContentsGo go = ContentsGo.Create();
                go.type = EodWayPoint.eType.RiftDungeon;

                EodEntityManager.Get.MyEntity.SendEvent(go);
            }
        }

        public void OnClickGachaBox()
        {
            if (Input.touchCount > 1)
            {
                return;
            }
        }

        /// <summary>
        /// The character comes from SelectedCharacter rather than a lookup by ID. Below level 10,
        /// message I306 is shown. Otherwise the selection becomes eWeeklyDungeon and the waypoint
        /// is WeeklyDungeon.
        /// </summary>
        public void OnClickDailyDungeon()
        {
            if (Input.touchCount > 1)
            {
                return;
            }

            CharacterInfo character = EodDataManager.Get.SelectedCharacter;

            if (character != null)
            {
                if (character.Level < 10)
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I306), null, null, null);
                    return;
                }
            }

            if (TownState != eTownTypeCode.eWeeklyDungeon)
            {
                OnClickGoToBack();
                TownState = eTownTypeCode.eWeeklyDungeon;

                ContentsGo go = ContentsGo.Create();
                go.type = EodWayPoint.eType.WeeklyDungeon;

                EodEntityManager.Get.MyEntity.SendEvent(go);
            }
        }

        public void OnClickWeeksDungeon()
        {
            if (Input.touchCount > 1)
            {
                return;
            }
        }

        /// <summary>
        /// There is no level gate here. The quest manager's IsProcessDungeonClear flag is cleared
        /// before the selection check, so it is reset even when the dungeon is already selected and
        /// no event is sent.
        /// </summary>
        public void OnClickDungeon()
        {
            if (Input.touchCount > 1)
            {
                return;
            }

            EodQuestManager.Get.IsProcessDungeonClear = false;

            if (TownState != eTownTypeCode.eDungeon)
            {
                OnClickGoToBack();
                TownState = eTownTypeCode.eDungeon;

                ContentsGo go = ContentsGo.Create();
                go.type = EodWayPoint.eType.Dungeon;

                EodEntityManager.Get.MyEntity.SendEvent(go);
            }
        }

        /// <summary>
        /// There is no multi-touch guard and no move. Every click pushes OkMessageButton and shows
        /// message I4 with an OK button only.
        /// </summary>
        public void OnClickChallengeDungeon()
        {
            // Ok버튼만 띄워주세요.
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I4), null, null, null);
        }

        /// <summary>
        /// The raid entry level comes from EodDataManager for EIGM_BOSS. Unlike the other gated
        /// handlers, the move sits inside the non-null branch, so a missing character means nothing
        /// happens at all.
        /// </summary>
        public void OnClickRaidDungeon()
        {
            if (Input.touchCount > 1)
            {
                return;
            }

            CharacterInfo character = EodDataManager.Get.SelectedCharacter;

            if (character != null)
            {
                // Below the entry level, message I377 is shown with no callback. At or above it,
                // the usual pop, select and send sequence runs, but only when the raid is not
                // already selected.
                if (character.Level < EodDataManager.Get.GetDungeonEntryLevel(eInGameMode.EIGM_BOSS))
                {
                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eInGameText.I377), null, null, null);
                }
                else
                {
                    if (TownState != eTownTypeCode.eRaidDungeon)
                    {
                        OnClickGoToBack();
                        TownState = eTownTypeCode.eRaidDungeon;

                        ContentsGo go = ContentsGo.Create();
                        go.type = EodWayPoint.eType.RaidDungeon;

                        EodEntityManager.Get.MyEntity.SendEvent(go);
                    }
                }
            }
        }
        #endregion
    }
