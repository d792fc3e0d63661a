/*
 * Creates, tears down and switches scenes, and holds state that the rest of the game reads through
 * Get. LoadScene records the requested scene type and in-game mode, shows the Loading UI and
 * resets pause, camera shake and input state. It then calls Clear, which destroys the current
 * scene and empties the projectile, HUD, UI, effect, entity and resource managers, before
 * CreateScene builds the new scene under this object's transform. During play it tracks monster
 * clear groups: CheckClearMonsters removes reported indexes, and CreateBossMonster registers a
 * one-entry group for the boss it spawns. It also stores per-scene ambient light colors and the
 * UI, tutorial, auto-button and network modes.
 */
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TableEnum = PelveBex.EvilOfDarkness.TableEnum;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

//------------------------------------------------------------------
// 씬 매니저
//------------------------------------------------------------------
public sealed class EodSceneManager : MonoBehaviour
{
    public static class GameObjectName
    {
        public const string Owner = "SceneManager";
    }

    /// <summary>
    /// Not a cached singleton: each access goes through EodGameManager.Get, so it only works once
    /// the game manager exists and has its SceneManager assigned.
    /// </summary>
    public static EodSceneManager Get
    {
        get { return EodGameManager.Get.SceneManager; }
    }

    //---------------------------------
    // 멤버 변수
    //---------------------------------

    [SerializeField]
    private List<MonsterClearGroup> lstClearMonsterGroup = null;              //현재 던지온 안에 있는 스폰 그룹의 클리어 몬스터들
    [SerializeField]
    private bool UseDungeon = false;
    [SerializeField]
    public TableEnum.eInGameMode m_eInGameMode;

    [HideInInspector]
    public bool isLoadingComplete = false;

    public eChallengeType m_eChallengeType = eChallengeType.eNone;

    [HideInInspector]
    public List<IEnumerator> additionalTasks = new List<IEnumerator>();

    TableEnum.eNowSceneUIState m_eUISceneState;
    public TableEnum.eNowSceneUIState eNowSceneUIState
    {
        get { return m_eUISceneState; }
        set { m_eUISceneState = value; }
    }

    private Vector3 lastlobbyposition = Vector3.zero;
    public Vector3 LastLobbyPositon
    {
        get { return lastlobbyposition; }
        set { lastlobbyposition = value; }
    }

    private Transform cachedTransform;
    EodSceneBase currentScene;

    Type newSceneType = Type.Intro;

    public int m_progressTutorialCode;

    bool m_bAutoBtnUse = false;
    public bool AutoButtonUseState
    {
        get { return m_bAutoBtnUse; }
        set { m_bAutoBtnUse = value; }
    }

    public ENetworkGameMode m_eNetworkGameMode;
    public ENetworkGameMode NetworkGameMode
    {
        get { return m_eNetworkGameMode; }
        set { m_eNetworkGameMode = value; }
    }

    /// <summary>
    /// Keyed by scene type and filled only through SetAmbientLightColor; scene types never set read
    /// back as black.
    /// </summary>
    Dictionary<Type, Color> ambientLightColors = new Dictionary<Type, Color>();

    void Awake()
    {
        // Cached so that CreateScene can pass it as the parent to each scene class's Create.
        cachedTransform = transform;
    }

    /// <summary>
    /// Does nothing when no scene exists, so the first LoadScene skips teardown. DestroyRes reads
    /// currentScene.SceneType, so it must run before currentScene is nulled. The resource manager
    /// is cleared last, after the managers that use its resources.
    /// </summary>
    public void Clear()
    {
        if (currentScene != null)
        {
            DestroyRes();
            Destroy(currentScene.gameObject);
            currentScene = null;

            EodProjectileManager.Get.Clear();
            EodHUDDamageManager.Get.Clear();
            EodHUDHPGaugeManager.Get.ClearGage();
            EodHUDHP2dNavyManager.Get.ClearGage();
            EodUIManager.Get.Clear();
            EodEffectManager.Get.Clear();
            EodEntityManager.Get.Clear();

            EodResourceManager.Get.Clear();
        }
    }

    void DestroyRes()
    {
        // The Logo type and any unlisted type have no case here, so loading away from them skips
        // DestroyRes.
        switch (currentScene.SceneType)
        {
            case Type.Intro:
                EodResourceManager.Get.DestroyRes();
                break;
            case Type.CharacterSelect:
                EodResourceManager.Get.DestroyRes();
                break;
            case Type.Login:
                EodResourceManager.Get.DestroyRes();
                break;
            case Type.Lobby:
                EodResourceManager.Get.DestroyRes();
                break;
            case Type.GamePlay:
                EodResourceManager.Get.DestroyRes();
                break;
        }
    }

    public void SetUseDungeon(bool bUse = false) { UseDungeon = bUse; }
    public bool IsUseDungeon() { return UseDungeon; }

