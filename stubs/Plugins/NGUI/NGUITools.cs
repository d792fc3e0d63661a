// Stand-in for NGUI's helpers (NGUITools, NGUIMath, NGUIDebug): objects through the engine, sound as state.
using UnityEngine;

public static class NGUITools
{
    static float mGlobalVolume = 1f;
    static AudioSource mSource;

    public static float soundVolume { get { return mGlobalVolume; } set { mGlobalVolume = value; } }

    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        volume *= soundVolume;
        if (clip == null || volume <= 0.01f) return null;
        // Unlike NGUI's, which plays through an AudioSource on the scene's AudioListener, sounds
        // go to one source on a separate object kept across scene loads.
        if (mSource == null)
        {
            GameObject go = new GameObject("NGUI Sound");
            Object.DontDestroyOnLoad(go);
            mSource = go.AddComponent<AudioSource>();
        }
        mSource.pitch = pitch;
        mSource.PlayOneShot(clip, volume);
        return mSource;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        if (go != null) { go.name = prefab.name; Attach(parent, go); }
        return go;
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }
}

public static class NGUIMath
{
    // The share of the way a spring of this strength covers in deltaTime (exponential approach, capped at one second).
    public static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        return 1f - (float)System.Math.Exp(-strength * deltaTime);
    }

    public static Quaternion SpringLerp(Quaternion from, Quaternion to, float strength, float deltaTime)
    {
        return Quaternion.Slerp(from, to, SpringLerp(strength, deltaTime));
    }
}

public static class NGUIDebug
{
    public static void Log(params object[] objs) { Debug.Log(string.Join(", ", System.Array.ConvertAll(objs, o => o == null ? "null" : o.ToString()))); }
}
