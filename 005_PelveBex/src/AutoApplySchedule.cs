/*
 * Three-way choice of OnStart, OnAwake or Never, where OnStart is zero and so the default.
 */
using UnityEngine;


public enum AutoApplySchedule
{
    OnStart,
    OnAwake,
    Never
}
