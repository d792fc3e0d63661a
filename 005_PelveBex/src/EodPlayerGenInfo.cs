/*
 * A scene component that builds player entities around its own position for guild war, 4-vs-4
 * guild battle, PvP and guardian raid modes. Each Create method reads rosters from EodDataManager
 * and creates entities through EntityBuilder. It registers them with the current scene, stores
 * most of them in players and shows their icons through the "GuildBattle" UI unit. Activate later
 * walks that list. It places every entity except the scene's own entity at a land position near
 * this generator, spawns it and turns on AI for guild and PvP followers. Awake must run first,
 * because cachedTransform is only set there and CreateGuardianRaidPlayer and Activate both read
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class EodPlayerGenInfo : MonoBehaviour {
    public string generatorName = string.Empty;
    public int index;
    /// <summary>
    /// Spawn radius used by GetRandomLandPosition and RandomSpawnningPosition. Activate sets it to
    /// zero in Dungeon_Total_Boss mode, and it stays zero for later calls.
    /// </summary>
    public float radius;
    public float gizmoRadius = 3.0f;
    public float m_fGizmoAlpha = 0.4f;

    /// <summary>
    /// Null until Awake assigns it.
    /// </summary>
    private Transform cachedTransform;

    // 캐릭터 여러명을 생성해줄 리스트.
    List<EodEntity> players = new List<EodEntity>();
    /// <summary>
    /// Every Create method overwrites this, so 10 is only the initial value.
    /// </summary>
    public int teamUseCount = 10;
    /// <summary>
    /// In the code shown, this only picks the gizmo colour.
    /// </summary>
    public EodEntity.eForce m_eTeamForce = EodEntity.eForce.Red;

    /// <summary>
    /// nGenIndex 0 builds the blue side, with the scene's own entity in slot 0 and guild members in
    /// slots 1 and up. nGenIndex 1 builds the red enemy side. Any other value still computes the
    /// count and generates the UI unit, but creates no entities. players is not cleared first, so
    /// repeated calls add to the list.
    /// </summary>
    public void CreatePlayers(int nGenIndex) {
        //팀원 숫자 얻기
        teamUseCount = (nGenIndex == 0) ? EodDataManager.Get.GetGuildWarMemberList().Count + 1 : EodDataManager.Get.GetGuildWarEnemyList().Count; // 팀원숫자 얻고 자신 포함이니 +1

        // An empty enemy list becomes one slot here, so the loop still asks for enemy index 0.
        if (teamUseCount < 1) teamUseCount = 1;       // 최소 1명
        if (teamUseCount > 10) teamUseCount = 10;       // 최대 10명

        // 길드 아이콘 보여주기
        EodUIGuildBattle uiGuildBattle = EodUIManager.Get.GenerateUIUnit("GuildBattle") as EodUIGuildBattle;

        switch (nGenIndex) {
            case 0: // Player 팀(나포함)
                    {
                        for (int i = 0; i < teamUseCount; i++) {
                            PelveBex.EvilOfDarkness.GameDatascript.Character gameChar = null;
                            // Slot 0 is the existing own entity. It is not created, not added to
                            // players and not passed to AddGuildFailedFunc; only its icon and slot
                            // index are set.
                            if (i == 0) {
                                gameChar = EodGameDatascriptManager.Get.CharacterTable.GetData(EodSceneManager.Get.CurrentScene.GetMyEntity().TypeCode);
                                EodSceneManager.Get.CurrentScene.GetMyEntity().GuildSlotIndex = i;
                            }
                            else {
                                // Slot i maps to member i - 1 because slot 0 is taken by the own
                                // entity, so slot 1 reads member 0.
                                var charInfo = EodDataManager.Get.GetGuildWarMemberIndex(i - 1); //멤버 idx, 자신을 제외하고

                                var guildPlayer = PelveBex.EvilOfDarkness.Client.EntityBuilder.CreateGuildGamePlayer(charInfo, EodEntity.eForce.Blue);
                                EodSceneManager.Get.CurrentScene.AddGuildFailedFunc(guildPlayer);

                                players.Add(guildPlayer);

                                gameChar = EodGameDatascriptManager.Get.CharacterTable.GetData(charInfo.GeneralTypeCode);
                                guildPlayer.GuildSlotIndex = i;
                            }

                            // The entity is created even when the table has no entry; only its
                            // icon is skipped.
                            if (gameChar != null) {
                                uiGuildBattle.SetBlueTeamInfo(gameChar, i);
                            }
                        }
                    }
                    break;

            case 1: // Enemy 팀
                    {
                        for (int i = 0; i < teamUseCount; i++) {
                            // Enemy slots map straight to enemy indices because no own entity sits
                            // in this team.
                            PelveBex.EvilOfDarkness.Data.CharacterInfo charInfo = EodDataManager.Get.GetGuildWarEnemyIndex(i);
                            EodEntity guildPlayer = PelveBex.EvilOfDarkness.Client.EntityBuilder.CreateGuildGamePlayer(charInfo, EodEntity.eForce.Red);
                            players.Add(guildPlayer);
                            EodSceneManager.Get.CurrentScene.AddGuildFailedFunc(guildPlayer);

                            PelveBex.EvilOfDarkness.GameDatascript.Character gameChar = null;
                            gameChar = EodGameDatascriptManager.Get.CharacterTable.GetData(charInfo.GeneralTypeCode);

                            if (gameChar != null) {
                                //상대팀 UI 만들어 주기
                                uiGuildBattle.SetRedTeamInfo(gameChar, i);
                                // Here the slot index is set only when the table lookup succeeds,
                                // unlike the blue branch.
                                guildPlayer.GuildSlotIndex = i;
                            }
                        }
                    }
                    break;
        }
    }

    //길드전 4vs4 한판만
    public void Create4Vs4Players(int nGenIndex) {
        players.ForEach(player => {
            if (player != null) {
                player.ReleaseEntity();
            }
        });
        // Clearing after the release keeps released entities from being positioned by a later
        // Activate.
        players.Clear();

        //팀원 숫자 얻기
        teamUseCount = (nGenIndex == 0) ? EodDataManager.Get.GetGuildWarMemberList().Count + 1 : EodDataManager.Get.GetGuildWarEnemyList().Count; // 팀원숫자 얻고 자신 포함이니 +1

        if (teamUseCount < 1) teamUseCount = 1;       // 최소 1명
        if (teamUseCount > 4) teamUseCount = 4;       // 최대 4명

        // 길드 아이콘 보여주기
        EodUIGuildBattle uiGuildBattle = EodUIManager.Get.GenerateUIUnit("GuildBattle") as EodUIGuildBattle;

        switch (nGenIndex) {
            case 0: // Player 팀(나포함 4명)
                    {
                        for (int i = 0; i < teamUseCount; i++) {
                            PelveBex.EvilOfDarkness.GameDatascript.Character gameChar = null;
                            if (i == 0) {
                                // This direct cast throws if the current scene is not an
                                // EodSceneGamePlay.
                                EodSceneGamePlay sceneGame = (EodSceneGamePlay)EodSceneManager.Get.CurrentScene;
                                EodEntity myEntity = sceneGame.GetMyEntity();

                                // 2라운드 때는 내가 플레이하던 캐릭터 대신 내 다른 캐릭터로 진행하도록 합니다.
                                if (sceneGame.NowGuild4v4Round > 1) {
                                    // From round 2 on, a new entity is built from the selected
                                    // character. The scene is told to use it before it is spawned.
                                    PelveBex.EvilOfDarkness.Data.CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                                    myEntity = PelveBex.EvilOfDarkness.Client.EntityBuilder.CreateGuildGamePlayer(charInfo, EodEntity.eForce.Blue);

                                    EodSceneManager.Get.CurrentScene.ChangeMyEntity(myEntity);
                                    myEntity.ActivateEntityState(EodEntity.eState.Spawn);
                                }

                                gameChar = EodGameDatascriptManager.Get.CharacterTable.GetData(myEntity.TypeCode);
                                myEntity.GuildSlotIndex = i;
                                // The own entity is registered for failure here, which
                                // CreatePlayers does not do.
                                EodSceneManager.Get.CurrentScene.AddGuildFailedFunc(myEntity);
                                players.Add(myEntity);
                            }
                            else {
                                var charInfo = EodDataManager.Get.GetGuildWarMemberIndex(i - 1); //멤버 idx, 자신을 제외하고

                                var guildPlayer = PelveBex.EvilOfDarkness.Client.EntityBuilder.CreateGuildGamePlayer(charInfo, EodEntity.eForce.Blue);
                                EodSceneManager.Get.CurrentScene.AddGuildFailedFunc(guildPlayer);

                                players.Add(guildPlayer);

                                gameChar = EodGameDatascriptManager.Get.CharacterTable.GetData(charInfo.GeneralTypeCode);
                                guildPlayer.GuildSlotIndex = i;
                            }

                            if (gameChar != null) {
                                uiGuildBattle.SetBlueTeamInfo(gameChar, i);
                            }
                        }
                    }
                    break;

            case 1: // Enemy 팀(최대 4명)
                    {
                        for (int i = 0; i < teamUseCount; i++) {
                            PelveBex.EvilOfDarkness.Data.CharacterInfo charInfo = EodDataManager.Get.GetGuildWarEnemyIndex(i);
                            EodEntity guildPlayer = PelveBex.EvilOfDarkness.Client.EntityBuilder.CreateGuildGamePlayer(charInfo, EodEntity.eForce.Red);
                            players.Add(guildPlayer);
                            EodSceneManager.Get.CurrentScene.AddGuildFailedFunc(guildPlayer);

                            PelveBex.EvilOfDarkness.GameDatascript.Character gameChar = null;
                            gameChar = EodGameDatascriptManager.Get.CharacterTable.GetData(charInfo.GeneralTypeCode);

                            if (gameChar != null) {
                                //상대팀 UI 만들어 주기
                                uiGuildBattle.SetRedTeamInfo(gameChar, i);
                                guildPlayer.GuildSlotIndex = i;
                            }
                        }
                    }
                    break;
        }
    }

    /// <summary>
    /// PVP 준비 단계.
    /// </summary>
    /// <param name="nGenIndex"></param>
    /// <param name="teamcount"></param>
    public void CreatePVPStagePlayer(int nGenIndex, int teamcount) {
        teamUseCount = teamcount;
        // The count always ends at 1, whatever teamcount is.
        teamUseCount = 1;

        // 길드 아이콘 보여주기
        EodUIGuildBattle uiGuildBattle = EodUIManager.Get.GenerateUIUnit("GuildBattle") as EodUIGuildBattle;
        switch (nGenIndex) {
            case 0: // Player 팀
                    {
                        {
                            PelveBex.EvilOfDarkness.GameDatascript.Character gameChar = null;
                            gameChar = EodGameDatascriptManager.Get.CharacterTable.GetData(EodSceneManager.Get.CurrentScene.GetMyEntity().TypeCode);
                            // Nothing is added to players for side 0, so Activate does not touch
                            // the own entity from this path.
                            EodSceneManager.Get.CurrentScene.GetMyEntity().GuildSlotIndex = 0;

                            if (gameChar != null) {
                                // 캐릭터 아이콘 뿌려주기.
                                uiGuildBattle.SetBlueTeamInfo(gameChar, 0);
                            }
                        }
                    }
                    break;

            case 1: // Enemy 팀
                    {
                        // With no opponent the method returns here. The UI unit has already been
                        // generated, but no entity is made.
                        if (EodDataManager.Get.GetPvPUerCharacter() == null) {
                            return; // 일단 pass ㅠㅠ
                        }
                        else {
                            var charInfo = EodDataManager.Get.GetPvPUerCharacter();
                            EodEntity guildPlayer = PelveBex.EvilOfDarkness.Client.EntityBuilder.CreatePvPGamePlayer(charInfo, EodEntity.eForce.Red);
                            players.Add(guildPlayer);
                            // The opponent goes through PvP-specific registration and is also
                            // handed to the scene via SetPvPEntity.
                            EodSceneManager.Get.CurrentScene.PvPEnemyFailedFunc(guildPlayer);

                            PelveBex.EvilOfDarkness.GameDatascript.Character gameChar = null;
                            gameChar = EodGameDatascriptManager.Get.CharacterTable.GetData(charInfo.GeneralTypeCode);
                            EodSceneManager.Get.CurrentScene.SetPvPEntity(guildPlayer);
                            if (gameChar != null) {
                                //상대팀 UI 만들어 주기
                                uiGuildBattle.SetRedTeamInfo(gameChar, 0);
                                guildPlayer.GuildSlotIndex = 0;
                            }
                        }
                    }
                    break;
        }
    }

    /// <summary>
    /// Spawns the raid friend for this index right away and turns on its AI. The entity is not
    /// stored in players, so Activate does not move it.
    /// </summary>
    public void CreateGuardianRaidPlayer(int nGenIndex) {
        PelveBex.EvilOfDarkness.Data.CharacterInfo charInfo = EodDataManager.Get.GetGuardianRaidFriendIndex(nGenIndex);
        // A null entry leaves this generator empty.
        if (charInfo == null) return; // 몬스터 무시

        EodEntity guardianRaidPlayer = PelveBex.EvilOfDarkness.Client.EntityBuilder.CreateFriendGamePlayer(charInfo, EodEntity.eForce.Blue);
        // cachedTransform is only valid after Awake.
        guardianRaidPlayer.Position = GetRandomLandPosition(cachedTransform, radius);
        // The friend takes the generator's local rotation as its facing.
        guardianRaidPlayer.RotateToEulerAngles(transform.localRotation.eulerAngles);
        guardianRaidPlayer.ActivateEntityState(EodEntity.eState.Spawn);

        guardianRaidPlayer.UseAI(true, 2, true);
    }

    /// <summary>
    /// The parameters hide the fields of the same name. onUnitSphere * radius with y zeroed gives a
    /// horizontal offset of length 0 to radius, for example radius 5 gives up to 5 units from the
    /// centre.
    /// </summary>
    public Vector3 GetRandomLandPosition(Transform cachedTransform, float radius) {
        // Up to 10 tries to land the offset on ground. After that it falls back to the land
        // position under the centre.
        for (int i = 0; i < 10; i++) {
            Vector3 point = UnityEngine.Random.onUnitSphere * radius;
            point.y = 0;
            point += cachedTransform.position;

            if (EodMap.TryGetLandPosition(ref point)) { return point; }
        }
        return EodMap.GetLandPosition(cachedTransform.position);
    }

    /// <summary>
    /// Uses the trigger's own GetRandomLandPosition with this generator's transform and radius. An
    /// empty players list does nothing, including leaving radius unchanged.
    /// </summary>
    public void Activate(EodTrigger pTrigger) {
        players.ForEach(player => {
            if (EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.Dungeon_Total_Boss) {
                radius = 0.0f;
            }

            // The own entity keeps its place and state but can still get AI below.
            if (player != EodSceneManager.Get.CurrentScene.GetMyEntity()) {
                player.Position = pTrigger.GetRandomLandPosition(cachedTransform, radius);

                player.ActivateEntityState(EodEntity.eState.Spawn);
            }

            // ePvPUser and eGuild players get the same UseAI call; any other follow type is left
            // without one.
            if (player.PlayerFollowType == EPlayerFollowType.ePvPUser) {
                player.UseAI(true, 2, false);
            }
            else if (player.PlayerFollowType == EPlayerFollowType.eGuild) {
                player.UseAI(true, 2, false);
            }
        });
    }
    private void Awake() {
        cachedTransform = this.transform;
    }

    /// <summary>
    /// Picks a point in a square of side 2 * radius on x and z around the live transform, with no
    /// check for land.
    /// </summary>
    public Vector3 RandomSpawnningPosition {
        get {
            float x = Random.Range(-radius, radius);
            float z = Random.Range(-radius, radius);
            return this.transform.position + new Vector3(x, 0.0f, z);
        }
    }

    /// <summary>
    /// Any force other than Blue or Red draws in gray, all at m_fGizmoAlpha.
    /// </summary>
    private void OnDrawGizmos() {
        Color defaultColor = Color.gray;
        defaultColor.a = m_fGizmoAlpha;

        switch (m_eTeamForce) {
            case EodEntity.eForce.Blue:
                defaultColor = Color.blue;
                defaultColor.a = m_fGizmoAlpha;
                break;
            case EodEntity.eForce.Red:
                defaultColor = Color.red;
                defaultColor.a = m_fGizmoAlpha;
                break;
        }

        Gizmos.color = defaultColor;
        Gizmos.DrawSphere(this.transform.position, gizmoRadius);
    }
}
