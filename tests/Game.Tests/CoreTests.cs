/*
 * Builds the GameManager hierarchy with one manager component per named child, then checks that
 * activating it sets up the static Get accessors and the StateManager link. It also checks that
 * the combat component accepts hits in both a single-player mode and the village network mode.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CoreTests
    {
        // Child objects of the GameManager object and their manager components, as the first scene holds them.
        static readonly string[] managers =
        {
            "GameDatascriptManager", "SceneManager", "UIManager", "SoundManager", "DataManager", "ChatServerManager",
            "RankServerManager", "NetworkCommon", "ResourceManager", "BundleDownloadManager", "CdnDownManager",
            "DeepLinkManager", "GameSettings", "InputManager", "EntityManager", "EffectManager", "ProjectileManager",
            "PhysicsManager", "StateManager", "PathManager", "NetworkManager", "NetReceveManager", "PartyClientManager",
            "OccupationManager", "RegistManager", "LogManager", "CameraEffectManager", "TutorialManager",
            "QuestManager", "ContinuousBattleManager", "AntiHack",
        };

        static GameObject BuildGameManager()
        {
            var root = new GameObject(EodGameManager.GameObjectName.Owner);
            // The root stays inactive while children and components are added, so every manager is
            // already in place when SetActive(true) below activates the whole tree.
            root.SetActive(false);
            foreach (string name in managers)
            {
                var child = new GameObject(name);
                child.transform.SetParent(root.transform, false);
                // The component type is looked up in the game assembly as Eod plus the child's
                // name; GetType with true throws if no such type exists, so a renamed manager
                // fails here rather than at an assertion.
                child.AddComponent(typeof(EodGameManager).Assembly.GetType("Eod" + name, true));
            }
            // Awake applies LogBuildMode to the engine log; keep the log on for the other tests.
            root.AddComponent<EodGameManager>().LogBuildMode = UnityEngine.Debug.logger.logEnabled;
            root.SetActive(true);
            return root;
        }

        [Fact]
        public void InitializeJoinsTheManagerOfEachNamedChild()
        {
            var root = BuildGameManager();

            Assert.Same(root.GetComponent<EodGameManager>(), EodGameManager.Get);
            Assert.Same(root.transform.FindChild("EntityManager").GetComponent<EodEntityManager>(), EodEntityManager.Get);
            Assert.Same(root.transform.FindChild("SceneManager").GetComponent<EodSceneManager>(), EodSceneManager.Get);
            Assert.Same(root.transform.FindChild("StateManager").GetComponent<EodStateManager>(), EodGameManager.Get.StateManager);
        }

        [Fact]
        public void CombatComponentAppliesEveryHitOutsideNetworkPlay()
        {
            BuildGameManager();
            var holder = new GameObject("Entity");
            holder.SetActive(false);
            var combat = holder.AddComponent<EodEntityCombatComponent>();

            // Both a single-player mode and a network village mode must pass the damage check,
            // here with a null argument.
            EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eSingle_Normal;
            Assert.True(combat.IsDamageCheck(null));
            EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eNetVillage;
            Assert.True(combat.IsDamageCheck(null));
        }
    }
}
