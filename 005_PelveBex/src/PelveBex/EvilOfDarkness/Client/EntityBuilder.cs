/*
 * Builds every kind of EodEntity the client uses from prefabs loaded through EodResourceManager:
 * local, friend, guild, PvP and network players, lobby and UI previews, monsters and summoned
 * servants. Most builders follow one path: get a prefab, instantiate it, fill ForceType,
 * ClassKind, ClassType and CharacterInfo, tint the HP gauge if the object has one, and register
 * the result with EodEntityManager. The UI builders instead deactivate the object, skip
 * registration, and most of them scale it by the table's uiCharacterRatio. Several prefabs are
 * cached in static fields shared between methods, and one static counter hands out instance IDs to
 * generated monster and servant data.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.Client
{
	public static class EntityBuilder
	{
		/// <summary>
		/// Prefab caches, filled on the first call that needs each one and then reused by later
		/// calls. CreateFriendGamePlayer and CreateGuildGamePlayer share friendGamePlayerPrefab,
		/// the UI builders that cache share uiPlayerPrefab, and CreateMonster and CreateMySupporter
		/// share monsterPrefab.
		/// </summary>
		private static GameObject gamePlayerPrefab = null;
		private static GameObject friendGamePlayerPrefab;
		private static GameObject lobbyOtherPlayerPrefab;
		private static GameObject lobbyNpcPrefab;
		private static GameObject lobbyPlayerPrefab;
		private static GameObject monsterPrefab;
		private static GameObject uiPlayerPrefab;

		/// <summary>
		/// Counter behind the InstanceID of generated monster and servant data.
		/// CreateSupportCharacterInfo and CreateMonsterDataBySpawn both pre-increment it, so IDs
		/// start at 1 and keep rising across both methods; a servant built before a spawned monster
		/// gets 1 and the monster gets 2.
		/// </summary>
		private static int monsterTempID;

		/// <summary>
		/// Builds the local player in game and marks it as the main player. ClassType comes from
		/// the character table row for info.GeneralTypeCode and is written back into info before
		/// info is stored on the entity, so the entity and its data agree.
		/// </summary>
		public static EodEntity CreateGamePlayer( Data.CharacterInfo info, EodEntity.eForce eTeamForce = EodEntity.eForce.Blue )
		{
			if( gamePlayerPrefab == null )
			{
				gamePlayerPrefab = EodResourceManager.Get.GetResData( "GameData/Entity/GamePlayer" , eResFileType.Prefab ) as GameObject;
			}

			GameObject tempObject = GameObject.Instantiate( gamePlayerPrefab );
			EodEntity entity = tempObject.GetComponent<EodEntity>();
			entity.name = "Player";
			entity.ForceType = eTeamForce;
			entity.ClassKind = EClassKind.Player;

			GameDatascript.Character tableInfo = EodGameDatascriptManager.Get.CharacterTable.GetData( info.GeneralTypeCode );
			entity.ClassType = tableInfo.classType;

			entity.m_bMainPlayer = true;
			
			info.ClassType = entity.ClassType;
			entity.CharacterInfo = info;

			if ( entity.transform.GetComponent<EodEntityHPGaugeComponent>() != null )
			{
				// The gauge is tinted Blue whatever eTeamForce was passed, while the other player
				// builders tint by ForceType.
				entity.transform.GetComponent<EodEntityHPGaugeComponent>().SetHPGaugeColor( EodEntity.eForce.Blue );
			}

			EodEntityManager.Get.Attach( entity );

			return entity;
		}

		/// <summary>
		/// Uses the friend prefab and marks the entity as eFriend. No table lookup is made, so the
		/// ClassType copied into info is whatever the prefab's EodEntity already carries.
		/// </summary>
		public static EodEntity CreateFriendGamePlayer( Data.CharacterInfo info, EodEntity.eForce force = EodEntity.eForce.Blue )
		{
			if( friendGamePlayerPrefab == null )
			{
				friendGamePlayerPrefab = EodResourceManager.Get.GetResData( "GameData/Entity/FriendGamePlayer" , eResFileType.Prefab ) as GameObject;
			}

			GameObject tempObject = GameObject.Instantiate( friendGamePlayerPrefab );
			EodEntity entity = tempObject.GetComponent<EodEntity>();
			entity.name = "FriendPlayer";
			entity.ForceType = force;
			entity.ClassKind = EClassKind.Player;
			entity.PlayerFollowType = EPlayerFollowType.eFriend;

			info.ClassType = entity.ClassType;
			entity.CharacterInfo = info;
			// This is set after info is assigned, so the fixed value 1000000 lands on the
			// CharacterInfo the entity now holds. Every friend entity built here gets that same
			// ID.
			entity.CharacterInfo.InstanceID = 1000000;

			if ( entity.transform.GetComponent<EodEntityHPGaugeComponent>() != null )
			{
				entity.transform.GetComponent<EodEntityHPGaugeComponent>().SetHPGaugeColor( entity.ForceType );
			}

			EodEntityManager.Get.Attach( entity );

			return entity;
		}

		/// <summary>
		/// Shares the friend prefab and its cache with CreateFriendGamePlayer, and the name carries
		/// the force, so Red gives "GuildPlayer_Red". A Blue force makes the entity eGuildAlly and
		/// any other force makes it eGuildEnemy. As in the friend builder, ClassType comes from the
		/// prefab with no table lookup.
		/// </summary>
		public static EodEntity CreateGuildGamePlayer( Data.CharacterInfo info, EodEntity.eForce force )
		{
			if( friendGamePlayerPrefab == null )
			{
				friendGamePlayerPrefab = EodResourceManager.Get.GetResData( "GameData/Entity/FriendGamePlayer" , eResFileType.Prefab ) as GameObject;
			}

			GameObject tempObject = GameObject.Instantiate( friendGamePlayerPrefab );
			EodEntity entity = tempObject.GetComponent<EodEntity>();
			entity.name = "GuildPlayer_" + force.ToString();
			entity.ForceType = force;
			entity.ClassKind = EClassKind.Player;
			entity.PlayerFollowType = (force == EodEntity.eForce.Blue) ? EPlayerFollowType.eGuildAlly : EPlayerFollowType.eGuildEnemy;

			info.ClassType = entity.ClassType;
			entity.CharacterInfo = info;

			if ( entity.transform.GetComponent<EodEntityHPGaugeComponent>() != null )
			{
				entity.transform.GetComponent<EodEntityHPGaugeComponent>().SetHPGaugeColor( entity.ForceType );
			}

			EodEntityManager.Get.Attach( entity );

			return entity;
		}

		/// <summary>
		/// Loads the PvP prefab on every call without caching it, marks the entity as ePvPUser and
		/// takes ClassType from the character table.
		/// </summary>
		public static EodEntity CreatePvPGamePlayer( Data.CharacterInfo info, EodEntity.eForce force )
		{
			GameObject tempPrefab = EodResourceManager.Get.GetResData( "GameData/Entity/PvPGamePlayer" , eResFileType.Prefab ) as GameObject;
			GameObject tempObject = GameObject.Instantiate( tempPrefab );
			EodEntity entity = tempObject.GetComponent<EodEntity>();
			entity.name = "PvPEnemyPlayer";
			entity.ForceType = force;
			entity.ClassKind = EClassKind.Player;

			entity.PlayerFollowType = EPlayerFollowType.ePvPUser;

			GameDatascript.Character tableInfo = EodGameDatascriptManager.Get.CharacterTable.GetData( info.GeneralTypeCode );
			entity.ClassType = tableInfo.classType;
			info.ClassType = entity.ClassType;
			entity.CharacterInfo = info;

			if ( entity.transform.GetComponent<EodEntityHPGaugeComponent>() != null )
			{
				entity.transform.GetComponent<EodEntityHPGaugeComponent>().SetHPGaugeColor( entity.ForceType );
			}

			EodEntityManager.Get.Attach( entity );

			return entity;
		}

		/// <summary>
		/// Lobby variant of the local player: always Blue and flagged as the main player, with no
		/// HP gauge step, then registered with the manager.
		/// </summary>
		public static EodEntity CreateLobbyPlayer( Data.CharacterInfo info )
		{
			if( lobbyPlayerPrefab == null )
			{
				lobbyPlayerPrefab = EodResourceManager.Get.GetResData( "GameData/Entity/LobbyPlayer" , eResFileType.Prefab ) as GameObject;
			}

			GameObject tempObject = GameObject.Instantiate( lobbyPlayerPrefab );
			EodEntity entity = tempObject.GetComponent<EodEntity>();
			entity.name = "Player";
			entity.ForceType = EodEntity.eForce.Blue;
			entity.ClassKind = EClassKind.Player;

			GameDatascript.Character tableInfo = EodGameDatascriptManager.Get.CharacterTable.GetData( info.GeneralTypeCode );
			entity.ClassType = tableInfo.classType;

			entity.m_bMainPlayer = true;
			
			info.ClassType = entity.ClassType;
			entity.CharacterInfo = info;

			EodEntityManager.Get.Attach( entity );

			return entity;
		}

		/// <summary>
		/// Fills the lobby with a randomly generated character. SetupItemInventory runs last, after
		/// CharacterInfo is set and the entity is attached.
		/// </summary>
		public static EodEntity CreateLobbyOtherPlayer()
		{
			Data.CharacterInfo info = PlayerDataGenerator.GenerateRandomCharacter();

			if( lobbyOtherPlayerPrefab == null )
			{
				lobbyOtherPlayerPrefab = EodResourceManager.Get.GetResData( "GameData/Entity/LobbyOtherPlayer" , eResFileType.Prefab ) as GameObject;
			}

			GameObject tempObject = GameObject.Instantiate( lobbyOtherPlayerPrefab );
			EodEntity entity = tempObject.GetComponent<EodEntity>();
			entity.name = "OtherPlayer";
			entity.ForceType = EodEntity.eForce.Blue;
			entity.ClassKind = EClassKind.Player;

			GameDatascript.Character tableInfo = EodGameDatascriptManager.Get.CharacterTable.GetData( info.GeneralTypeCode );
			entity.ClassType = tableInfo.classType;

			entity.m_bNetworkUser = true;
			
			info.ClassType = entity.ClassType;
			entity.CharacterInfo = info;

			EodEntityManager.Get.Attach( entity );

			entity.SetupItemInventory();

			return entity;
		}

		/// <summary>
		/// Builds another user's lobby avatar from channel data and a prefab path supplied by the
		/// caller, which is loaded on every call. Returns null, before anything is instantiated,
		/// when the generator yields no character info.
		/// </summary>
		public static EodEntity CreateLobbyNetworkPlayer( EodSceneLobby.CChannelUserInfo pUserData, string strOtherPlaterPrefab )
		{
			Data.CharacterInfo info = PlayerDataGenerator.MakeChannelCharacterByClass(
															pUserData.m_ChannelCharacterData.CharacterGeneralTypeCode, 
															pUserData.m_NickName,
															pUserData.m_ChannelCharacterData.AvatarRack,
															pUserData.m_ChannelCharacterData.ItemRack,
															pUserData.m_ChannelCharacterData.m_nLevel );

			if( info == null )
			{
				return null;
			}
			
			// Level, guardian level, title and title color are copied from the channel data onto
			// the generated info. The title color integer is cast directly to eTextColorKey.
			info.Level = pUserData.m_ChannelCharacterData.m_nLevel;
			info.GuardianLevel = pUserData.m_ChannelCharacterData.m_nGuardianLevel;
			info.Title = pUserData.m_ChannelCharacterData.m_strTitle;
			info.TitleColorType = (eTextColorKey)pUserData.m_ChannelCharacterData.m_nTitleColor;
			
			GameObject pOtherPlayerPrefab = EodResourceManager.Get.GetResData( strOtherPlaterPrefab, eResFileType.Prefab ) as GameObject;

			GameObject tempObject = GameObject.Instantiate( pOtherPlayerPrefab );
			EodEntity entity = tempObject.GetComponent<EodEntity>();
			entity.name = "OtherPlayer";
			entity.ForceType = EodEntity.eForce.Blue;
			entity.ClassKind = EClassKind.Player;

			GameDatascript.Character tableInfo = EodGameDatascriptManager.Get.CharacterTable.GetData( info.GeneralTypeCode );
			entity.ClassType = tableInfo.classType;

			entity.m_bNetworkUser = true;
			
			info.ClassType = entity.ClassType;
			entity.CharacterInfo = info;

			EodEntityManager.Get.Attach( entity );

			entity.SetupItemInventory();
			return entity;
		}

		/// <summary>
		/// Builds a party member in game. The object comes from LoadGameData and is used as
		/// returned, with no Instantiate call, unlike the lobby builders. Returns null when
		/// MakePartyCharacterByClass gives no info.
		/// </summary>
		public static EodEntity CreateInGameNetworkPlayer( Data.CharacterNetCreateData pMatchingUserData, string strOtherPlaterPrefab )
		{
			Data.CharacterInfo info = PlayerDataGenerator.MakePartyCharacterByClass(
				pMatchingUserData,
				pMatchingUserData.m_nLevel );

			if( info == null )
			{
				return null;
			}

			GameObject pOtherPlayerPrefab = EodResourceManager.Get.LoadGameData( strOtherPlaterPrefab );

			EodEntity entity = pOtherPlayerPrefab.GetComponent<EodEntity>();
			entity.m_bNetworkUser = true;
			entity.ClassKind = EClassKind.Player;
			entity.ForceType = EodEntity.eForce.Blue;
			entity.name = "OtherPlayer";

			info.GuardianLevel = pMatchingUserData.m_nGuardianLevel;
			info.Level = pMatchingUserData.m_nLevel;
			info.Title = pMatchingUserData.strTitle;
			info.TitleColorType = (eTextColorKey)pMatchingUserData.m_nTitleColor;
			
			GameDatascript.Character tableInfo = EodGameDatascriptManager.Get.CharacterTable.GetData( info.GeneralTypeCode );
			entity.ClassType = tableInfo.classType;
			info.ClassType = entity.ClassType;

			entity.CharacterInfo = info;

			if ( entity.transform.GetComponent<EodEntityHPGaugeComponent>() != null )
			{
				entity.transform.GetComponent<EodEntityHPGaugeComponent>().SetHPGaugeColor( entity.ForceType );
			}

			EodEntityManager.Get.Attach( entity );

			entity.SetupItemInventory();
			return entity;
		}

        /// <summary>
        /// Builds a player for a team mode. The entity keeps teamForceType as its ForceType, while
        /// the HP gauge color depends only on bMyTeam.
        /// </summary>
        public static EodEntity CreateInGameOccutationPlayer(Data.CharacterInfo info, string strOtherPlaterPrefab, EodEntity.eForce teamForceType, bool bMyTeam)
        {
            GameObject pOtherPlayerPrefab = EodResourceManager.Get.LoadGameData(strOtherPlaterPrefab);

            EodEntity entity = pOtherPlayerPrefab.GetComponent<EodEntity>();
            entity.name = "OtherPlayer";
            entity.ForceType = teamForceType;
            entity.ClassKind = EClassKind.Player;

            GameDatascript.Character tableInfo = EodGameDatascriptManager.Get.CharacterTable.GetData(info.GeneralTypeCode);
            entity.ClassType = tableInfo.classType;

            entity.m_bNetworkUser = true;

            info.ClassType = entity.ClassType;
            entity.CharacterInfo = info;

            // 자신의 팀이 아니면 레드 게이지
            EodEntity.eForce InstanceTeamForceType = EodEntity.eForce.Blue;
            if (!bMyTeam)
            {
                InstanceTeamForceType = EodEntity.eForce.Red;
            }

            // For example, teamForceType Red with bMyTeam true gives a Red entity with a Blue
            // gauge.
            if (entity.transform.GetComponent<EodEntityHPGaugeComponent>() != null)
            {
                entity.transform.GetComponent<EodEntityHPGaugeComponent>().SetHPGaugeColor(InstanceTeamForceType);
            }

            EodEntityManager.Get.Attach(entity);

            entity.SetupItemInventory();
            return entity;
        }



        /// <summary>
        /// Builds a UI preview of a known character and scales the copy by the table's
        /// uiCharacterRatio, so a ratio of 1.5 gives a local scale of (1.5, 1.5, 1.5). It sets no
        /// ForceType or ClassKind, is not registered with EodEntityManager and is returned
        /// inactive.
        /// </summary>
        public static EodEntity CreateUIPlayer( Data.CharacterInfo info )
		{
			if( uiPlayerPrefab == null )
			{
				uiPlayerPrefab = EodResourceManager.Get.GetResData( "GameData/Entity/UIPlayer" , eResFileType.Prefab ) as GameObject;
			}

			GameObject tempObject = GameObject.Instantiate( uiPlayerPrefab );
			GameDatascript.Character tableInfo = EodGameDatascriptManager.Get.CharacterTable.GetData( info.GeneralTypeCode );
			tempObject.transform.localScale = Vector3.one * tableInfo.uiCharacterRatio;

			EodEntity entity = tempObject.GetComponent<EodEntity>();
			entity.ClassType = tableInfo.classType;
			entity.m_bMainPlayer = true;
			entity.CharacterInfo = info;
			entity.name = "UIPlayer";

			tempObject.SetActive( false );

			return entity;
		}

		/// <summary>
		/// Builds a preview for class selection from random NPC data for eCharClass. When
		/// bEquipAvatar is true, its AvatarRack is replaced with avatar set nAvatarSetNumber.
		/// ClassType is taken from eCharClass, and the table row is read only for the scale.
		/// </summary>
		public static EodEntity CreateCharacterUIPlayer( PelveBex.EvilOfDarkness.Define.Character.eClass eCharClass, int nAvatarSetNumber, bool bEquipAvatar = false )
		{
			Data.CharacterInfo info = PlayerDataGenerator.MakeRandomNpcByClass( eCharClass );

			if( bEquipAvatar )
			{
				info.AvatarRack = PlayerDataGenerator.MakeSetAvatar( eCharClass, nAvatarSetNumber );
			}

			if( uiPlayerPrefab == null )
			{
				uiPlayerPrefab = EodResourceManager.Get.GetResData( "GameData/Entity/UIPlayer" , eResFileType.Prefab ) as GameObject;
			}

			GameObject tempObject = GameObject.Instantiate( uiPlayerPrefab );
			GameDatascript.Character tableInfo = EodGameDatascriptManager.Get.CharacterTable.GetData( info.GeneralTypeCode );
			tempObject.transform.localScale = Vector3.one * tableInfo.uiCharacterRatio;

			EodEntity entity = tempObject.GetComponent<EodEntity>();
			entity.CharacterInfo = info;
			entity.name = "CreateCharacterUIPlayer";

			entity.ClassType = eCharClass;

			tempObject.SetActive( false );

			return entity;
		}

		/// <summary>
		/// Rebuilds a displayable character from matching data and returns null when the character
		/// table has no row for the code. Otherwise it fills a fresh CharacterInfo with the level,
		/// the name, the given InstanceID and zero experience.
		/// </summary>
		public static EodEntity CreateMatchingUIPlayer( Data.CharacterMatchingData pMatchingData, int InstanceID = 0 )
		{
			GameDatascript.Character tableInfo = EodGameDatascriptManager.Get.CharacterTable.GetData( pMatchingData.CharacterGeneralTypeCode );
						
			if ( tableInfo == null )
			{
				return null;
			}

			int nLevel = pMatchingData.m_nLevel;
			global::PelveBex.EvilOfDarkness.Define.Character.eClass tempClass = tableInfo.classType;

			Data.CharacterInfo info = new Data.CharacterInfo();
			info.InstanceID = InstanceID;
			info.GeneralTypeCode = tableInfo.generalTypeCode;
			info.Level = nLevel;
			info.Experience = 0;
			info.Name = pMatchingData.strName;
			
			int avatarID = 0;
			// Avatars get sequential IDs starting at 1 and take the class from the table row. Each
			// part model code comes from the avatar table row for that avatar's code.
			foreach (Data.CharacterDataInfo cdi in pMatchingData.AvatarRack)
			{
				avatarID++;
				Data.AvatarInfo avat = new Data.AvatarInfo();
				avat.ID = avatarID;
				avat.GeneralTypeCode = cdi.GeneralTypeCode;
				avat.EquipType = cdi.EquipType;
				avat.ClassType = tempClass;
				avat.Count = 1;
				avat.IsEquipCheck = cdi.IsEquipCheck;
				GameDatascript.Avatar avatarTableData = EodGameDatascriptManager.Get.AvatarTable.GetData( avat.GeneralTypeCode );
				avat.PartModelCode = avatarTableData.avatarPartsGeneralCode;
				info.AvatarRack.Add ( avat );
			}

			// Items get IDs from 1000 upward, are all marked equipped and unenhanced, and take
			// their part model from the item table. Two avatars and three items give avatar IDs 1
			// and 2 and item IDs 1000, 1001 and 1002.
			ulong itemID = 0;
			foreach( Data.CharacterDataInfo cdi in pMatchingData.ItemRack )
			{
				GameDatascript.Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData( cdi.GeneralTypeCode );
				avatarID++;
				Data.ItemInfo item = new Data.ItemInfo();
				item.ID = 1000 + itemID++;
				item.GeneralTypeCode = cdi.GeneralTypeCode;
				item.IsEquipCheck = true;
				item.EquipType = cdi.EquipType;
				item.Count = 1;
				item.ItemGrade = cdi.ItemGrade;
				item.Grade = (int)cdi.ItemGrade;
				item.EnhanceLevel = 0;
				item.PartModelCode = itemData.partModelCode;

				info.ItemRack.Add( item );
			}

			// This local shadows the static uiPlayerPrefab, so the cache used by the other UI
			// builders is left untouched. The object comes from LoadGameData with no Instantiate
			// call, and the scale, the entity fields and SetActive(false) are applied to it
			// directly.
			GameObject uiPlayerPrefab = EodResourceManager.Get.LoadGameData( "GameData/Entity/UIPlayer" );

			GameDatascript.Character tableInfo2 = EodGameDatascriptManager.Get.CharacterTable.GetData( info.GeneralTypeCode );
			uiPlayerPrefab.transform.localScale = Vector3.one * tableInfo2.uiCharacterRatio;
			
			EodEntity entity = uiPlayerPrefab.GetComponent<EodEntity>();
			entity.ClassType = tableInfo2.classType;
			entity.m_bMainPlayer = true;
			entity.CharacterInfo = info;

			entity.name = "PartyUIPlayer";

			uiPlayerPrefab.SetActive( false );

			return entity;
		}

		/// <summary>
		/// Uses the uiPlayerPrefab field and loads the UIPlayer path into it when the field is
		/// empty.
		/// </summary>
		public static EodEntity CreateInvenUIPlayer( Data.CharacterInfo info )
		{
			if( uiPlayerPrefab == null )
			{
				uiPlayerPrefab = EodResourceManager.Get.GetResData( "GameData/Entity/UIPlayer" , eResFileType.Prefab ) as GameObject;
			}

			GameObject tempObject = GameObject.Instantiate( uiPlayerPrefab );
			EodEntity entity = tempObject.GetComponent<EodEntity>();
			// Unlike CreateUIPlayer, this sets a Blue force and the player kind and writes
			// ClassType back into info, but applies no uiCharacterRatio scale.
			entity.ForceType = EodEntity.eForce.Blue;
			entity.ClassKind = EClassKind.Player;

			GameDatascript.Character tableInfo = EodGameDatascriptManager.Get.CharacterTable.GetData( info.GeneralTypeCode );
			entity.ClassType = tableInfo.classType;

			entity.m_bMainPlayer = true;
			
			info.ClassType = entity.ClassType;
			entity.CharacterInfo = info;
			entity.name = "InvenPlayer";

			tempObject.SetActive( false );

			return entity;
		}

		/// <summary>
		/// Builds a monster from the shared prefab, reloading it on every call and overwriting the
		/// cache that CreateMySupporter reuses. The leader is handed to the AI component when the
		/// prefab has one.
		/// </summary>
		public static EodEntity CreateMonster( EodEntity leader, Data.CharacterInfo info, GameDatascript.Monster monsterData, EodEntity.eForce forceType )
		{
			monsterPrefab = null;
			monsterPrefab = EodResourceManager.Get.GetResData( "GameData/Entity/Monster" , eResFileType.Prefab ) as GameObject;

			GameObject tempObject = GameObject.Instantiate( monsterPrefab );

			EodEntity entity = tempObject.GetComponent<EodEntity>();

			if( tempObject.GetComponent<EodEntityMonsterAIComponent>() != null )
				tempObject.GetComponent<EodEntityMonsterAIComponent>().Leader = leader;

			// Only the Normal_Boss, Hero_Monster and Named grades switch on the boss top bar,
			// titled with the monster name in the current language. Other grades, or a null
			// monsterData, leave the bar untouched.
			if( tempObject.GetComponent<EodEntityBossTopHpBarComponent>() != null )
			{
				if ( monsterData != null )
				{
					if ( monsterData.monsterGradeType == TableEnum.eMonsterGrade.Normal_Boss ||
						monsterData.monsterGradeType == TableEnum.eMonsterGrade.Hero_Monster ||
						monsterData.monsterGradeType == TableEnum.eMonsterGrade.Named )
					{
						string strMonsterName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( monsterData.nameTextKey );
						tempObject.GetComponent<EodEntityBossTopHpBarComponent>().StartBossType( strMonsterName );
					}
				}
			}

			entity.ForceType = forceType;
			entity.ClassKind = EClassKind.Monster;
			entity.MonsterGrade = monsterData.monsterGradeType;

			// ClassType here is whatever the prefab's EodEntity holds, and callers such as
			// CreateMonsterBySpawn overwrite it afterwards.
			info.ClassType = entity.ClassType;
			entity.CharacterInfo = info;

			if ( entity.transform.GetComponent<EodEntityHPGaugeComponent>() != null )
			{
				entity.transform.GetComponent<EodEntityHPGaugeComponent>().SetHPGaugeColor( entity.ForceType );
			}

			// Registration happens here, so any change a caller makes afterwards applies to an
			// entity the manager already holds.
			EodEntityManager.Get.Attach( entity );

			return entity;
		}

		/// <summary>
		/// Builds data for a servant. The name comes from the servant table in the current
		/// language, the equipment and item lists start empty, the class is NONE, and
		/// MakeDefaultSkills supplies the default skills for the same code.
		/// </summary>
		public static Data.CharacterInfo CreateSupportCharacterInfo( int monsterGeneralTypeCode, int nLevel )
		{
			GameDatascript.Servant servantData = EodGameDatascriptManager.Get.ServantTable.GetData( monsterGeneralTypeCode );
			Data.CharacterInfo info = new Data.CharacterInfo();
			info.InstanceID = ++monsterTempID;
			info.GeneralTypeCode = monsterGeneralTypeCode;
			info.Level = nLevel;
			info.Experience = 0;
			info.EquipItems = new List<ulong>();
			info.ItemRack = new List<Data.ItemInfo>();
			info.ClassType = global::PelveBex.EvilOfDarkness.Define.Character.eClass.NONE;
			info.Name = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( servantData.nameTextKey );
			PlayerDataGenerator.MakeDefaultSkills( info, monsterGeneralTypeCode, false );

			return info;
		}

		/// <summary>
		/// Spawns a summoned servant at creatorLevel on land between 1 and 3 units from
		/// creatorPosition, with grade MySummon and the servant's summon grade. It uses the cached
		/// monster prefab and loads it only when the cache is empty.
		/// </summary>
		public static EodEntity CreateMySupporter( EodEntity leader, Vector3 creatorPosition, int creatorLevel, GameDatascript.Servant servantData, EodEntity.eForce forceType, bool bNetPlayer = false, int nEntityKey = -1, float fLife = 0f )
		{
			GameDatascript.MonsterSpawnTable monsterSpawnTable = EodGameDatascriptManager.Get.MonsterSpawnTable;
			Data.CharacterInfo info = CreateSupportCharacterInfo( servantData.generalTypeCode, creatorLevel );

			if( monsterPrefab == null )
			{
				monsterPrefab = EodResourceManager.Get.GetResData( "GameData/Entity/Monster" , eResFileType.Prefab ) as GameObject;
			}

			GameObject tempObject = GameObject.Instantiate( monsterPrefab );
			EodEntity entity = tempObject.GetComponent<EodEntity>();

			if( tempObject.GetComponent<EodEntityMonsterAIComponent>() != null )
				tempObject.GetComponent<EodEntityMonsterAIComponent>().Leader = leader;

			entity.ForceType = forceType;
			entity.Position = EodMap.GetLandPositionByRange( creatorPosition, 1f, 3f );
			entity.ClassKind = EClassKind.Monster;
			entity.MonsterGrade = TableEnum.eMonsterGrade.MySummon;
			entity.SummonGrade = servantData.summonGrade;
			entity.IsMySummonFriend = true;
			entity.name = info.Name;

			// The servant is stored with the Summon class, which LoadActions reads as a monster;
			// it has no character table entry.
			info.ClassType = global::PelveBex.EvilOfDarkness.Define.Character.eClass.Summon;
			entity.CharacterInfo = info;

			if ( entity.transform.GetComponent<EodEntityHPGaugeComponent>() != null )
			{
				entity.transform.GetComponent<EodEntityHPGaugeComponent>().SetHPGaugeColor( entity.ForceType );
			}

			// Registration depends on bNetPlayer. Local summons go through Attach, and network
			// summons go through AttachNetEntity only when nEntityKey is not -1; with -1, neither
			// call is made. In every case the entity is then added to the dictionary under its
			// _EntityKey.
			entity.m_bNetworkUser = bNetPlayer;
			if( bNetPlayer == false )
			{
				EodEntityManager.Get.Attach( entity );
			}
			else
			{
				if( nEntityKey != -1 ) // 특별히 Entity를 지정해줘야 할 때만.
				{
					EodEntityManager.Get.AttachNetEntity( entity, nEntityKey );
				}
			}
			EodEntityManager.Get.AddDictionaryEntity( entity._EntityKey, entity );	//리모트에서 소환하는건 예외처리. 무조건 딕셔너리에 넣도록.

			// The Spawn state and the servant effect are applied only after registration and after
			// CharacterInfo is assigned.
			entity.ActivateEntityState( EodEntity.eState.Spawn );
			entity.CreateServantEffect();			

			// Network summons take their max life from fLife, for both the net user value and the
			// UI, and then refresh the HP bar when one exists. Local summons ignore fLife.
			if( bNetPlayer )
			{
				entity.GetCombateAblility().SetNetUserMaxLife = fLife;
				entity.GetCombateAblility().UIMaxLife = fLife;
				if ( entity.transform.GetComponent<EodEntityHPGaugeComponent>() != null )
				{
					entity.transform.GetComponent<EodEntityHPGaugeComponent>().RefreshHPBar();
				}
			}
			
			return entity;
		}

		/// <summary>
		/// Turns a spawn code into monster data. The spawn row gives the monster code and, through
		/// GetLevel, a level derived from creatorLevel. The row is returned through data so callers
		/// can read the spawn radii, and the info takes the next monsterTempID.
		/// </summary>
		public static Data.CharacterInfo CreateMonsterDataBySpawn( int creatorLevel, int spawnCode, out GameDatascript.MonsterSpawn data )
		{
			GameDatascript.MonsterSpawnTable monsterSpawnTable = EodGameDatascriptManager.Get.MonsterSpawnTable;
			data = monsterSpawnTable.GetData( spawnCode );
			int monsterLevel = data.GetLevel( creatorLevel );
			Data.CharacterInfo info = new Data.CharacterInfo();
			info.InstanceID = ++monsterTempID;
			info.GeneralTypeCode = data.monsterCode;
			info.Level = monsterLevel;
			info.Experience = 0;
			info.EquipItems = new List<ulong>();
			info.ItemRack = new List<Data.ItemInfo>();
			info.ClassType = global::PelveBex.EvilOfDarkness.Define.Character.eClass.NONE;
			PlayerDataGenerator.MakeDefaultSkills( info, data.monsterCode, false );
			
			return info;
		}

		/// <summary>
		/// Creates a spawned monster through CreateMonster, which already attaches it. It then
		/// renames the entity to the localized monster name and places it on land between the row's
		/// spawnMinRadius and spawnMaxRadius from creatorPosition.
		/// </summary>
		public static EodEntity CreateMonsterBySpawn( EodEntity leader, Vector3 creatorPosition, int creatorLevel, int spawnCode, EodEntity.eForce forceType )
		{
			GameDatascript.MonsterSpawn data;
			Data.CharacterInfo info = CreateMonsterDataBySpawn( creatorLevel, spawnCode, out data );
			GameDatascript.Monster monsterData = EodGameDatascriptManager.Get.MonsterTable.GetData( data.monsterCode );

			EodEntity entity = CreateMonster( leader, info, monsterData, forceType );
			entity.name = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( monsterData.nameTextKey );
			entity.Position = EodMap.GetLandPositionByRange( creatorPosition, data.spawnMinRadius, data.spawnMaxRadius );
			entity.ClassKind = EClassKind.Monster;
			entity.MonsterGrade = monsterData.monsterGradeType;
			entity.IsMySummonFriend = true;
			// The monster is flagged as a summon friend with the Summon class, and info is updated
			// to match, replacing the prefab class that CreateMonster copied in.
			entity.ClassType = global::PelveBex.EvilOfDarkness.Define.Character.eClass.Summon;
			info.ClassType = entity.ClassType;

			return entity;
		}
	}
}
