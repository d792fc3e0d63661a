/*
 * Collects static helpers for Unity scenes: tolerance comparison of vectors, validity checks and
 * invalid markers, moving a point along a direction, parsing a vector from text, walking a
 * GameObject hierarchy to set layers, destroy children or change mesh renderers, loading XML from
 * Resources and snapping random values to a step. The nested Vector2 and Vector3 classes hide the
 * engine types of the same name inside UnityUtility, which is why its code writes
 * UnityEngine.Vector2 and UnityEngine.Vector3 in full.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;

namespace PelveBex
{
    public static class UnityUtility
    {
        public const string PathFromFile = "file://";
        public const string PathFromHTTP = "http://";
        public const string PathFromHTTPS = "https://";
        public const string PathFromFTP = "ftp://";

        /// <summary>
        /// Uses a per-component tolerance of 0.001.
        /// </summary>
        public static bool ApproximatelyEqual(UnityEngine.Vector2 A, UnityEngine.Vector2 B)
        {
            return ApproximatelyEqual(A, B, 0.001f);
        }

        /// <summary>
        /// Each component goes through Utility.EqualEpsilon with delta, and the vectors count as
        /// equal only when every component passes.
        /// </summary>
        public static bool ApproximatelyEqual(UnityEngine.Vector2 A, UnityEngine.Vector2 B, float delta)
        { 
            if (Utility.EqualEpsilon(A.x, B.x, delta) && Utility.EqualEpsilon(A.y, B.y, delta))
                return true;
            return false;
        }

        public static bool ApproximatelyEqual(UnityEngine.Vector3 A, UnityEngine.Vector3 B)
        {
            return ApproximatelyEqual(A, B, 0.001f);
        }

        public static bool ApproximatelyEqual(UnityEngine.Vector3 A, UnityEngine.Vector3 B, float delta)
        {
            if (Utility.EqualEpsilon(A.x, B.x, delta) && Utility.EqualEpsilon(A.y, B.y, delta) && Utility.EqualEpsilon(A.z, B.z, delta))
                return true;
            return false;
        }

        /// <summary>
        /// Sets the layer on target and, depth first, on every descendant; a null target or a layer
        /// of zero or less changes nothing, the latter with a warning.
        /// </summary>
        public static void SetLayerRecursively(GameObject target, int layer)
        {
            if (target == null)
                return;

            if ( layer <= 0 )
            {
                Debug.LogWarning("Layer value must be over than 0!");
                return;
            }

            target.layer = layer;

            for( int i = 0; i < target.transform.childCount; i++ )
            {
                Transform child = target.transform.GetChild( i );
                if ( child == null )
                    continue;

                SetLayerRecursively( child.gameObject, layer );
            }

        }
        public static class Vector2
        {
            /// <summary>
            /// Positive infinity in every component, so IsValid reports false for this marker.
            /// </summary>
            public static UnityEngine.Vector2 Invalid = new UnityEngine.Vector2(float.PositiveInfinity, float.PositiveInfinity);
            public static UnityEngine.Vector2 ScaleZero = UnityEngine.Vector2.zero;
            public static UnityEngine.Vector2 ScaleOne = UnityEngine.Vector2.one;

            public static bool IsValid(UnityEngine.Vector2 value)
            {
                if (float.IsInfinity(value.x) || float.IsInfinity(value.y) || 
                    float.IsNaN(value.x) || float.IsNaN(value.y))
                {
                    return false;
                }

                return true;
            }
        }

        public static class Vector3
        {
            public static UnityEngine.Vector3 Invalid = new UnityEngine.Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            public static UnityEngine.Vector3 ScaleZero = UnityEngine.Vector3.zero;
            public static UnityEngine.Vector3 ScaleOne = UnityEngine.Vector3.one;

            public static bool IsValid(UnityEngine.Vector3 value)
            {
                if (float.IsInfinity(value.x) || float.IsInfinity(value.y) || float.IsInfinity(value.z) ||
                    float.IsNaN(value.x) || float.IsNaN(value.y) || float.IsNaN(value.z))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Returns target moved Distance units along the normalized direction, so (0,0,0) with
        /// direction (0,0,5) and Distance 2 gives (0,0,2); an invalid target or direction, a zero
        /// direction or a Distance of zero or less returns target unchanged.
        /// </summary>
        public static UnityEngine.Vector3 GetProceedCoord(UnityEngine.Vector3 target, UnityEngine.Vector3 direction, float Distance)
        {
            // Invalid Chek
            if (!Vector3.IsValid(target))
                return target;
            if (!Vector3.IsValid(direction) || direction == UnityEngine.Vector3.zero)
                return target;
            if (Distance <= 0f)
                return target;

            target += direction.normalized * Mathf.Abs(Distance);

            return target;
        }

        /// <summary>
        /// Expects exactly three comma-separated integers, so "1,2,3" gives (1,2,3); any other part
        /// count logs an error and returns Vector3.zero.
        /// </summary>
        public static UnityEngine.Vector3 StringToVector3(string text)
        {
            string[] axis = text.Split(',');
            if (axis.Length != 3)
            {
                Debug.LogError("Parse Error, not proper vector3 , str = " + text);
                return UnityEngine.Vector3.zero;
            }
           
            float x = int.Parse(axis[0]);
            float y = int.Parse(axis[1]);
            float z = int.Parse(axis[2]);

            return new UnityEngine.Vector3(x, y, z);
        }

        public static void DestroyChildren(GameObject target)
        {
            // Destroy is deferred to the end of the frame, so the children stay in the transform
            // while this loop walks them.
            foreach (Transform item in target.transform)
            {
                GameObject.Destroy(item.gameObject);
            }
        }

        public static XmlReader ReadGameDataScriptXMLFromResources(string filePath)
        {
            // The resource must exist and be a TextAsset, or data is null and reading its text
            // throws; the returned reader reads from an in-memory copy of the text.
            TextAsset data = Resources.Load(filePath) as TextAsset;
            Byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(data.text);
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(byteArray);
            XmlReader xmlReader = XmlReader.Create(memoryStream);
            return xmlReader;
        }

        public static void ToggleMeshRenderer(GameObject target, bool flag)
        {
            // GetComponentsInChildren includes target itself but skips inactive objects.
            MeshRenderer[] meshRenders = target.GetComponentsInChildren<MeshRenderer>();

            foreach (MeshRenderer item in meshRenders)
            {
                item.enabled = flag;
            }
        }

        public static void SetAlphaMeshRenderer(GameObject target, float alpha)
        {
            MeshRenderer[] meshRenders = target.GetComponentsInChildren<MeshRenderer>();

            foreach (MeshRenderer item in meshRenders)
            {
                // Replaces the colour with white at the given alpha, and reading material gives
                // each renderer its own material instance.
                item.material.color = new Color(1f,1f,1f,alpha);
            }
        }

        public static void SetMeshRedererOnOff(GameObject target, bool bOn = true)
        {
            if (target == null)
                return;

            MeshRenderer[] meshRenders = target.GetComponentsInChildren<MeshRenderer>();

            foreach (MeshRenderer item in meshRenders)
            {
                item.enabled = bOn;
            }
        }

        /// <summary>
        /// Draws a value in [minimum, maximum] and truncates it toward zero to a multiple of
        /// |regular|: with 0, 10 and 3, a draw of 7.4 gives 2 * 3 = 6.
        /// </summary>
        public static float RandomRegular(float minimum, float maximum, float regular)
        {
            float floatRandom = UnityEngine.Random.Range(minimum, maximum);
            float range = Mathf.Abs(regular);
            int numRange = (int)(floatRandom / range);
            float OverTimeRerturnTimeValue = numRange * range;
            return OverTimeRerturnTimeValue;
        }
    }
}
