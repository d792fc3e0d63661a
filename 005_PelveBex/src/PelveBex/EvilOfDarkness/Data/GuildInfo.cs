/*
 * Holds the guild data for the player's own guild and refreshes it through two server requests.
 * CheckGuildMembership reads which guild the player belongs to and writes the id, name and rank
 * into the data manager. If that id is valid, it chains a GetGuild request, which loads the full
 * guild record. Each request clears its completion flag when sent and sets the flag in its
 * post-transfer callback, so callers can poll the flags. The guild id, name and membership are
 * shared with EodDataManager, and GetGuild sends the id stored there.
 */
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildMembership;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetGuild;
using System.Linq;

namespace PelveBex.EvilOfDarkness.Data
{
    /// <summary>
    /// 서버 응답한 길드 정보를 읽어들이는 역할을 함.
    /// </summary>
    public sealed class GuildInfo
    {
        /// <summary>
        /// Set only by a successful GetGuild that returns a guild, and cleared when the membership
        /// check returns an invalid guild id. A failed request leaves the previous value.
        /// </summary>
        public PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild data;
        GetGuildEvent getGuildEvent;
        CheckGuildMembershipEvent checkGuildMembershipEvent;
        /// <summary>
        /// Copied from the GetGuild response together with data.
        /// </summary>
        public int rankByGuildLevel;

        public int rankByGuildWar;
        public int guildWarRemainGame;
        public uint guildWarContribute;
        public int guildWarAddedPoint;
        public uint guildWarAddedContribute;
        public int guildCoinAdded;
        public GuildWarRecord guildWarRecord;
        public Guild guildWarEnemy;

        /// <summary>
        /// False from the moment a request is sent until its post-transfer callback runs.
        /// </summary>
        public bool IsProtocolCompleteGetGuildEvent { get; set; }
        public bool IsProtocolCompleteCheckGuildMembershipEvent { get; set; }

        /// <summary>
        /// 길드 스킬 리스트
        /// </summary>
        public GuildSkill [] Skills
        {
            get
            {
                // Returns null when no guild is loaded or the guild has no skill list.
                if (null == data)
                {
                    return null;
                }

                if (null == data.skills)
                {
                    return null;
                }

                return data.skills;
            }
        }

        /// <summary>
        /// The master player of the loaded guild, or null when no guild is loaded.
        /// </summary>
        public PlayerCache GuildMaster
        {
            get
            {
                if (null == data)
                {
                    return null;
                }

                if (null == data.masterPlayer)
                {
                    return null;
                }

                return data.masterPlayer;
            }
        }

