/*
 * Times one run of the Animator state on this GameObject, then asks the owning rune stone
 * composition popup to remove the success effect. Start reports the layer 0 state length to
 * EodStateManager.Get.SetStopState. Update then adds frame time until that length is reached and
 * calls the parent.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

public class RuneStoneCompositionEffectAnimator : MonoBehaviour
{
    #region Private Member
    private Animator animator;
    private AnimatorStateInfo _AnimatorStateInfo;
    private EodUIRuneStoneCompositionPopup m_Parent;
    /// <summary>
    /// Grows only while _Play is true and is never reset after Awake, so pausing keeps the time
    /// counted so far.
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
        // Sets rather than adds to the delay. The last call wins, and the value goes unchanged to
        // DeleteCompositionSuccessFx.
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

        // Layer 0's length is taken again each frame. For example, a 1 s state at 60 fps triggers
        // near frame 60. SetParentObject must be called before this point.
        if (_DeltaTime >= _AnimatorStateInfo.length)
        {
            // Clearing the flag first limits the parent call to one.
            _Play = false;

            m_Parent.DeleteCompositionSuccessFx(_AddDelay);
        }
    }

    public void SetParentObject(EodUIRuneStoneCompositionPopup pParent)
    {
        m_Parent = pParent;
    }
    #endregion
}
