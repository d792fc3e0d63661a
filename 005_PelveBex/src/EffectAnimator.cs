/*
 * Destroys its game object once the attached Animator's current layer-0 state has run for its full
 * length. Time only accumulates while Play is true, so clearing Play pauses the countdown without
 * resetting it.
 */
using UnityEngine;

public class EffectAnimator : MonoBehaviour
{
    // Variables
    Animator animator;
    AnimatorStateInfo _AnimatorStateInfo;
    float _DeltaTime;
    bool _Play = true;


    public AnimatorStateInfo AnimatorStateInfo { get { return _AnimatorStateInfo; } set { _AnimatorStateInfo = value; } }
    public bool Play { get { return _Play; } set { _Play = value; } }

   

    void Awake()
    {
        _Play = true;

        _DeltaTime = 0.0f;
        animator = transform.GetComponent<Animator>();
        
        if (animator == null)
            return;

        _AnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
    }

    // Use this for initialization
    void Start()
    {
        _AnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
    }

    // Update is called once per frame
    void Update()
    {
        if (_Play == false)
            return;

        _AnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);

        _DeltaTime += Time.deltaTime;

        // Length is re-read every frame, so after a state change the new length is compared with
        // the time already counted. A 1.5 s state at 60 fps ends after about 90 frames.
        if (_DeltaTime >= _AnimatorStateInfo.length)        
        {
            _Play = false;

            Destroy(gameObject);
        }

        return;

    }
}
