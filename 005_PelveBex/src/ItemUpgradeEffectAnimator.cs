/*
 * Times one run of the Animator state on this GameObject, then asks the owning upgrade popup to
 * remove the success effect. Awake and Start read the state on layer 0, and Start passes its
 * length to EodStateManager.Get.SetStopState. Update adds frame time until it reaches that length.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public class ItemUpgradeEffectAnimator : MonoBehaviour
{
    #region Private Member
    private Animator animator;
    private AnimatorStateInfo _AnimatorStateInfo;
    private EodUIItemUpgradePopup m_Parent;
    /// <summary>
    /// Reset only in Awake. Setting Play back to true resumes from the total already counted
    /// instead of starting again from zero.
    /// </summary>
    private float _DeltaTime = 0;
    private float _AddDelay = 0;
    private bool _Play = true;
    #endregion

    #region Public Property
    public UnityEngine.AnimatorStateInfo AnimatorStateInfo
    {
        get
        {
            return _AnimatorStateInfo;
        }
        set
        {
            _AnimatorStateInfo = value;
        }
    }

    public bool Play
    {
        get
        {
            return _Play;
        }

        set
        {
            _Play = value;
        }
    }
    #endregion


    #region Public Method

    /// <summary>
    /// 추가 딜레이 부여
    /// </summary>
    /// <param name="fAddDealy"></param>
    public void AddDelay(float fAddDealy)
    {
        // Overwrites any earlier value. The parent receives only the latest delay.
        _AddDelay = fAddDealy;
    }
    #endregion

    #region Private Method
    void Awake()
    {
        _Play = true;
        _DeltaTime = 0;
        animator = transform.GetComponent<Animator>();
        if (null == animator)
        {
            return;
        }
        _AnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
    }
    void Start()
    {
        _AnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);

        EodStateManager.Get.SetStopState(_AnimatorStateInfo.length);
    }

    void Update()
    {
        if (false == _Play)
        {
            return;
        }
        _AnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);

        _DeltaTime += Time.deltaTime;

        // The state length is re-read every frame, so the threshold follows the current state. For
        // example, a 2 s state at 30 fps fires near frame 60. m_Parent must already be set.
        if (_DeltaTime >= _AnimatorStateInfo.length)
        {
            // Turning playback off before the callback stops a second call on later frames.
            _Play = false;

            m_Parent.DeleteUpgradeSuccessFx(_AddDelay);
        }
    }

    public void SetParentObject(EodUIItemUpgradePopup pParent)
    {
        m_Parent = pParent;
    }
    #endregion
}