    /// <summary>
    /// The -1 is overwritten at once, so the stored value is always nCode.
    /// </summary>
    public void SetProgressTutorialState(int nCode)
    {
        m_progressTutorialCode = -1;
        m_progressTutorialCode = nCode;
    }

    //-------------------------------------------------------------
    // 씬을 로딩한다.
    //-------------------------------------------------------------
    public void LoadScene(TableEnum.Type sceneType, eInGameMode eInGameMode = eInGameMode.Normal)
    {
        newSceneType = sceneType;
        m_eInGameMode = eInGameMode;

        // The Loading UI is shown before teardown, so it stays up while the old scene is destroyed
        // and the new one is created.
        EodUIManager.Get.SetVisible("Loading", true);
        //@{ 2015/06/24 : 메뉴로 나갈 때 이전 부활방지. 
        EodEntityManager.Get.PauseState = false;
        //@}

        //@{ 2016/02/18 : 메뉴 이동시 흔들림 방지.
        EodCamera.Get.CameraShaking = false;
        EodCamera.Get.OldContinueShake = false;

        EodCamera.Get.SetTimeControlBlue(false);

        EodInputManager.Get.InitInpuStop();
        //@}

        Clear();

        // Runs after Clear, so objects the managers just let go can be collected before the new
        // scene allocates.
        System.GC.Collect();

        currentScene = CreateScene(sceneType);
        if (currentScene == null)
        {
            return;
        }
    }

    /// <summary>
    /// AddClearMonsterInfo does not check for null, so call this first whenever the serialized list
    /// may be missing.
    /// </summary>
    public void InitClearMonsterGroupInfo()
    {
        if (lstClearMonsterGroup == null)
        {
            lstClearMonsterGroup = new List<MonsterClearGroup>();
        }
        lstClearMonsterGroup.Clear();
    }

    public void AddClearMonsterInfo(MonsterClearGroup monsterClearGroup)
    {
        lstClearMonsterGroup.Add(monsterClearGroup);
    }

