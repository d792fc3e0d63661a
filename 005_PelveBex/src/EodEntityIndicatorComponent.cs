/*
 * Drives two arrow objects parented to the entity: a path arrow toward the path destination and an
 * enemy arrow toward the nearest enemy. Both start hidden, and nothing updates until OnGameStarted
 * arrives. After that, each frame advances the path check and shows at most one arrow: the enemy
 * arrow while enemies remain, otherwise the path arrow in wave, PVF and PVP modes. Updates stop
 * once no enemies remain and the path has ended.
 */
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness.Define;
using UnityEngine;
using TableEnum = PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodEntityIndicatorComponent : EodEntityComponent
{
    private GameObject pathIndicator;
    private GameObject enemyIndicator;
    private EodSceneGamePlay scene;
    private bool _IsStarted = false;

    protected override void Awake()
    {
        base.Awake();

        if (EodSceneManager.Get.CurrentScene is EodSceneGamePlay)
        {
            scene = EodSceneManager.Get.CurrentScene as EodSceneGamePlay;
        }

        eventManager.Register<OnGameStarted>(OnGameStarted);
        LoadIndicators();
    }

    protected override void OnDestroy()
    {
        eventManager.Unregister<OnGameStarted>(OnGameStarted);

        base.OnDestroy();
    }

    private void LoadIndicators()
    {
        // Both objects are loaded once in Awake and hidden; the other methods assume they exist.
        pathIndicator = EodResourceManager.Get.LoadGameData("GameData/Effect/Indicator/PathIndicator", 0);
        pathIndicator.transform.parent = entity.transform;
        pathIndicator.SetActive(false);

        enemyIndicator = EodResourceManager.Get.LoadGameData("GameData/Effect/Indicator/EnemyIndicator", 0);
        enemyIndicator.transform.parent = entity.transform;
        enemyIndicator.SetActive(false);
    }

    private void OnGameStarted(OnGameStarted entityEvent)
    {
        _IsStarted = true;
    }

    private void Update()
    {
        if (_IsStarted == false)
        {
            return;
        }

        UpdateState();
    }

    private void UpdateState()
    {
        EodPathManager.Get.CheckPathNode(entity);

        bool isNoEnemy = EodEntityManager.Get.GetEnemyCount(entity.ForceType) == 0;
        if (isNoEnemy)
        {
            SetActiveEnemyIndicator(false);
            
            if (EodPathManager.Get.IsPathEnd)
            {
                // Clearing the flag stops Update from calling UpdateState until another
                // OnGameStarted event arrives.
                _IsStarted = false;

                SetActivePathIndicator(false);
                SetActiveEnemyIndicator(false);
                
                return;
            }

            // In other modes the path arrow is neither shown nor turned here.
            switch (EodSceneManager.Get.m_eInGameMode)
            {
                case TableEnum.eInGameMode.PVF1_MODE:
                case TableEnum.eInGameMode.WAVE_MODE:
                case TableEnum.eInGameMode.PVF2_MODE:
                case TableEnum.eInGameMode.PVP_MODE:
                    {
                        Vector3 destination = EodPathManager.Get.Destination;
                        UpdatePathIndicator(destination);
                    }
                    break;
            }
        }
        else
        {
            SetActivePathIndicator(false);

            EodEntity enemy = EodEntityManager.Get.GetNearestEnemy(entity, 0);
            UpdateEnemyIndicator(enemy);
        }
    }

    private void UpdatePathIndicator(Vector3 destination)
    {
        SetActivePathIndicator(true);

        // The direction is flattened to the XZ plane; when the target is straight above or below,
        // or at the same spot, it normalizes to zero and the arrow keeps its previous heading.
        Vector3 dir = destination - entity.Position;
        dir.y = 0.0f;
        dir.Normalize();

        if (dir != Vector3.zero)
        {
            pathIndicator.transform.forward = dir;
        }
    }

    private void UpdateEnemyIndicator(EodEntity enemy)
    {
        Vector3 dir = enemy.Position - entity.Position;
        float distance = dir.magnitude;

        // The enemy arrow hides once the enemy is within enemyIndicatorDistance plus its Size; for
        // example, with 2 and 0.5 an enemy 3 units away still shows the arrow, and one 2.4 away
        // does not.
        bool isNearEnemy = distance < EodPathManager.Get.enemyIndicatorDistance + enemy.Size;
        if (isNearEnemy)
        {
            SetActiveEnemyIndicator(false);
            return;
        }

        dir.y = 0.0f;
        dir.Normalize();

        if (dir != Vector3.zero)
        {
            enemyIndicator.transform.forward = dir;
        }

        SetActiveEnemyIndicator(true);
    }

    private void SetActivePathIndicator(bool flag)
    {
        // Skips SetActive when the object already has the requested state.
        if (pathIndicator.activeSelf == flag)
        {
            return;
        }

        pathIndicator.SetActive(flag);
    }

    private void SetActiveEnemyIndicator(bool flag)
    {
        if (enemyIndicator.activeSelf == flag)
        {
            return;
        }

        enemyIndicator.SetActive(flag);
    }
}
