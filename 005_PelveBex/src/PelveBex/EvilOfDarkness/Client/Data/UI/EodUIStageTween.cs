/*
 * Pulses this object's scale with an NGUI TweenScale. SetEodUIStageTween adds a TweenScale if no
 * tweener is assigned, sets it to ping-pong between m_From and m_To over m_TweenDuration seconds,
 * and starts it. With the defaults, the object grows from scale 1.0 to 1.1 over 0.5 s, shrinks
 * back, and repeats. Reset stops the tween and puts the scale back to one.
 */
using UnityEngine;

    public sealed class EodUIStageTween : MonoBehaviour
    {
        #region Variable

        public UITweener        Tween;
        public float            m_TweenDuration     = 0.500f;
        public Vector3          m_From              = new Vector3(1.00f, 1.00f, 1.00f);
        public Vector3          m_To                = new Vector3(1.10f, 1.10f, 1.10f);
        #endregion

        #region MonoBehaivour
        private void Awake()
        {
        }

        private void Start()
        {

        }

        private void Update()
        {

        }
        #endregion

        #region Initialize
        public void Initialize()
        {
            InitializeText();
        }

        private void InitializeText()
        {

        }

        #endregion

        #region Method
        public void DeleteTween()
        {
        }

        public void SetEodUIStageTween()
        {
            Initialize();

            // The component is created only once; later calls reuse the same tweener and just
            // reconfigure and restart it.
            if( Tween == null )
            {
                Tween = this.gameObject.AddComponent<TweenScale>();
            }

            Tween.enabled = true;
            Tween.ResetToBeginning();
            // The settings are written through GetComponent<TweenScale>() on the tweener's object,
            // so they go to the TweenScale there and not to the UITweener base reference.
            Tween.GetComponent<TweenScale>().style           = UITweener.Style.PingPong;
            Tween.GetComponent<TweenScale>().duration        = m_TweenDuration;
            Tween.GetComponent<TweenScale>().from            = m_From;
            Tween.GetComponent<TweenScale>().to              = m_To;
            Tween.PlayForward();
        }

        public void Reset()
        {
            // With no tweener, nothing is touched, so the current scale is kept as it is.
            if (Tween != null)
            {
                Tween.enabled           = false;
                this.transform.localScale = Vector3.one;
            }
        }
        #endregion
    }
