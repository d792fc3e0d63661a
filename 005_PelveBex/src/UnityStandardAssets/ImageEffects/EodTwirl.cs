/*
 * Twirl image effect whose angle pulses. Update moves _CheckTime back and forth between 0 and 1 at
 * one unit per second. OnRenderImage adds three times that value to angle and passes the result to
 * the shared distortion routine.
 */
using UnityEngine;

using System.Runtime.CompilerServices;

namespace UnityStandardAssets.ImageEffects
{
    [AddComponentMenu("Image Effects/Displacement/Twirl")]
    [ExecuteInEditMode]
    public class EodTwirl : ImageEffectBase
    {
        private float _CheckTime;
        private float _ChangeAngle;

        public Vector2 radius = new Vector2(0.3f, 0.3f);
        public float angle = 50;
        public Vector2 center = new Vector2(0.5f, 0.5f);
        private bool _TimeDirect = true;
        // Called by camera to apply image effect
        void OnRenderImage (RenderTexture source, RenderTexture destination) {

            // With angle 50 the rendered angle swings between 50 and 53.
            float fAngle = angle + _CheckTime * 3;

            ImageEffects.RenderDistortion (material, source, destination, fAngle, center, radius);

       
        }

        protected override void Start()
        {
            _CheckTime = 0;
        }

        void Update()
        {
            if(_TimeDirect)
            {
                _CheckTime += Time.deltaTime;
                if(_CheckTime >= 1f)
                {
                    _TimeDirect = false;
                    // Overshoot is folded back: 1.02 becomes 0.98 and the direction reverses, so
                    // the value stays within 0 to 1.
                    _CheckTime = 1f - (_CheckTime - 1f);
                }
            }
            else
            {
                _CheckTime -= Time.deltaTime;
                if (_CheckTime <= 0f)
                {
                    _TimeDirect = true;
                    // Undershoot is mirrored the same way: -0.03 becomes 0.03.
                    _CheckTime = 0f - (_CheckTime);
                }
            }

        }

       
    }
}
