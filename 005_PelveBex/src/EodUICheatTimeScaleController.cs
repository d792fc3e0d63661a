/*
 * Sets Unity's global time scale from a fixed list of speeds through up, down and reset buttons,
 * and holds the chosen speed every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class EodUICheatTimeScaleController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; EodUICheatTimeScale reads it before creating a controller.
    /// </summary>
    public static bool isCreate = false;
    public UILabel labelCurrentTimeScale;

    float timeScale;
    List<float> enableTimeScales = new List<float> { 0, 0.2f, 0.5f, 1.0f, 2.0f, 4.0f, 8.0f };
    /// <summary>
    /// Index 3 selects 1.0, normal speed.
    /// </summary>
    int currentIndex = 3;

    void Awake()
    {
        isCreate = true;
        transform.localPosition = new Vector3(0, -200, 0);
    }

    void Start()
    {

    }

    public void OnClickInit()
    {
        currentIndex = 3;

        UpdateTimeScale(currentIndex);
    }

    public void OnClickDown()
    {
        currentIndex--;

        UpdateTimeScale(currentIndex);
    }

    public void OnClickUp()
    {
        currentIndex++;

        UpdateTimeScale(currentIndex);
    }

    void UpdateTimeScale(int index)
    {
        // Clamps the index to the list bounds and writes it back, so repeated Down presses at 0
        // stay at 0.
        if(index < 0)
        {
            index = 0;
        }
        if(index >= enableTimeScales.Count)
        {
            index = enableTimeScales.Count - 1;
        }
        currentIndex = index;

        Time.timeScale = enableTimeScales[index];
        // The "0.#" format drops a trailing zero: 1.0 shows "1x" and 0.2 shows "0.2x".
        labelCurrentTimeScale.text = string.Format("{0:0.#}x", enableTimeScales[index]);
    }

    void LateUpdate()
    {
        // Re-applies the chosen speed if anything else changed Time.timeScale during the frame.
        if(Time.timeScale != enableTimeScales[currentIndex])
        {
            Time.timeScale = enableTimeScales[currentIndex];
        }
    }
}