    /// <summary>
    /// For each group, removes the first index equal to nIndex and then leaves that group's inner
    /// loop. The break matters: continuing the foreach after Remove would throw. One call can
    /// remove the index from several groups. Example: a group [3,5] becomes [3] after
    /// CheckClearMonsters(5). After CheckClearMonsters(3) it is empty, so spawn groups are reset
    /// and ActiveForceDie is called with the player's entity. Emptied groups stay in the list.
    /// </summary>
    public void CheckClearMonsters(int nIndex)
    {
        if (lstClearMonsterGroup == null || lstClearMonsterGroup.Count <= 0)
        {
            return;
        }

        foreach (var iterGroup in lstClearMonsterGroup)
        {
            foreach (var iterIndex in iterGroup.lstClearMonsterIndexs)
            {
                if (iterIndex == nIndex)
                {
                    iterGroup.lstClearMonsterIndexs.Remove(iterIndex);
                    if (iterGroup.lstClearMonsterIndexs.Count == 0 &&
                        Get.CurrentScene.GetMyEntity() != null)
                    {
                        Get.CurrentScene.AllMonsterGenGroupReset();
                        EodEntityManager.Get.ActiveForceDie(Get.CurrentScene.GetMyEntity());
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns at once if the entity manager already holds an entity under the key that
    /// GetNextMonsterEntityKey returns.
    /// </summary>
    public void CreateBossMonster(bool bNetData, Vector3 vPos = new Vector3())
    {
        var lastEntity = EodEntityManager.Get.GetKeyEntity(EodEntityManager.Get.GetNextMonsterEntityKey());
        if (lastEntity != null)
        {
            return;
        }

        // This is the same reset and ActiveForceDie call that CheckClearMonsters makes when a
        // group empties, done before the boss appears.
        Get.CurrentScene.AllMonsterGenGroupReset();
        EodEntityManager.Get.ActiveForceDie(Get.CurrentScene.GetMyEntity());

        var lastMonsterData = Get.CurrentScene.GetMap().BossMonsterGenData;
        if (lastMonsterData != null)
        {
            MonsterClearGroup monsterClearGroup = new MonsterClearGroup();
            int nBossMonsterClearIndex = 1000000;
            lastMonsterData.useMonsterClear = true;
            monsterClearGroup.lstClearMonsterIndexs.Add(nBossMonsterClearIndex);
            AddClearMonsterInfo(monsterClearGroup);

            Monster bossTable = EodGameDatascriptManager.Get.MonsterTable.GetData(lastMonsterData.gtc);
            CharacterInfo bossInfo = MakeBossMonsterInfo(lastMonsterData.gtc);

            // The stage's monster level is passed through the spawn data's GetLevel to get the
            // boss's level.
            int level = PelveBex.EvilOfDarkness.Client.Stage.Singleton.GetMonsterLevel();
            bossInfo.Level = lastMonsterData.GetLevel(level);

            EodEntity boss;
            boss = EntityBuilder.CreateMonster(null, bossInfo, bossTable, EodEntity.eForce.Red);
            boss.eGrade = bossTable.monsterGradeType;

            // The localized name is resolved after CreateMonster, so bossInfo.Name is filled only
            // after the entity is built; the GameObject name is then copied from it.
            bossInfo.Name = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(bossTable.nameTextKey);
            boss.name = bossInfo.Name;

            boss.monstercleargroupindex = nBossMonsterClearIndex;

            // For a local spawn the map picks a position near the player's entity. For network
            // data the given vPos is used as is.
            if (bNetData == false)
            {                
                boss.Position = Get.CurrentScene.GetMap().GetNearBossCreatePosition(Get.CurrentScene.GetMyEntity());
            }
            else
            {
                boss.Position = vPos;
            }

            boss.RotateToTarget(Get.CurrentScene.GetMyEntity());
            boss.SetCameraEnterFocus(false);
            boss.ActivateEntityState(EodEntity.eState.Spawn);

            var BossAppear = EodUIManager.Get.GenerateUIUnit("BossAppear", null) as EodUILastMonster;
            BossAppear.SetVisible(true);

            // Only a local spawn in eMulty_Transcendence mode sends the key and position to the
            // party, so a boss built from received data is not broadcast again.
            if (Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence &&
                bNetData == false)
            {
                EodPartyClientManager.Get.SendNetBossCreate(boss._EntityKey, boss.Position);
            }
        }
    }

    /// <summary>
    /// Builds a bare character: fixed InstanceID, zero experience, empty equipment and item lists,
    /// no class. PlayerDataGenerator then fills in default skills for the given type code.
    /// </summary>
    public CharacterInfo MakeBossMonsterInfo(int gtc)
    {
        CharacterInfo characterInfo = new CharacterInfo();

        characterInfo.InstanceID = 1000000;
        characterInfo.GeneralTypeCode = gtc;
        characterInfo.Experience = 0;
        characterInfo.EquipItems = new List<ulong>();
        characterInfo.ItemRack = new List<ItemInfo>();
        characterInfo.ClassType = eClass.None;

        PlayerDataGenerator.MakeDefaultSkills(characterInfo, gtc, false);

        return characterInfo;
    }

    // setup begin.

    //---------------------------------------------------------------------
    // Ambient Light
    //---------------------------------------------------------------------
    public Color GetAmbientLightColor(Type sceneType)
    {
        // Returns black for a missing key; use ExistAmbientLightColor to tell an unset type from
        // one explicitly set to black.
        if (ambientLightColors.ContainsKey(sceneType) == false)
        {
            return Color.black;
        }

        return ambientLightColors[sceneType];
    }

    /// <summary>
    /// Adds the color on the first call for a type and overwrites it on later calls.
    /// </summary>
    public void SetAmbientLightColor(Type sceneType, Color color)
    {
        if (ambientLightColors.ContainsKey(sceneType) == false)
        {
            ambientLightColors.Add(sceneType, color);
        }
        else
        {
            ambientLightColors[sceneType] = color;
        }
    }

    public bool ExistAmbientLightColor(Type sceneType)
    {
        return ambientLightColors.ContainsKey(sceneType);
    }
    // setup end.

    // properties begin.
    //----------------------------------------
    // properties
    //----------------------------------------
    public EodSceneBase CurrentScene
    {
        get { return currentScene; }
    }
    // properties end.

    EodSceneBase CreateScene(Type sceneType)
    {
        // Maps each scene type to its scene class's Create under cachedTransform. It then stamps
        // SceneType on the result, which DestroyRes reads when the scene is later cleared.
        EodSceneBase scene = null;
        switch (sceneType)
        {
            case Type.Logo:
                scene = EodSceneLogo.Create(cachedTransform);
                break;
            case Type.Intro:
                scene = EodSceneIntro.Create(cachedTransform);
                break;
            case Type.Login:
                scene = EodSceneLogin.Create(cachedTransform);
                break;
            case Type.CharacterSelect:
                scene = EodSceneCharacterSelect.Create(cachedTransform);
                break;
            case Type.Lobby:
                scene = EodSceneLobby.Create(cachedTransform);
                break;
            case Type.GamePlay:
                scene = EodSceneGamePlay.Create(cachedTransform);
                break;
            default:
                break;
        }
        scene.SceneType = sceneType;
        return scene;
    }

    /// <summary>
    /// Reads the currently selected character and returns its count of worth items of type
    /// ExtraEntry. Returns 0 when no info exists for the selected ID.
    /// </summary>
    public int GetEntryCostCount()
    {
        int nCost = 0;

        CharacterInfo lastCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (lastCharacterInfo != null)
        {
            nCost = lastCharacterInfo.GetWorthesItemCount(eEquipType.ExtraEntry);
        }
        else
        {

        }

        return nCost;
    }

}