        public bool IsMembership
        {
            get
            {
                // Only reports whether guild data is loaded. It reads nothing from EodDataManager.
                if (null == data)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// 길드 정보를 요청하는 네트워크 이벤트를 전송한다.
        /// </summary>
        public void SendNetworkEventGetGuild()
        {
            IsProtocolCompleteGetGuildEvent = false;

            getGuildEvent               = EodNetworkManager.Get.GetEventHandlerTest<GetGuildEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GetGuild);
            getGuildEvent.OnTransfer    = OnTransferGetGuild;
            getGuildEvent.OnComplete    = OnCompleteGetGuild;
            getGuildEvent.OnPostTransfer = OnPostTransferGetGuild;
            getGuildEvent.Transfer();
        }

        /// <summary>
        /// 길드 정보를 요청하기 위해, 데이터를 설정한다.
        /// </summary>
        void OnTransferGetGuild(PelveBex.EvilOfDarkness.Protocol.Game.GetGuild.Request request)
        {
            CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
            if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
            {
                // characterId and guildId are filled only when the registry load succeeds and a
                // selected character exists. guildId is the value that the membership check stored
                // earlier.
                request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);

                PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                if (characterInfo != null)
                {
                    request.characterId = characterInfo.CharacterID;
                    request.guildId = EodDataManager.Get.m_GuildID;
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// 길드 정보를 요청한 Response를 처리하는 핸들러
        /// </summary>
        void OnCompleteGetGuild(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetGuild.Response response)
        {
            switch (result)
            {
                case Result.Common.Success:                 // 정상 처리 되었음.
                {
                    if (response != null)
                    {
                        if (response.guild != null)
                        {
                            // The guild record, the level rank and the server time are stored
                            // together. The global guild id and name are then overwritten from the
                            // record.
                            data        = response.guild;
                            rankByGuildLevel = response.rankByGuildLevel;
                            EodGameManager.Get.ServerdateTime = response.nowTime;

                            EodDataManager.Get.m_GuildID = response.guild.guildId;
                            EodDataManager.Get.m_GuildName = response.guild.name;
                            if (response.guild.members != null)
                            {
                                // Finds the local player among the members by PlayerID. If the
                                // player is not listed, the stored rank is left unchanged.
                                PlayerCache GuildPlayer = response.guild.members.Where(target => target.userId == EodDataManager.Get.PlayerID).FirstOrDefault();
                                if(GuildPlayer != null)
                                {
                                    EodDataManager.Get.m_GuildMembership = (eGuildMembership)GuildPlayer.guildMembership;
                                }
                            }
                        }
                    }
                    else
                    {
                    }
                    break;
                }

                default:
                {
                    // Any other result leaves data and the shared guild fields as they were.
                    if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
                    {

                    }
                    break;
                }
            }
        }


        /// <summary>
        /// 길드 정보를 요청한 프로세스가 마무리 되었음을 알림.
        /// </summary>
        void OnPostTransferGetGuild()
        {
            IsProtocolCompleteGetGuildEvent = true;
        }



        /// <summary>
        /// 길드 요청 목록 정보를 요청하는 네트워크 이벤트를 전송한다.
        /// </summary>
        public void SendNetworkEventCheckGuildMembership()
        {
            // The flag set in OnPostTransferCheckGuildMembership covers only this request. A
            // GetGuild request chained from its completion has its own flag, which that request
            // clears when it is sent.
            IsProtocolCompleteCheckGuildMembershipEvent = false;

            checkGuildMembershipEvent               = EodNetworkManager.Get.GetEventHandlerTest<CheckGuildMembershipEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.CheckGuildMembership);
            checkGuildMembershipEvent.OnTransfer    = OnTransferCheckGuildMembership;
            checkGuildMembershipEvent.OnComplete    = OnCompleteCheckGuildMembership;
            checkGuildMembershipEvent.OnPostTransfer = OnPostTransferCheckGuildMembership;
            checkGuildMembershipEvent.Transfer();
        }

        /// <summary>
        /// 길드 요청 목록 정보를 요청하기 위해, 데이터를 설정한다.
        /// </summary>
        void OnTransferCheckGuildMembership(PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildMembership.Request request)
        {
            CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
            if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
            {
                request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);

                PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                if (characterInfo != null)
                {
                    request.characterId = characterInfo.CharacterID;
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// 길드 요청 목록 정보를 요청한 Response를 처리하는 핸들러
        /// </summary>
        void OnCompleteCheckGuildMembership(int result, PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildMembership.Response response)
        {
            switch (result)
            {
                case Result.Common.Success:                 // 정상 처리 되었음.
                {
                    if (response != null)
                    {
                        // Written before the id check, so an invalid id still replaces the stored
                        // id, name and rank.
                        EodDataManager.Get.m_GuildID = response.joinedGuildId;
                        EodDataManager.Get.m_GuildName = response.joinedGuildName;
                        EodDataManager.Get.m_GuildMembership = response.membership;

                        if (PelveBex.EvilOfDarkness.Define.Guild.IsValidID(response.joinedGuildId))
                        {
                            // A valid guild id starts GetGuild, which reads the id just stored as
                            // its guildId.
                            SendNetworkEventGetGuild();
                        }
                        else
                        {
                            // Without a valid guild, the loaded record is dropped, so IsMembership
                            // becomes false.
                            data = null;
                        }
                    }
                    else
                    {
                    }
                    break;
                }

                default:
                {
                    // When the check fails, a guild id that was already known still triggers a
                    // GetGuild refresh, so the record is reloaded from the last known id.
                    if (PelveBex.EvilOfDarkness.Define.Guild.IsValidID(EodDataManager.Get.m_GuildID))
                    {
                        SendNetworkEventGetGuild();
                    }

                    if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
                    {

                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 길드 요청 목록 정보를 요청한 프로세스가 마무리 되었음을 알림.
        /// </summary>
        void OnPostTransferCheckGuildMembership()
        {
            IsProtocolCompleteCheckGuildMembershipEvent = true;
        }
    }
}
