/*
 * Requests a camera shake by key once at Start. In the Think and Hit in-game modes the shake plays
 * only when the owner is the current scene's own entity. In every other mode it always plays.
 */
using PelveBex.EvilOfDarkness.Client.Entity;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
    public class SkillEventShakeCamera : TimeEvent
    {
        public string shakeEventKey = string.Empty;

        public override void Start()
        {            
            bool Play = false;

            if(EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.Think || EodSceneManager.Get.m_eInGameMode == TableEnum.eInGameMode.Hit)
            {
                if(Owner != null && Owner == EodSceneManager.Get.CurrentScene.GetMyEntity())
                {
                    Play = true;
                }
            }
            else
            {
                Play = true;
            }

            if(Play)
            {
                ShakeCamera data  = ShakeCamera.Create();
                data.shakeKey = shakeEventKey;
                owner.SendEvent(data);
            }            
        }
    }
}
