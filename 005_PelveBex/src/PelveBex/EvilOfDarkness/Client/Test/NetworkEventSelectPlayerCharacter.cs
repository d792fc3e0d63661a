/*
 * Selects one player character from the client test harness and caches the character and inventory
 * data the server sends back. The constructor stores the index, key and transfer condition, calls
 * Clear and fetches the select-character handler. SetupTransfer points the handler's callbacks at
 * this object, and Transfer sends authenticationNumber, selectCharacterID and
 * selectCharacterClass. On success, Complete copies the returned character and several arrays into
 * private fields exposed by read-only properties, replaces selectCharacterID with the server's ID,
 * and formats one text section after another. The builder is emptied between sections.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.SelectPlayerCharacter;

namespace PelveBex.EvilOfDarkness.Client.Test
{
    public sealed class NetworkEventSelectPlayerCharacter : NetworkEvent<Request, Response>
    {
        /// <summary>
        /// Sent as request.characterId. Complete overwrites it with the ID inside the returned
        /// character, so after a success it holds the server's value.
        /// </summary>
        public ulong selectCharacterID;
        /// <summary>
        /// Sent to the server as a signed byte, so its numeric value must lie in -128..127 to
        /// arrive unchanged.
        /// </summary>
        public eCharacterClass selectCharacterClass;
        
        /// <summary>
        /// selectedCharacter and the arrays that Complete copies are written only when the result
        /// is 0 and the response is non-null; otherwise they keep their earlier values.
        /// </summary>
        private PlayerCharacter selectedCharacter;
        private Achievement[] achievements;
        private AvatarItem[] avatarItems;
        private GuardianStone[] guardianStones;
        private EquipmentItem[] itemInventory;
        private Material[] materials;
        private Mission[] missions;
        private RuneStone[] runeStones;
        private Protocol.Common.Data.Skill[] skills;
        private ServantPiece[] servantPieces;
        private Servant[] servants;
        private Ticket[] tickets;

        
        /// <summary>
        /// Each shorter overload forwards to the four-argument constructor with -1, string.Empty or
        /// null for the arguments it omits.
        /// </summary>
        public NetworkEventSelectPlayerCharacter(IEodTestBase testObject) : this(testObject, -1, string.Empty, null)
        {
        }

        public NetworkEventSelectPlayerCharacter(IEodTestBase testObject, int index) : this(testObject, index, string.Empty, null)
        {
        }

        public NetworkEventSelectPlayerCharacter(IEodTestBase testObject, string key) : this(testObject, -1, key, null)
        {
        }

        public NetworkEventSelectPlayerCharacter(IEodTestBase testObject, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : this(testObject, -1, string.Empty, transferCondition)
        {
        }

        public NetworkEventSelectPlayerCharacter(IEodTestBase testObject, int index, string key) : this(testObject, index, key, null)
        {
        }

        public NetworkEventSelectPlayerCharacter(IEodTestBase testObject, int index, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : this(testObject, index, string.Empty, transferCondition)
        {
        }

        public NetworkEventSelectPlayerCharacter(IEodTestBase testObject, string key, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : this(testObject, -1, key, transferCondition)
        {
        }

        public NetworkEventSelectPlayerCharacter(IEodTestBase testObject, int index, string key, NetworkEvent<Request, Response>.ConditionCallback transferCondition) : base(testObject)
        {
            this.index = index;
            this.key = key;
            this.transferCondition = transferCondition;

            this.Clear();

            // The handler is fetched here by protocol code, and SetupTransfer fetches it again
            // only if this is null.
            this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<SelectPlayerCharacterEvent>(eProtocolCode.REQ_SELECT_PLAYER_CHARACTER);
        }
        
        //===============================================

        public PlayerCharacter SelectedCharacter
        {
            get { return this.selectedCharacter; }
        }

        public Achievement[] Achievements
        {
            get { return this.achievements; }
        }

        public AvatarItem[] AvatarItems
        {
            // Returns the stored array reference taken from the response, not a copy, so changes
            // made through it are visible in this object.
            get { return this.avatarItems; }
        }

        public GuardianStone[] GuardianStones
        {
            get { return this.guardianStones; }
        }

        public EquipmentItem[] ItemInventory
        {
            get { return this.itemInventory; }
        }

        public Material[] Materials
        {
            get { return this.materials; }
        }

        public Mission[] Missions
        {
            get { return this.missions; }
        }

        public RuneStone[] RuneSones
        {
            get { return this.runeStones; }
        }

        public Protocol.Common.Data.Skill[] Skills
        {
            get { return this.skills; }
        }

        public ServantPiece[] ServantPiece
        {
            get { return this.servantPieces; }
        }
        
        public Servant[] Servants
        {
            get { return this.servants; }
        }

        public Ticket[] Tickets
        {
            get { return this.tickets; }
        }

        protected override void SetupTransfer()
        {
            if (this.networkEventhandler == null)
            {
                this.networkEventhandler = EodNetworkManager.Get.GetEventHandlerTest<SelectPlayerCharacterEvent>(eProtocolCode.REQ_SELECT_PLAYER_CHARACTER);
            }

            // If the stored handler is not a SelectPlayerCharacterEvent, the as-cast yields null
            // and the next assignment throws NullReferenceException.
            var eventHandler = this.networkEventhandler as SelectPlayerCharacterEvent;

            // Plain assignment replaces any callbacks the handler already held, so the handler
            // reports to this instance.
            eventHandler.OnTransfer = this.OnTransfer;
            eventHandler.OnComplete = this.OnComplete;
        }

        protected override void Transfer(Request request)
        {
            request.authenticationNumber = this.authenticationNumber;
            request.characterId = this.selectCharacterID;
            // In an unchecked context the conversion keeps only the low 8 bits, so an enum value
            // of 200 would arrive as -56.
            request.characterClass = (sbyte) this.selectCharacterClass;
        }

        protected override void Complete(int result, Response response)
        {
            // A nonzero result goes to Error, and every cached field and selectCharacterID stay as
            // they were.
            if (result != 0)
            {
                this.Error(result, response);
                return;
            }

            if (response == null)
                return;

            this.selectedCharacter = response.myCharacter;
            this.avatarItems = response.avatarItems;
            this.guardianStones = response.guardianStones;
            this.itemInventory = response.itemInventory;
            this.materials = response.materials;
            // The response member is named runestones. It is stored in runeStones and exposed
            // through the RuneSones property.
            this.runeStones = response.runestones;
            this.skills = response.skills;
            this.servantPieces = response.servantPieces;
            this.servants = response.servants;
            this.tickets = response.tickets;

            // Reads myCharacter.basicInfo with no null check, so a successful response must
            // contain both. The ID stored here is what a repeated transfer from this object would
            // send.
            this.selectCharacterID = this.selectedCharacter.basicInfo.characterId;

            StringBuilder builder = new StringBuilder();

            builder.AppendLine("[ Response ] : Success");

            builder.AppendLine("********** 플레이어 캐릭터를 선택함 **********");
            builder.AppendLine("캐릭터 번호 : " + this.selectedCharacter.basicInfo.characterId);
            // Casting the raw class number to eClass prints the enum member's name, or the plain
            // number when no member has that value.
            builder.AppendLine("캐릭터 클래스 : " + (PelveBex.EvilOfDarkness.Define.Character.eClass) this.selectedCharacter.basicInfo.characterClass);
            builder.AppendLine("캐릭터 레벨 : " + this.selectedCharacter.basicInfo.level);
            builder.AppendLine("캐릭터 길드 " + this.selectedCharacter.basicInfo.guild);
            builder.AppendLine("경험치 : " + this.selectedCharacter.detailInfo.experience);
            builder.AppendLine("게임 화폐 소지금 : " + this.selectedCharacter.worthCore.moneyGamePlay);
            builder.AppendLine("입장권 : " + this.selectedCharacter.worthCore.admission);
            builder.AppendLine("아이템 인벤토리 슬롯 확장 단계 : " + this.selectedCharacter.detailInfo.itemInventoryExtensionGrade);
            builder.AppendLine("균열석 개수 : " + this.selectedCharacter.worthCore.riftKeystone);
            // Remove(0, Length) empties the builder. The same reset comes before each later
            // section, so every section starts from an empty buffer.
            builder.Remove(0, builder.Length);

            // The stage-record section is skipped when the character has no stage record.
            if (this.selectedCharacter.stageRecord != null)
            {
                builder.AppendLine("[스테이지 기록]");
                builder.AppendLine(string.Format("가장 멀리 간 일반 스테이지 - [액트] : {0}  [스테이지] : {1}", this.selectedCharacter.stageRecord.farPlayedActNormal, this.selectedCharacter.stageRecord.farPlayedStageNumberInActNormal));
                builder.AppendLine(string.Format("마지막으로 플레이 한 일반 스테이지 - [액트] : {0}  [스테이지] : {1}", this.selectedCharacter.stageRecord.lastPlayedActNormal, this.selectedCharacter.stageRecord.lastPlayedStageNumberInActNormal));
                builder.AppendLine(string.Format("가장 멀리 간 정예 스테이지 - [액트] : {0}  [스테이지] : {1}", this.selectedCharacter.stageRecord.farPlayedActNormal, this.selectedCharacter.stageRecord.farPlayedStageNumberInActElite));
                builder.AppendLine(string.Format("마지막으로 플레이 한 정예 스테이지 - [액트] : {0}  [스테이지] : {1}", this.selectedCharacter.stageRecord.lastPlayedActNormal, this.selectedCharacter.stageRecord.lastPlayedStageNumberInActElite));
                builder.AppendLine(string.Format("가장 멀리 간 균열 스테이지 - [스테이지 단계] : {0}", this.selectedCharacter.stageRecord.farPlayedStageGradeRift));
                builder.AppendLine(string.Format("마지막으로 플레이 한 균열 스테이지 - [스테이지 단계] : {0}", this.selectedCharacter.stageRecord.lastPlayedStageGradeRift));
                builder.AppendLine(string.Format("가장 멀리 간 균열 스테이지 - [스테이지 단계] : {0}", this.selectedCharacter.stageRecord.farPlayedStageGradeTranscendence));
                builder.AppendLine(string.Format("마지막으로 플레이 한 균열 스테이지 - [스테이지 단계] : {0}", this.selectedCharacter.stageRecord.lastPlayedStageGradeTranscendence));

                // Indexes 0 to 6 map to DayOfWeek Sunday through Saturday. The weekly grade array
                // needs at least seven entries, or the indexer throws IndexOutOfRangeException.
                for (int index = 0; index <= 6; index++)
                {
                    builder.AppendLine(string.Format("가장 멀리 간 요일 스테이지 - [요일] : {0}  [스테이지 단계] : {1}", (DayOfWeek)index, this.selectedCharacter.stageRecord.farPlayedStageGradesWeekly[index]));
                    builder.AppendLine(string.Format("마지막으로 플레이 한 요일 스테이지 - [요일] : {0}  [스테이지 단계] : {1}", (DayOfWeek)index, this.selectedCharacter.stageRecord.farPlayedStageGradesWeekly[index]));
                }
            }

            builder.Remove(0, builder.Length);
            
            builder.AppendLine("전체 아이템들 : ");
            
            // A null array skips the loop, so only the section header is appended.
            if (response.itemInventory != null)
            {
                for (int count = 0; count < response.itemInventory.Length; count++)
                {
                    EquipmentItem item = response.itemInventory[count];
                    
                    // Null entries are skipped but count still advances, so the printed Index is
                    // the array position. For example, [a, null, b] prints Index 0 and Index 2.
                    if ( item == null )
                        continue;
                    
                    builder.AppendLine("[Index] : " + count + " [ItemID] : " + item.itemId + " [ItemCode] : " + item.itemCode + " [Amount] : " + item.amount + " [EquipType] : " + item.equipType );
                    // SerializeObject renders each option collection as JSON text, and renders a
                    // null collection as the literal null.
                    builder.AppendLine("    [FixedOptions] : " + Newtonsoft.Json.JsonConvert.SerializeObject(item.fixedOptions) + "  [RandomOptions] : " + Newtonsoft.Json.JsonConvert.SerializeObject(item.randomOptions));
                }
            }

            builder.Remove(0, builder.Length);
            
            builder.AppendLine("전체 스킬 정보 : ");
            // Skills follow the same pattern as items: a header, a null-array check, then one line
            // per non-null entry labelled with its array position.
            if (response.skills != null)
            {
                for (int count = 0; count < response.skills.Length; count++)
                {
                    Protocol.Common.Data.Skill item = response.skills[count];
                    
                    if ( item == null )
                        continue;
                    
                    builder.AppendLine("[Index] : " + count + " [SkillCode] : " + item.skillCode + " [SkillLevel] : " + item.level + " [SkillLane] : " + item.skillLane + " [SquipIndex] : " + item.slotIndex );
                }
            }

            builder.Remove(0, builder.Length);
            
            builder.AppendLine("전체 수호석 정보 : ");
            if (response.guardianStones != null)
            {
                for (int count = 0; count < response.guardianStones.Length; count++)
                {
                    GuardianStone item = response.guardianStones[count];
                    
                    if ( item == null )
                        continue;
                    
                    // For example, typeCode 5, level 2 and equipSlotIndex 0 give "[TypeCode] : 5
                    // [Level] : 2 [EquipSlotIndex] : 0".
                    builder.AppendLine(string.Format("[TypeCode] : {0} [Level] : {1} [EquipSlotIndex] : {2}", item.typeCode, item.level, item.equipSlotIndex));
                }
            }

            builder.Remove(0, builder.Length);
            
            builder.AppendLine("전체 조력자 정보 : ");
            if (response.servants != null)
            {
                for (int count = 0; count < response.servants.Length; count++)
                {
                    Servant item = response.servants[count];
                    
                    if ( item == null )
                        continue;
                    
                    // Servant lines add an experience column between level and slot index.
                    builder.AppendLine(string.Format("[TypeCode] : {0} [Level] : {1} [Experience] : {2} [EquipSlotIndex] : {3}", item.typeCode, item.level, item.experience, item.equipSlotIndex));
                }
            }

            builder.Remove(0, builder.Length);
            
            builder.AppendLine("전체 룬스톤 정보 : ");
            if (response.runestones != null)
            {
                for (int count = 0; count < response.runestones.Length; count++)
                {
                    RuneStone item = response.runestones[count];
                    
                    if ( item == null )
                        continue;
                    
                    // Rune stones, tickets, materials and servant pieces each print the worthCode
                    // and amount of their worth member in the same format.
                    builder.AppendLine(string.Format("[WorthCode] : {0} [Amount] : {1}", item.worth.worthCode, item.worth.amount));
                }
            }

            builder.Remove(0, builder.Length);
            
            builder.AppendLine("전체 사용권 정보 : ");
            if (response.tickets != null)
            {
                for (int count = 0; count < response.tickets.Length; count++)
                {
                    Ticket item = response.tickets[count];
                    
                    if ( item == null )
                        continue;
                    
                    builder.AppendLine(string.Format("[WorthCode] : {0} [Amount] : {1}", item.worth.worthCode, item.worth.amount));
                }
            }

            builder.Remove(0, builder.Length);
            
            builder.AppendLine("전체 재료 정보 : ");
            if (response.materials != null)
            {
                for (int count = 0; count < response.materials.Length; count++)
                {
                    Material item = response.materials[count];
                    
                    if ( item == null )
                        continue;
                    
                    builder.AppendLine(string.Format("[WorthCode] : {0} [Amount] : {1}", item.worth.worthCode, item.worth.amount));
                }
            }

            builder.Remove(0, builder.Length);
            
            builder.AppendLine("전체 조력자 조각 정보 : ");
            if (response.servantPieces != null)
            {
                for (int count = 0; count < response.servantPieces.Length; count++)
                {
                    ServantPiece item = response.servantPieces[count];
                    
                    if ( item == null )
                        continue;
                    
                    builder.AppendLine(string.Format("[WorthCode] : {0} [Amount] : {1}", item.worth.worthCode, item.worth.amount));
                }
            }
        }

        protected override void Error(int result, Response response)
        {
            switch (result)
            {
                default:
                {
                }
                    break;
            }
        }
    }
}
