/*
 * Awake hooks the movie player's end callback. When the movie ends, it shows the loading screen
 * with its background, removes the Movie UI and forces a garbage collection.
 */
using System;
using UnityEngine;

public class EodMovieUI : EodUIBase
{
    public MediaPlayerCtrl MoviePlayerCtrl;

    void Awake()
    {
        MoviePlayerCtrl.OnEnd = OnEnd;
    }

    void OnEnd()
    {
        EodUILoading Loading = (EodUILoading)EodUIManager.Get.GetUIUnit("Loading");
        if(Loading)
        {
            if(Loading.Visible == false)
            {
                Loading.SetVisible(true);
            }

            Loading.SetBackground(true);
        }

        EodUIManager.Get.RemoveUI("Movie");
        GC.Collect();
    }
}
