/*
 * Builds a trail of delayed copies of an entity's animated model that replay the pose the original
 * was in. MakeMotionEffect removes earlier copies and records the original animator's layer-0
 * state. A chain of coroutines then clones the animator's object, shows each copy in turn playing
 * that state, and later destroys them one per frame. Update restarts this on a repeating timer.
 * SetMyEntityData must run first, because the chain reads m_MyEntity and m_originalAnimator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public sealed class EodEntityMatrixEffectComponent : EodEntityComponent
{
    public Animator m_originalAnimator;
    public List<Animator> m_listEffectAnimator = new List<Animator>();
    public Material m_effectMaterial;
    public AnimatorStateInfo m_currentState;
    public AnimatorStateInfo m_preState;
    public EodEntity m_MyEntity;

    /// <summary>
    /// Number of copies processMakeEffect creates for each effect; zero gives no trail.
    /// </summary>
    public int m_effectValueCount;

    public bool m_checkTestMatrixMake;
    public float m_testPlayMaxTime = 5.0f;
    public float m_testPlayNowTime;


    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnDestroy()
    {
    }

    public void Update()
    {
        if (m_checkTestMatrixMake)
        {
            m_checkTestMatrixMake = false;
            MakeMotionEffect();
        }

        // With the default of 5 seconds, the flag is set once the total reaches 5, and the next
        // Update starts a new effect.
        m_testPlayNowTime = m_testPlayNowTime + Time.deltaTime;
        if (m_testPlayNowTime >= m_testPlayMaxTime)
        {
            m_testPlayNowTime = 0.0f;
            m_checkTestMatrixMake = true;
        }
    }

    public void SetMyEntityData()
    {
        m_MyEntity = transform.GetComponent<EodEntity>();
        EodEntityAnimationComponent anicomp = transform.GetComponent<EodEntityAnimationComponent>();
        m_originalAnimator = transform.GetComponent<EodEntityAnimationComponent>().Animator;
        if (m_originalAnimator == null)
        {
            return;
        }
    }

    public void MakeMotionEffect()
    {
        // Stopping coroutines first keeps an older chain from activating or destroying copies
        // while this call replaces them.
        StopAllCoroutines();
        if (m_listEffectAnimator.Count > 0)
        {
            foreach (Animator item in m_listEffectAnimator)
            {
                GameObject.Destroy(item.gameObject);
            }
            m_listEffectAnimator.Clear();
        }
        if (m_listEffectAnimator.Count == 0)
        {
            m_currentState = m_originalAnimator.GetCurrentAnimatorStateInfo(0);

            StartCoroutine(this.processMakeEffect());
        }
    }

    private IEnumerator processMakeEffect()
    {
        yield return null;

        int end = m_effectValueCount;
        for (int i = 0; i < end; ++i)
        {
            GameObject obj = GameObject.Instantiate(
                transform.GetComponent<EodEntityAnimationComponent>().Animator.gameObject);
            Animator anim = obj.GetComponent<Animator>();
            m_listEffectAnimator.Add(anim);

            obj.transform.parent = this.m_MyEntity.transform;
            obj.transform.localPosition =
                m_MyEntity.GetComponent<EodEntityModelComponent>().ModelRoot.localPosition;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale =
                m_MyEntity.GetComponent<EodEntityModelComponent>().ModelRoot.localScale;

            // Copies stay hidden until processStartEffect turns them on one at a time.
            obj.active = false;
        }

        StartCoroutine(this.processStartEffect());

    }

    private IEnumerator processStartEffect()
    {
        int end = m_listEffectAnimator.Count;
        for (int i = 0; i < end; ++i)
        {
            // Each copy starts 0.1 seconds plus two frames after the previous one, so three copies
            // appear at roughly 0.1, 0.2 and 0.3 seconds, trailing the original.
            yield return new WaitForSeconds(0.1f);
            
            m_listEffectAnimator[i].gameObject.active = true;
            m_listEffectAnimator[i].Play(
                m_currentState.nameHash,
                0);

            yield return null;
            yield return null;
        }

        StartCoroutine(this.processClearEffect());
    }

    private IEnumerator processClearEffect()
    {
        // Uses the length recorded in MakeMotionEffect, so copies last about one play of that
        // state after the last one starts.
        float length = m_currentState.length;
        yield return new WaitForSeconds(length);

        while (true)
        {
            if (m_listEffectAnimator.Count == 0)
            {
                break;
            }

            // Taking from the front destroys copies in the order they appeared.
            Animator anim = m_listEffectAnimator[0];
            m_listEffectAnimator.Remove(anim);
            GameObject.Destroy(anim.gameObject);

            yield return null;
        }
    }
}
