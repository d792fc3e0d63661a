/*
 * Controls an obstacle that hides through an animation. Awake turns the object off only when an
 * Animator is found on it or a child. Start, on the next activation, links the animator's
 * EodObstacleStateMachine back here, so leaving the animated state calls Deactivate, which turns
 * the object off one frame later.
 */
using UnityEngine;
using System.Collections;

public class EodObstacle : MonoBehaviour
{
    public static class AnimationKey
    {
        public const string Hide = "hide";
    }

    private Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
        if (animator == null)
        {
            animator = GetComponentInChildren<Animator>();
            if (animator == null)
            {
                // Without an Animator the object stays active; Hide needs one.
                return;
            }
        }

        gameObject.SetActive(false);
    }

    void Start()
    {
        if (animator == null)
        {
            return;
        }
        EodObstacleStateMachine state = animator.GetBehaviour<EodObstacleStateMachine>();
        if (state != null)
        {
            state.Owner = this;
        }
    }

    public void Hide()
    {
        // Needs the Animator found in Awake.
        animator.speed = 1.0f;
        animator.SetBool(AnimationKey.Hide, true);
    }

    public void Deactivate()
    {
        StartCoroutine(Release());
    }

    private IEnumerator Release()
    {
        yield return null;
        gameObject.SetActive(false);
    }
}
