/*
 * Singleton<T> returns a scene instance, found on first use or, if none exists, created on a new
 * GameObject named after T. SingletonCommon<T> creates one plain T the first time its nested class
 * is accessed, when the runtime runs that class's static initializer.
 */
using System;

using UnityEngine;

/// <summary>
/// 유니티 를 상속하는 Singleton Class
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).ToString());
                    T t = obj.AddComponent<T>();
                    instance = t;
                }
            }
            return instance;
        }
    }
}

public class SingletonCommon<T> where T : class, new()
{
    public static T Instance
    {
        get
        {
            return SingletonCreator.instance;
        }
    }

    private class SingletonCreator
    {
        internal static readonly T instance = Activator.CreateInstance<T>();
    }
}
