/*
 * Abstract loading-screen window that subclasses drive by reporting a progress value.
 */
using UnityEngine;

public abstract class EodUIBaseLoading : EodUIBase
{
    public abstract void SetProgress(float progress, bool checkAddDealay = false);
}
