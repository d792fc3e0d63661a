/*
 * Defines the lobby entry exchange. The request reports the market and platform types and the
 * device model and OS, and the response returns attendance records, premium package and monthly
 * reward values, a deletable friend count and special attendance state. Both classes fill their
 * fields through Set methods that run the base Set first, and the request narrows the eMarketType
 * argument to an sbyte field.
 */
using System;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;

namespace PelveBex.EvilOfDarkness.Protocol.Game
{
    public static class EnterLobby
    {
        public const eProtocolCode ProtocolCode = eProtocolCode.EnterLobby;
        public const short Version = 2;
        
        public sealed class Request : ProtocolGameRequest
        {
            /// <summary>
            /// Stored as sbyte rather than eMarketType. A request never passed through Set keeps
            /// the default of -1.
            /// </summary>
            public sbyte marketType = -1;
            
            public sbyte platformType;
            
            public string deviceModel;

            public string deviceOs;

            public Request()
            {
            }

#pragma warning disable 618
            public Request(ulong authenticationNumber, ulong characterId, eMarketType marketType, sbyte platformType, string deviceModel, string deviceOs)
#pragma warning restore 618
            {
                Set(authenticationNumber, characterId, marketType, platformType, deviceModel, deviceOs);
            }

#pragma warning disable 618
            public void Set(ulong authenticationNumber, ulong characterId, eMarketType marketType, sbyte platformType, string deviceModel, string deviceOs)
#pragma warning restore 618
            {
                Set(authenticationNumber, characterId);
                // The field keeps only the sbyte value of the enum, so a market type must fit in
                // -128..127 to round-trip.
                this.marketType = (sbyte)marketType;
                this.platformType = platformType;
                this.deviceModel = deviceModel;
                this.deviceOs = deviceOs;
            }
        }

        public sealed class Response : ProtocolGameResponse
        {
            public AttendanceRecord[] attendanceRecords;
            
            public int currentBoughtPremiumPackage;
            
            public int addMonthlyReward;
            
            /// <summary>
            /// These counts are sbyte, so each must fit in -128..127.
            /// </summary>
            public sbyte remainMonthlyRewardCount;

            public sbyte deletableFriendCount;

            /// <summary>
            /// specialAttendanceEventCode and specialAttendanceCount are set independently of this
            /// flag, and nothing here ties them together.
            /// </summary>
            public bool enableToRewardForSpecialAttendance;

            public int specialAttendanceEventCode;

            public sbyte specialAttendanceCount;

            public Response()
            {
            }
            
            public Response(uint playerNotice
                , uint playerCharacterNotice
                , DateTime nowTime
                , AttendanceRecord[] attendanceRecords
                , int currentBoughtPremiumPackage
                , int addMonthlyReward
                , sbyte remainMonthlyRewardCount
                , sbyte deletableFriendCount
                , bool enableToRewardForSpecialAttendance
                , int specialAttendanceEventCode
                , sbyte specialAttendanceCount)
            {
                Set(playerNotice, playerCharacterNotice, nowTime, attendanceRecords, currentBoughtPremiumPackage, addMonthlyReward, remainMonthlyRewardCount, deletableFriendCount, enableToRewardForSpecialAttendance, specialAttendanceEventCode, specialAttendanceCount);
            }
            
            /// <summary>
            /// Takes eleven values in the same order as the constructor, fills notice and time
            /// through the base Set, then overwrites every response field. attendanceRecords is
            /// stored as the caller's array reference.
            /// </summary>
            public void Set(uint playerNotice
                , uint playerCharacterNotice
                , DateTime nowTime
                , AttendanceRecord[] attendanceRecords
                , int currentBoughtPremiumPackage
                , int addMonthlyReward
                , sbyte remainMonthlyRewardCount
                , sbyte deletableFriendCount
                , bool enableToRewardForSpecialAttendance
                , int specialAttendanceEventCode
                , sbyte specialAttendanceCount)
            {
                Set(playerNotice, playerCharacterNotice, nowTime);
                this.attendanceRecords = attendanceRecords;
                this.currentBoughtPremiumPackage = currentBoughtPremiumPackage;
                this.addMonthlyReward = addMonthlyReward;
                this.remainMonthlyRewardCount = remainMonthlyRewardCount;
                this.deletableFriendCount = deletableFriendCount;
                this.enableToRewardForSpecialAttendance = enableToRewardForSpecialAttendance;
                this.specialAttendanceEventCode = specialAttendanceEventCode;
                this.specialAttendanceCount = specialAttendanceCount;
            }
        }
    }
}
