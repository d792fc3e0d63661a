/*
 * Vortex image effect driven by three independent timers, for angle, radius and vignette. Each
 * timer bounces between 0 and 1 at its own speed. OnRenderImage maps the angle timer onto a range
 * centred on zero and the radius timer onto a growing radius, then calls the shared distortion
 * routine. Start calls Init to zero the timers, and calling Init again restarts the motion. When a
 * vignette component has been supplied and is enabled, its chromatic aberration is set to zero
 * every frame.
 */
using UnityEngine;

using System.Runtime.CompilerServices;
using Newtonsoft.Json.Converters;

namespace UnityStandardAssets.ImageEffects
{
    [AddComponentMenu("Image Effects/Displacement/Vortex")]
    [ExecuteInEditMode]
    public class EodVortex : ImageEffectBase
    {
        private VignetteAndChromaticAberration _Vignette;

        public float _TestAngle = 0f;
        private float _RadiusCheckTime;
        private float _RadiusSinDelta;

        private float _AngleCheckTime;
        private float _AngleSinDelta;

        private float _VignetteCheckTime;


        public Vector2 radius = new Vector2(0.4f, 0.4f);
        private float angle = -2.5f;
        public Vector2 center = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Sets the speed of the angle timer; the radius and vignette timers have their own scales.
        /// </summary>
        public float _TimeScale = 1f;
        public float _AngleRange = 5f;
        public float _TimeScale_Radius = 1f;

        private bool _RadiusTimeDirect = true;
        private bool _AngleTimeDirect = true;

        public float _VignetteTimeScale = 1f;
        /// <summary>
        /// When false, or when no vignette is set, the vignette timer is held at 0.
        /// </summary>
        public bool _UseVigentt = true;

        private bool _VignetteTimeDirect = true;

        /// <summary>
        /// Assigns only while no vignette is held, so once a vignette is set, later calls are
        /// ignored.
        /// </summary>
        public void SetVigNette(VignetteAndChromaticAberration pVignette)
        {
            if (_Vignette == null)
            {
                _Vignette = pVignette;
            }
        }
        
        // Called by camera to apply image effect
        void OnRenderImage (RenderTexture source, RenderTexture destination) {

            // Always equals -_AngleRange / 2, which overwrites the field's starting value. With a
            // range of 5 the rendered angle runs from -2.5 at timer 0 to 2.5 at timer 1.
            angle = (_AngleRange / 2) - (_AngleRange);

            float fAngle = angle +(_AngleCheckTime * _AngleRange );

            Vector2 fRadius = Vector2.zero;
            // The radius timer adds up to 0.25: with radius.x 0.4 the effect radius grows from 0.4
            // to 0.65.
            fRadius.x = radius.x + (_RadiusCheckTime * 0.25f);
            fRadius.y = radius.x + (_RadiusCheckTime * 0.25f);
            
            ImageEffects.RenderDistortion (material, source, destination, fAngle, center, fRadius);
        }

        protected override void Start()
        {
            Init();

            
        }

        /// <summary>
        /// Sets every timer to 0 and its direction to rising.
        /// </summary>
        public void Init()
        {
            _RadiusTimeDirect = true;
            _RadiusCheckTime = 0f;
            _RadiusSinDelta = 0f;
            _AngleTimeDirect = true;
            _AngleCheckTime = 0f;
            _AngleSinDelta = 0f;
            _VignetteTimeDirect = true;
            _VignetteCheckTime = 0f;
        }

        private void Update_Vignette()
        {
            if(!_UseVigentt || (_Vignette == null))
            {
                _VignetteCheckTime = 0f;
                return;
            }

            if(_VignetteTimeDirect)
            {
                // With a scale of 1, one rise from 0 to 1 takes a second and a full round trip
                // takes two.
                _VignetteCheckTime += Time.deltaTime * _VignetteTimeScale;
                if(_VignetteCheckTime >= 1f)
                {
                    _VignetteTimeDirect = false;
                    // Overshoot past 1 or below 0 is mirrored back into range and the direction
                    // reverses, as in the other two timers.
                    _VignetteCheckTime = 1f - (_VignetteCheckTime - 1f);
                }
            }
            else
            {
                _VignetteCheckTime -= Time.deltaTime * _VignetteTimeScale;
                if (_VignetteCheckTime <= 0f)
                {
                    _VignetteTimeDirect = true;
                    _VignetteCheckTime = 0f - (_VignetteCheckTime);
                }
            }
            // Written every frame, whatever the timer's value.
            _Vignette.chromaticAberration = 0f;
        }

        private void Update_Angle()
        {
            // sin(pi * t) uses the timer before this frame's step: it is 0 at both ends and peaks
            // at 1 when t is 0.5.
            float fAngle = Mathf.PI * _AngleCheckTime;
            _AngleSinDelta = Mathf.Sin(fAngle);
            if(_AngleTimeDirect)
            {
                _AngleCheckTime += Time.deltaTime * _TimeScale;
                if (_AngleCheckTime >= 1f)
                {
                    _AngleTimeDirect = false;
                    _AngleCheckTime = 1f - (_AngleCheckTime - 1f);
                }
            }
            else
            {
                _AngleCheckTime -= Time.deltaTime * _TimeScale;
                if (_AngleCheckTime <= 0f)
                {
                    _AngleTimeDirect = true;
                    _AngleCheckTime = 0f - (_AngleCheckTime);
                }
            }
        }

        private void Update_Radius()
        {

            // Same curve as the angle timer, read from the radius timer before it moves.
            float fAngle = Mathf.PI * _RadiusCheckTime;
            _RadiusSinDelta = Mathf.Sin(fAngle);
            if(_RadiusTimeDirect)
            {
                // Advances at _TimeScale_Radius, independently of the angle timer.
                _RadiusCheckTime += Time.deltaTime * _TimeScale_Radius;
                if(_RadiusCheckTime >= 1f)
                {
                    _RadiusTimeDirect = false;
                    _RadiusCheckTime = 1f - (_RadiusCheckTime - 1f);
                }
            }
            else
            {
                _RadiusCheckTime -= Time.deltaTime * _TimeScale_Radius;
                if (_RadiusCheckTime <= 0f)
                {
                    _RadiusTimeDirect = true;
                    _RadiusCheckTime = 0f - (_RadiusCheckTime);
                }
            }
        }

        /// <summary>
        /// The three timers share no state, so the order of these calls does not affect the result.
        /// </summary>
        void Update()
        {
            Update_Vignette();

            Update_Angle();

            Update_Radius();

        }




    }
}
