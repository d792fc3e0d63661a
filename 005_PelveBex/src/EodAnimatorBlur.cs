/*
 * Builds an afterimage trail for an animated object. After m_fDelay seconds it records the source
 * Animator's current state and clones the object effectValue times. It repaints every renderer
 * material on each clone with effectMaterial, then enables the clones two frames apart. The
 * Materials component supplies the renderer list that the repainting walks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EodAnimatorBlur : MonoBehaviour
{
	public Animator originalObj;
	public Material effectMaterial;
	AnimatorStateInfo currentState;
	AnimatorStateInfo preState;
	public int effectValue;
	public List<Animator> listEffectAnimator;
	public float m_fDelay = 0.5f;

	void Awake()
	{
		listEffectAnimator = new List<Animator>();
	}

	public void DestroyAnimtorBlur()
	{
		StartCoroutine(processClearEffect());
	}

	public void MakeMotionEffect(Animator originObj, float fDelay = 0)
	{
		m_fDelay = fDelay;
		originalObj = originObj;

		// A later call made while clones still exist only clears them, one per frame, and builds
		// no new trail for that call.
		if (listEffectAnimator.Count == 0)
			StartCoroutine(GetAnimatorffect());
		else
		{
			DestroyAnimtorBlur();
		}
	}

	IEnumerator GetAnimatorffect()
	{
		yield return new WaitForSeconds(m_fDelay);
		currentState = originalObj.GetCurrentAnimatorStateInfo(0);
		StartCoroutine(processMakeEffect());
		yield return null;
	}

	IEnumerator processMakeEffect()
	{
		yield return null;

		for (int i = 0; i < effectValue; i++)
		{
			GameObject obj = Instantiate(originalObj.gameObject);
			Materials mats = obj.GetComponent<Materials>();

			for (int n = 0; n < mats.renderers.Count; n++)
			{
				int size = mats.renderers[n].materials.Length;
				Material[] tempMats = new Material[size];

				for (int j = 0; j < size; j++)
					tempMats[j] = effectMaterial;

				mats.renderers[n].materials = tempMats;
			}

			Animator anim = obj.GetComponent<Animator>();
			listEffectAnimator.Add(anim);
			obj.transform.parent = transform;
			obj.active = false;
		}
		StartCoroutine(processStartEffect());
	}

	IEnumerator processStartEffect()
	{
		int nLayer = 0;
		if (m_fDelay > 0)
			nLayer = 1;

		int end = listEffectAnimator.Count;

		for (int i = 0; i < end; i++)
		{
			listEffectAnimator[i].gameObject.active = true;
			// Each clone plays the recorded state on layer 0, and the two yields enable the next
			// clone two frames later.
			listEffectAnimator[i].Play(currentState.nameHash, 0);
			yield return null;
			yield return null;
		}
	}

	IEnumerator processClearEffect()
	{
		//효과에 사용된 애님 제거
		while (true)
		{
			if (listEffectAnimator.Count == 0)
				break;

			// Taking index 0 on each pass destroys the clones in creation order, one per frame,
			// until the list is empty.
			Animator anim = listEffectAnimator[0];
			listEffectAnimator.Remove(anim);
			Destroy(anim.gameObject);
			yield return null;
		}
	}
}

public class Materials : MonoBehaviour
{
	public List<Renderer> renderers;

	void Awake()
	{
		renderers = new List<Renderer>();
	}

	void Start()
	{
	}

	public void AddRenderer(Renderer pObj)
	{
		if (pObj == null)
			return;

		renderers.Add(pObj);
	}
}
