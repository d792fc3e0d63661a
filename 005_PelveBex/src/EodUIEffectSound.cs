/*
 * Waits delay seconds after the object starts, then plays the clip once through NGUITools at the
 * set volume and pitch 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class EodUIEffectSound : MonoBehaviour
{
    public AudioClip clip;
    public float delay;
    [Range(0.0f, 1.0f)]
    public float volume = 1.0f;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);
        NGUITools.PlaySound(clip, volume, 1.0f);
    }
}
