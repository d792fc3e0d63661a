using System.Globalization;
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.GameDatascript.SkillEvent;
using static PelveBex.EvilOfDarkness.GameDatascript.SkillLevelup;

#if UNITY_EDITOR
using PelveBex.EvilOfDarkness;
#endif

namespace PelveBex.EvilOfDarkness.Client
{
    public static class SkillEventBuilder
    {
        public static TimeEvent CreateSkillEvent (Unit data, int skillGeneralKey)
        {
            switch(data.eventType)
            {
                case TableEnum.eSkillEventType.MoveForward:
                    return new SkillEventMoveFoward() {
                        EventStartTime = data.skillEventStartTime,
                        Duration = data.duration,
                        moveSpeed = float.Parse(data.param1, CultureInfo.InvariantCulture),
                    };
                case TableEnum.eSkillEventType.TeleportForward:
                    return new SkillEventTeleportFoward() {
                                    EventStartTime = data.skillEventStartTime,
                                    Duration = data.duration,
                                    _MoveLength = float.Parse(data.param1, CultureInfo.InvariantCulture),
                                    };
                case TableEnum.eSkillEventType.TeleportBack:
                    return new SkillEventTeleportBack() {
                                    EventStartTime = data.skillEventStartTime,
                                    Duration = data.duration,
                                    _MoveLength = float.Parse(data.param1, CultureInfo.InvariantCulture),
                                    };
                case TableEnum.eSkillEventType.CreateProjectile:
                    {
                        SkillEventCreateProjectile SkillEvent = new SkillEventCreateProjectile();
                        SkillEvent.EventStartTime = data.skillEventStartTime;
                        SkillEvent.Duration = data.duration;
                        SkillEvent.projectileKey = data.param1;
                        SkillEvent.angle = float.Parse(data.param2, CultureInfo.InvariantCulture);
                        SkillEvent.m_strSocket = data.socket;

                        if(SkillEvent.m_strSocket == "NoData" || SkillEvent.m_strSocket == "nodata" || SkillEvent.m_strSocket == "NoneData" || SkillEvent.m_strSocket == "nonedata")
                        {
                            SkillEvent.m_strSocket = string.Empty;
                        }

                        return SkillEvent;
                    }

                case TableEnum.eSkillEventType.CreateAllyMonster:
                    {
                        SkillEventAllyCreateMonster SkillEvent = new SkillEventAllyCreateMonster();
                        SkillEvent.EventStartTime = data.skillEventStartTime;
                        SkillEvent.Duration = data.duration;
                        SkillEvent.spawnCode = int.Parse(data.param1);
                        SkillEvent.count = int.Parse(data.param2);
                        SkillEvent.maxCount = int.Parse(data.param3);
                        if(SkillEvent.maxCount <=0 ) SkillEvent.maxCount = 1;
                        return SkillEvent;
                    }
                case TableEnum.eSkillEventType.CreateMonster:
                    {
                        SkillEventCreateMonster SkillEvent = new SkillEventCreateMonster();
                        SkillEvent.EventStartTime = data.skillEventStartTime;
                        SkillEvent.Duration = data.duration;
                        SkillEvent.spawnCode = int.Parse(data.param1);
                        SkillEvent.count = int.Parse(data.param2);
                        SkillEvent.maxCount = int.Parse(data.param3);
                        if(SkillEvent.maxCount <=0 ) SkillEvent.maxCount = 1;
                        return SkillEvent;
                    }
                case TableEnum.eSkillEventType.MoveDirection:
                    return new SkillEventMoveDirection() {
                                    EventStartTime = data.skillEventStartTime,
                                    Duration = data.duration,
                                    moveSpeed = float.Parse(data.param1, CultureInfo.InvariantCulture),
                                    };
                case TableEnum.eSkillEventType.MoveToNearestTarget:
                    return new SkillEventMoveToNearestTarget() {
                                    EventStartTime = data.skillEventStartTime,
                                    Duration = data.duration,
                                    distance = float.Parse(data.param1, CultureInfo.InvariantCulture),
                                    maxDistance = float.Parse(data.param2, CultureInfo.InvariantCulture)
                                    };
                case TableEnum.eSkillEventType.MoveForwardAutoToNearTarget:
                    return new SkillEventMoveDirectAutoToNearTarget(){ 
                                    EventStartTime = data.skillEventStartTime,
                                    Duration = data.duration,
                                    moveSpeed = float.Parse(data.param1, CultureInfo.InvariantCulture),
                                    };
                case TableEnum.eSkillEventType.RotateDirection:
                    return new SkillEventRotateDirection() { 
                                    EventStartTime = data.skillEventStartTime,
                                    Duration = data.duration
                                    };
                case TableEnum.eSkillEventType.RotateToNearestTarget:
                    return new SkillEventRotateToNearestTarget() {
                                    EventStartTime = data.skillEventStartTime,
                                    Duration = data.duration
                                    };
                case TableEnum.eSkillEventType.Rotate:
                    return new SkillEventRotate() {
                                    EventStartTime = data.skillEventStartTime,
                                    Duration = data.duration,
                                    angle = float.Parse(data.param1, CultureInfo.InvariantCulture),
                                    };

                case TableEnum.eSkillEventType.ShakeCamera:
                    return new SkillEventShakeCamera() {
                                    EventStartTime = data.skillEventStartTime,
                                    Duration = data.duration,
                                    shakeEventKey = data.param1,
                                    };
            }

            return null;
        }

    }
}
