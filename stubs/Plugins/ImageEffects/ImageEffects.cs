// Stands in for Unity's Standard Assets image effects (UnityStandardAssets.ImageEffects) that part 005 uses but does not hold: components that keep their settings; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ImageEffectBase : MonoBehaviour
    {
        public Shader shader;
        private Material m_Material;

        protected virtual void Start() { }

        protected Material material
        {
            get
            {
                if (m_Material == null) m_Material = new Material(shader);
                return m_Material;
            }
        }
    }

    public static class ImageEffects
    {
        /// <summary>No image is drawn by the engine stand-in, so there is nothing to distort.</summary>
        public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius) { }
    }

    public class Bloom : MonoBehaviour
    {
        public float bloomIntensity;
        public float bloomThreshold;
    }

    public class VignetteAndChromaticAberration : MonoBehaviour
    {
        public float chromaticAberration;
    }
}
