/*
 * Times one run of the Animator state on this GameObject, then asks the owning decomposition popup
 * to remove the effect. Awake and Start read the state on layer 0, and Start passes its length to
 * EodStateManager.Get.SetStopState. Update counts elapsed time up to that length and calls the
 * parent a single time.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public class ItemDecompositionEffectAnimator : MonoBehaviour
{
    #region Private Member
    private Animator animator;
    private AnimatorStateInfo _AnimatorStateInfo;
    private EodUIDecompositionPopup m_Parent;
    /// <summary>
    /// Counts seconds only while _Play is true and is reset only in Awake, so pausing and then
    /// resuming carries on from the earlier count.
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
        // Replaces rather than adds: only the last value given is passed to the parent when the
        // state ends.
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

        // The length is read again each frame, so a change of state moves the threshold. For
        // example, a 1.5 s state at 60 fps ends near frame 90. SetParentObject must have run by
        // this point.
        if (_DeltaTime >= _AnimatorStateInfo.length)
        {
            // Clearing the flag first means the parent is called only once.
            _Play = false;

            m_Parent.DeleteDecompositionSuccessFx(_AddDelay);
        }
    }

    public void SetParentObject(EodUIDecompositionPopup pParent)
    {
        m_Parent = pParent;
    }

    public void SetParentObject(EodUIInvenSingleDecompositionPopup pParent)
    {

    }

    #endregion
}
