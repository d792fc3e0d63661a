/*
 * Pools effect instances by effect-table name and caps how many of each may be created. GetQueue
 * lazily adds an idle queue and a usage record per name, and the record's limit comes from the
 * table's maxLimitCount. Prepare, PrepareNew and CreateEffect all raise the record's count.
 * Prepare loads asynchronously and relies on OnEffectLoaded callbacks arriving in request order to
 * pair each object with its queued data, while PrepareNew and CreateEffect load at once.
 * ActivateEffect takes a pooled instance or makes one, then configures and starts it; Release puts
 * it back idle, and Clear destroys every child and resets both tables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
sealed public class EodEffectManager : MonoBehaviour
{
    public static class GameObjectName
    {
        public const string Owner = "EffectManager";
    }
    public static EodEffectManager Get
    {
        get
        {
            return EodGameManager.Get.EffectManager;
        }
    }

    /// <summary>
    /// Cap on idle instances held per name. Prepare and PrepareNew do nothing once the queue
    /// reaches it, while Release enqueues without checking it.
    /// </summary>
    public int maxPrepareCount = 30;


    /// <summary>
    /// Idle, inactive instances per effect name. The prepare calls and Release fill these queues,
    /// and GenerateEffect empties them.
    /// </summary>
    Dictionary<string, Queue<EodEffect>> effectPool = new Dictionary<string, Queue<EodEffect>>();

    /// <summary>
    /// Per-name creation count and limit. GetQueue adds an entry here together with each effectPool
    /// entry, and Clear empties both.
    /// </summary>
    Dictionary<string, EffectUsageStatus> effectLimitTable = new Dictionary<string, EffectUsageStatus>();

    /// <summary>
    /// Effect data waiting for Prepare's asynchronous loads, kept in the order the loads were
    /// requested.
    /// </summary>
    Queue<Effect> dataQueue = new Queue<Effect>();

    /// <summary>
    /// Synchronous counterpart of Prepare: the prefab is loaded right away and pooled through
    /// OnEffectLoadedNew.
    /// </summary>
    public void PrepareNew(string effectName)
    {
        Queue<EodEffect> effectQueue = GetQueue(effectName);

        if (effectQueue.Count >= maxPrepareCount)
        {
            return;
        }
        EffectUsageStatus status = null;

        if (effectLimitTable.TryGetValue(effectName, out status) == false)
        {
        }

        // GetQueue above has added the entry for this name, so this lookup finds it.
        EffectUsageStatus curStatus = effectLimitTable[effectName];
        if (curStatus.Makable == false)
            return;

        // The count is raised before loading, so every prepared instance counts against the limit
        // even while it sits idle in the pool.
        effectLimitTable[effectName].currentCount++;

        Effect effectData = EodGameDatascriptManager.Get.EffectTable.GetData(effectName);


        string resourcePath = "GameData/Effect/" + effectData.resource;

        GameObject effectGameObject = EodResourceManager.Get.LoadPartsGameDataNew(resourcePath);

        OnEffectLoadedNew(effectGameObject, effectData);
    }

    public bool IsLimitCountOver(string effectName)
    {
        bool isOverCount = false;

        return isOverCount;
    }

    public void Prepare(string effectName)
    {
        Queue<EodEffect> effectQueue = GetQueue(effectName);

        if (effectQueue.Count >= maxPrepareCount)
            return;

        EffectUsageStatus curStatus = effectLimitTable[effectName];
        if (curStatus.Makable == false)
            return;

        effectLimitTable[effectName].currentCount++;

        Effect effectData = EodGameDatascriptManager.Get.EffectTable.GetData(effectName);

        string resourcePath = "GameData/Effect/" + effectData.resource;

        // The data is queued before the load starts. OnEffectLoaded takes data off this queue in
        // the same order, so the pairing holds only if loads finish in request order.
        dataQueue.Enqueue(effectData);

        EodResourceManager.Get.LoadAsync(0,
                                    resourcePath,
                                    PelveBex.EvilOfDarkness.Client.Define.Part.eType.Invalid,
                                    OnEffectLoaded);
    }

    public EodEffect ActivateEffect(string effectKey, EodEntity onwerEntity, Transform owner = null, float duration = 0f, bool useLifebarPos = false, bool bOwnerDieCheck = true)
    {
        // Takes a pooled instance first. The result is null only when the pool is empty and either
        // the limit has been reached or the name has no table data.
        EodEffect effect = GenerateEffect(effectKey);
        if (effect == null)
            return null;


        if (onwerEntity != null)
            effect.OwnerEntity = onwerEntity;

        effect.Owners = owner;
        effect.OwnerDieCheck = bOwnerDieCheck;

        effect.EffectDuration = duration;

        effect.m_strEffectName = effectKey;
        if (useLifebarPos)
        {
            effect.socketType = EodEffect.eEffectSocketType.LifeBarPos;
        }

        effect.ActivateEffect();

        return effect;
    }


    /// <summary>
    /// Works like ActivateEffect but also sets AttatchEntity and requires a duration. OwnerDieCheck
    /// is not set here, so the instance keeps whatever value it already had.
    /// </summary>
    public EodEffect ActivateEffectParentAttatch(string effectKey, EodEntity onwerEntity, EodEntity attatchEntity, Transform owner, float duration, bool useLifebarPos = false)
    {
        EodEffect effect = GenerateEffect(effectKey);
        if (effect == null)
            return null;


        if (onwerEntity != null)
            effect.OwnerEntity = onwerEntity;

        effect.AttatchEntity = attatchEntity;

        effect.Owners = owner;

        effect.EffectDuration = duration;

        effect.m_strEffectName = effectKey;
        if (useLifebarPos)
        {
            effect.socketType = EodEffect.eEffectSocketType.LifeBarPos;
        }
        effect.ActivateEffect();

        return effect;
    }

    public EodEffect GenerateEffect(string effectName)
    {
        Queue<EodEffect> effectQueue = GetQueue(effectName);


        // A pooled instance is handed out without checking the limit, since it was already counted
        // when it was made.
        if (effectQueue.Count > 0)
        {
            EodEffect temp = effectQueue.Dequeue();

            return temp;
        }

        // Example: with maxLimitCount 3, three creations bring currentCount to 3 and Makable turns
        // false. Further calls then return null unless an instance has been released back to the
        // pool. A limit of 0 allows none at all.
        if (effectLimitTable[effectName].Makable == false)
            return null;

        return CreateEffect(effectName);
    }
    public void Release(EodEffect eodEffect)
    {
        // An instance without Data cannot be matched to a pool, so it is left as it is and not
        // pooled.
        if (eodEffect.Data == null)
        {
            return;
        }

        string effectName = eodEffect.Data.name;

        // The instance is deactivated and pooled again, but currentCount is not lowered. The limit
        // therefore counts instances made rather than instances in use.
        eodEffect.gameObject.SetActive(false);
        
        effectPool[effectName].Enqueue(eodEffect);
    }



    public void Clear()
    {
        // Destroys the objects under this manager, where loaded instances are parented. Once both
        // tables are reset below, counts for every name start again from zero.
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }

        effectPool.Clear();
        effectLimitTable.Clear();
    }
    void OnEffectLoadedNew(GameObject effectObj, Effect effectData)
    {
        // Parented under the manager so that Clear finds and destroys it.
        effectObj.transform.parent = transform;

        Queue<EodEffect> effectQueue = GetQueue(effectData.name);

        EodEffect eodEffect = effectObj.GetComponent<EodEffect>();
        eodEffect.Data = effectData;

        effectObj.SetActive(false);

        effectQueue.Enqueue(eodEffect);

    }


    
    void OnEffectLoaded(GameObject effectObj)
    {
        // The data is taken off the queue even when the prefab did not load, so the next load
        // still gets its own data.
        Effect data = dataQueue.Dequeue();
        // A failed load has still used up one count of the limit, since Prepare raised it before
        // loading.
        if (effectObj == null)
        {
            return;
        }

        effectObj.transform.parent = transform;

        Queue<EodEffect> effectQueue = GetQueue(data.name);

        EodEffect eodEffect = effectObj.GetComponent<EodEffect>();
        eodEffect.Data = data;

        effectObj.SetActive(false);

        effectQueue.Enqueue(eodEffect);

    }


    /// <summary>
    /// Creates the pool queue and usage record together the first time a name is seen, so callers
    /// can index effectLimitTable by that name after this call.
    /// </summary>
    Queue<EodEffect> GetQueue(string effectName)
    {
        Queue<EodEffect> effectQueue = null;
        if (effectPool.ContainsKey(effectName) == false)
        {
            effectQueue = new Queue<EodEffect>();
            effectPool.Add(effectName, effectQueue);

            Effect data = EodGameDatascriptManager.Get.EffectTable.GetData(effectName);
            if (data == null)
            {
            }

            EffectUsageStatus status = new EffectUsageStatus();
            
            // Names missing from the effect table get a limit of 1.
            if ( data == null)
            {
                status.limitCount = 1;
            }
            else
            {
                status.limitCount = data.maxLimitCount;
            }
            status.currentCount = 0;


            effectLimitTable.Add(effectName, status);

        }

        return effectPool[effectName];
    }

    /// <summary>
    /// Loads synchronously and returns the instance inactive and outside the pool. The caller
    /// activates it, and Release pools it afterwards.
    /// </summary>
    EodEffect CreateEffect(string effectName)
    {
        Effect effectData = EodGameDatascriptManager.Get.EffectTable.GetData(effectName);
        if (effectData == null)
        {
            return null;
        }

        // The count is raised only after the data lookup succeeds, so a name with no table data
        // never uses up its limit.
        effectLimitTable[effectName].currentCount++;

        string resourcePath = "GameData/Effect/" + effectData.resource;

        GameObject effectGameObject = EodResourceManager.Get.LoadGameData(resourcePath, 0);
        effectGameObject.transform.parent = transform;

        EodEffect eodEffect = effectGameObject.GetComponent<EodEffect>();eodEffect.Data = effectData;
      
        effectGameObject.SetActive(false);

        return eodEffect;
    }      

    /// <summary>
    /// Tracks, per effect name, how many instances have been made against the number allowed.
    /// </summary>
    private sealed class EffectUsageStatus
    {
        public int limitCount;
        public int currentCount;

        public bool Makable
        {
            get
            {
                // Makable holds while currentCount is below limitCount; for example, limit 2 with
                // count 2 gives false.
                return limitCount > currentCount ? true : false;
            }
        }

    }
}
