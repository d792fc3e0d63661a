/*
 * Builds client-side character, item, avatar, skill and stage data, mostly from game data tables
 * and random rolls rather than from saved data. SetupItemTable groups every equipable item by
 * required class and equip type into a static lookup. ExtractRewardItems and
 * ExtractRandomEquipItems draw from that lookup, so it must be filled before either of them runs.
 * Two static counters hand out character and item instance IDs, and they keep rising across calls
 * for the life of the process. The character builders assemble a CharacterInfo in a fixed order:
 * identity and level, then avatar and item racks, then active, passive and guardian skill racks.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using System.Collections.Generic;
using UnityEngine;
using static PelveBex.EvilOfDarkness.Define.Item;

namespace PelveBex.EvilOfDarkness.Client
{
    /// <summary>
    /// Data 생성 class.
    /// </summary>
    public static class PlayerDataGenerator
    {
        /// <summary>
        /// itemTable
        /// </summary>
        static Dictionary<eClass, Dictionary<eEquipType, List<GameDatascript.Item>>> itemTable;

        //! Player Character ID
        static int characterID = 1000;

        //! Item id generator
        static ulong itemID = 10000;

        /// <summary>
        /// 아이템 테이블 설정
        /// </summary>
        public static void SetupItemTable()
        {
            // Assigning a new dictionary throws away any earlier lookup, so calling this again
            // rebuilds it from the current item table. The extract methods index this field
            // directly, so if this method has not run they throw on the null field.
            itemTable = new Dictionary<eClass, Dictionary<eEquipType, List<GameDatascript.Item>>>();

            // Each item from the data table is filtered, then filed under its required class and
            // then its equip type. The inner dictionary and list are created the first time each
            // key is seen.
            var items = EodGameDatascriptManager.Get.ItemTable.AllItems;

            // An item is kept only if it is equipable and its required class has an integer value
            // below 4. For example, an equipable item with requiredClass 2 and equipType Helmet
            // ends up in itemTable[(eClass)2][Helmet], and an item with class value 4 or more
            // never enters the lookup.
            foreach (var item in items)
            {
                // 장착불가능한 아이템이라면 제거
                if (item.equipable == false)
                    continue;

                // 직업에 되지 않고 장비도 아니라면 제거
                if ((int)item.requiredClass >= 4)
                    continue;

                // Finds the per-class dictionary or creates it, so later items of the same class
                // add to the same inner dictionary instead of replacing it.
                Dictionary<eEquipType, List<GameDatascript.Item>> targetClass = null;

                // 직업
                if (!itemTable.ContainsKey(item.requiredClass))
                {
                    targetClass = new Dictionary<eEquipType, List<GameDatascript.Item>>();
                    itemTable.Add(item.requiredClass, targetClass);
                }
                else
                {
                    targetClass = itemTable[item.requiredClass];
                }

                // equip type
                List<GameDatascript.Item> targetList = null;
                // Same find-or-create step one level down, keyed by equip type inside the chosen
                // class.
                if (!targetClass.ContainsKey(item.equipType))
                {
                    targetList = new List<GameDatascript.Item>();
                    targetClass.Add(item.equipType, targetList);
                }
                else
                {
                    targetList = targetClass[item.equipType];
                }

                // Lists keep the order of AllItems. Nothing checks for duplicates, so an item
                // listed twice in the source appears twice here and is twice as likely to be drawn
                // by the extract methods.
                targetList.Add(item);
            }
        }

        public static List<ItemInfo> ExtractRewardItems(eClass classType)
        {
            // The dictionary indexer throws KeyNotFoundException when no kept item named this
            // class, for example any class whose integer value is 4 or more.
            Dictionary<eEquipType, List<GameDatascript.Item>> classItems = itemTable[classType];
            List<ItemInfo> extractedItems = new List<ItemInfo>();

            // Walks equip type values 0 through 12 and skips those IsConcernedType rejects. An
            // accepted type with no entry in the class dictionary adds nothing, so the result
            // holds at most one item per accepted type.
            for (int type = 0; type < 13; ++type)
            {
                eEquipType eType = (eEquipType)type;

                if (!IsConcernedType(eType))
                    continue;

                List<GameDatascript.Item> eTypeItems = null;
                if (classItems.TryGetValue(eType, out eTypeItems))
                {
                    // Unity's integer Random.Range(0, 0) returns 0, which would index past the end
                    // of an empty list; this check skips empty lists before the roll.
                    if (eTypeItems.Count == 0)
                        continue;

                    // The upper bound is exclusive, so with 4 candidates the index is one of 0, 1,
                    // 2 or 3, each equally likely.
                    int random = UnityEngine.Random.Range(0, eTypeItems.Count);
                    var partsItem = eTypeItems[random];

                    ItemInfo newItem = new ItemInfo();
                    // The pre-increment shares the static itemID with ExtractRandomEquipItems. The
                    // first item generated gets 10001, and IDs keep rising across both methods and
                    // every call.
                    newItem.ID = ++itemID;                                          // create unique id
                    newItem.GeneralTypeCode = partsItem.generalTypeCode;

                    // Reward items are created unequipped, as a single Normal-grade piece with
                    // enhance level 0. Unlike ExtractRandomEquipItems, this method does not pass
                    // them through SetItemSocketOption.
                    newItem.IsEquipCheck = false;
                    newItem.EquipType = partsItem.equipType;
                    newItem.Count = 1;

                    newItem.ItemGrade = eGrade.Normal;                                  // 일반 등급
                    newItem.EnhanceLevel = 0;										// 기본 0 레벨
                    newItem.PartModelCode = partsItem.partModelCode;

                    extractedItems.Add(newItem);
                }
            }

            // One entry per accepted equip type that has candidates for the class, in equip type
            // order.
            return extractedItems;
        }

        public static List<ItemInfo> ExtractRandomEquipItems(eClass classType)
        {
            // Same lookup as in ExtractRewardItems; it throws the same KeyNotFoundException for a
            // class with no kept items.
            Dictionary<eEquipType, List<GameDatascript.Item>> classItems = itemTable[classType];
            List<ItemInfo> extractedItems = new List<ItemInfo>();

            for (int type = 0; type < 13; ++type)
            {
                eEquipType eType = (eEquipType)type;

                if (!IsConcernedType(eType))
                {
                    continue;
                }

                List<GameDatascript.Item> eTypeItems = null;
                // Types with no entry for the class add nothing; types with an entry may still add
                // nothing, depending on the roll below.
                if (classItems.TryGetValue(eType, out eTypeItems))
                {
                    // The lower bound of -1 adds a "leave this slot empty" outcome. With 3
                    // candidates the roll is -1, 0, 1 or 2, so the slot stays empty one time in
                    // four. An empty list gives Range(-1, 0), which always returns -1, so that
                    // slot is skipped as well.
                    int random = UnityEngine.Random.Range(-1, eTypeItems.Count);
                    if (random == -1)
                    {
                        continue;
                    }

                    var partsItem = eTypeItems[random];
                    ItemInfo newItem = new ItemInfo();
                    newItem.ID = ++itemID;                                                  // create unique id
                    newItem.GeneralTypeCode = partsItem.generalTypeCode;

                    // These items are marked equipped. This matches MakeRandomCharacterByClass,
                    // which puts the ID of every item returned here into EquipItems.
                    newItem.IsEquipCheck = true;
                    newItem.EquipType = partsItem.equipType;
                    newItem.Count = 1;
                    newItem.ItemGrade = eGrade.Normal;                                      // 일반 등급
                    newItem.EnhanceLevel = 0;                                               // 기본 0 레벨

                    newItem.PartModelCode = partsItem.partModelCode;

                    // 옵션 아이템 설정(옵션 설정은 여기서 설정)
                    SetItemSocketOption(newItem);

                    // Each added item has already passed through SetItemSocketOption, so socket
                    // options are applied before the item reaches the list.
                    extractedItems.Add(newItem);
                }
            }

            return extractedItems;
        }

        public static List<AvatarInfo> ExtractRandomEquipAvatar(eClass classType)
        {
            // Each supported class gets three pieces with fixed IDs: Helmet as 1, Clothes as 2 and
            // Avata_Effect as 3. Any class other than KNIGHT, ARCHER or ROGUE falls through the
            // switch and gets an empty list.
            List<AvatarInfo> avatarList = new List<AvatarInfo>();

            switch (classType)
            {
                case eClass.KNIGHT:
                    {
                        var boots = new AvatarInfo();
                        boots.ID = 1;
                        // The exclusive upper bound means this picks one of five consecutive
                        // codes, from 1010101 through 1010105. Every code in each range must have
                        // an avatar table row, because the part model code is read straight from
                        // the GetData result.
                        boots.GeneralTypeCode = UnityEngine.Random.Range(1010101, 1010106);
                        boots.EquipType = eEquipType.Helmet;
                        boots.ClassType = classType;
                        boots.Count = 1;
                        boots.IsEquipCheck = true;
                        boots.PartModelCode = EodGameDatascriptManager.Get.AvatarTable.GetData(boots.GeneralTypeCode).avatarPartsGeneralCode;
                        avatarList.Add(boots);

                        var topList = new AvatarInfo();
                        topList.ID = 2;
                        // Same roll for the Clothes slot over its own five-code range. Its part
                        // model code is likewise taken from the avatar table row for the chosen
                        // code.
                        topList.GeneralTypeCode = UnityEngine.Random.Range(1010201, 1010206);
                        topList.EquipType = eEquipType.Clothes;
                        topList.ClassType = classType;
                        topList.Count = 1;
                        topList.IsEquipCheck = true;
                        topList.PartModelCode = EodGameDatascriptManager.Get.AvatarTable.GetData(topList.GeneralTypeCode).avatarPartsGeneralCode;
                        avatarList.Add(topList);

                        var weapon = new AvatarInfo();
                        weapon.ID = 3;
                        // The third piece goes into the Avata_Effect slot, with its code rolled
                        // from a third five-code range.
                        weapon.GeneralTypeCode = UnityEngine.Random.Range(1010301, 1010306);
                        weapon.EquipType = eEquipType.Avata_Effect;
                        weapon.ClassType = classType;
                        weapon.Count = 1;
                        weapon.IsEquipCheck = true;
                        weapon.PartModelCode = EodGameDatascriptManager.Get.AvatarTable.GetData(weapon.GeneralTypeCode).avatarPartsGeneralCode;
                        avatarList.Add(weapon);
                        break;
                    }

                // Same three-piece shape as the KNIGHT block. The only differences are the code
                // ranges, which give five choices per slot.
                case eClass.ARCHER:
                    {
                        var boots = new AvatarInfo();
                        boots.ID = 1;
                        boots.GeneralTypeCode = UnityEngine.Random.Range(2010101, 2010106);
                        boots.EquipType = eEquipType.Helmet;
                        boots.ClassType = classType;
                        boots.Count = 1;
                        boots.IsEquipCheck = true;
                        boots.PartModelCode = EodGameDatascriptManager.Get.AvatarTable.GetData(boots.GeneralTypeCode).avatarPartsGeneralCode;
                        avatarList.Add(boots);

                        var topList = new AvatarInfo();
                        topList.ID = 2;
                        topList.GeneralTypeCode = UnityEngine.Random.Range(2010201, 2010206);
                        topList.EquipType = eEquipType.Clothes;
                        topList.ClassType = classType;
                        topList.Count = 1;
                        topList.IsEquipCheck = true;
                        topList.PartModelCode = EodGameDatascriptManager.Get.AvatarTable.GetData(topList.GeneralTypeCode).avatarPartsGeneralCode;
                        avatarList.Add(topList);

                        var weapon = new AvatarInfo();
                        weapon.ID = 3;
                        weapon.GeneralTypeCode = UnityEngine.Random.Range(2010301, 2010306);
                        weapon.EquipType = eEquipType.Avata_Effect;
                        weapon.ClassType = classType;
                        weapon.Count = 1;
                        weapon.IsEquipCheck = true;
                        weapon.PartModelCode = EodGameDatascriptManager.Get.AvatarTable.GetData(weapon.GeneralTypeCode).avatarPartsGeneralCode;
                        avatarList.Add(weapon);
                        break;
                    }

                // Same three-piece shape again, with this class's own five-code ranges per slot.
                case eClass.ROGUE:
                    {
                        var boots = new AvatarInfo();
                        boots.ID = 1;
                        boots.GeneralTypeCode = UnityEngine.Random.Range(3010101, 3010106);
                        boots.EquipType = eEquipType.Helmet;
                        boots.ClassType = classType;
                        boots.Count = 1;
                        boots.IsEquipCheck = true;
                        boots.PartModelCode = EodGameDatascriptManager.Get.AvatarTable.GetData(boots.GeneralTypeCode).avatarPartsGeneralCode;
                        avatarList.Add(boots);

                        var topList = new AvatarInfo();
                        topList.ID = 2;
                        topList.GeneralTypeCode = UnityEngine.Random.Range(3010201, 3010206);
                        topList.EquipType = eEquipType.Clothes;
                        topList.ClassType = classType;
                        topList.Count = 1;
                        topList.IsEquipCheck = true;
                        topList.PartModelCode = EodGameDatascriptManager.Get.AvatarTable.GetData(topList.GeneralTypeCode).avatarPartsGeneralCode;
                        avatarList.Add(topList);

                        var weapon = new AvatarInfo();
                        weapon.ID = 3;
                        weapon.GeneralTypeCode = UnityEngine.Random.Range(3010301, 3010306);
                        weapon.EquipType = eEquipType.Avata_Effect;
                        weapon.ClassType = classType;
                        weapon.Count = 1;
                        weapon.IsEquipCheck = true;
                        weapon.PartModelCode = EodGameDatascriptManager.Get.AvatarTable.GetData(weapon.GeneralTypeCode).avatarPartsGeneralCode;
                        avatarList.Add(weapon);
                        break;
                    }
            }
            // Avatar IDs restart at 1 on every call. Unlike item IDs, they are unique only within
            // one character's rack.
            return avatarList;
        }

        private static string GetRandomName()
        {
            // Ten first-name parts. The roll below must stay within this count.
            List<string> firstNames = new List<string>()
        {
   "Arc", "Hero", "Dark", "Cross",  "Devil", "Knight", "Bear", "Race", "Fight", "Spider"
        };
            // Random.Range(0, 10) returns 0 to 9, matching the ten entries above.
            int first = UnityEngine.Random.Range(0, 10);

            List<string> secondNames = new List<string>()
        {
            "Force", "Moon", "Cat", "Fox", "Knight", "Mare", "Bear", "Man", "Girl"
        };
            // Random.Range(0, 9) returns 0 to 8, matching the nine second parts, which gives 90
            // combinations. For example, rolls 2 and 1 pick "Dark" and "Moon".
            int second = UnityEngine.Random.Range(0, 9);

            // The parts are joined with no separator, giving "DarkMoon". Two calls can return the
            // same name, because nothing tracks names already used.
            string name = firstNames[first] + secondNames[second];
            return name;
        }

        public static CharacterInfo MakeRandomCharacterByClass(eClass classType)
        {
            // Starts from level 1 when the current scene has no local player entity. Otherwise the
            // base is that entity's level, so generated characters track the player.
            var rand_level = 1;
            if (global::EodSceneManager.Get.CurrentScene.GetMyEntity() != null)
            {
                rand_level = global::EodSceneManager.Get.CurrentScene.GetMyEntity().Level;
            }

            // Random.Range(0, 3) yields 0, 1 or 2, so after subtracting 1 the offset is -1, 0 or
            // +1.
            int rand_num = UnityEngine.Random.Range(0, 3) - 1;  // 최소 -1 부터 최대 lv1+2 까지 (0, 1, 2)
            int resultLevel = rand_level + rand_num;
            // The result is clamped to 1..50. For example, base level 1 with offset -1 gives 0,
            // which becomes 1; base level 50 with offset +1 gives 51, which becomes 50.
            if (resultLevel <= 0)
            {
                resultLevel = 1;
            }

            if (resultLevel > 50)
            {
                resultLevel = 50;
            }

            // The class row supplies the type code. Base status, and every skill lookup below, are
            // keyed by that code rather than by the class.
            var charSpecData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(classType);
            var mainCharacter = new CharacterInfo();

            // Pre-increment of the static characterID. The first character built gets 1001, and
            // the counter is shared with the channel, party and NPC builders.
            mainCharacter.InstanceID = ++characterID;
            mainCharacter.GeneralTypeCode = charSpecData.generalTypeCode;
            mainCharacter.Level = resultLevel;
            mainCharacter.Experience = 0;
            mainCharacter.Name = GetRandomName();

            // 기본 스텟 설정
            var playerLevelData = EodGameDatascriptManager.Get.PlayerBaseStatusTable.GetDataPerLevel(mainCharacter.GeneralTypeCode, mainCharacter.Level);

            // Equip Items
            mainCharacter.AvatarRack = ExtractRandomEquipAvatar(classType);
            // Avatars are rolled per class, and items are rolled per accepted equip type. Some
            // item slots may come back empty, as explained in ExtractRandomEquipItems.
            mainCharacter.ItemRack = ExtractRandomEquipItems(classType);

            // EquipItems gets the ID of every item in ItemRack, so every rolled item counts as
            // worn.
            mainCharacter.EquipItems = new List<ulong>();
            foreach (var item in mainCharacter.ItemRack)
            {
                mainCharacter.EquipItems.Add(item.ID);
            }

            // Skills
            MakeDefaultSkills(mainCharacter, mainCharacter.GeneralTypeCode, true);
            // Level is already set at this point, which matters because MakeDefaultSkills compares
            // each skill's open level with it. Passive and guardian racks are then built from the
            // character's type code, and each replaces whatever rack was there.
            MakeDefaultPassiveSkills(mainCharacter, mainCharacter.GeneralTypeCode, false);
            MakeDefaultGuardianSkills(mainCharacter, mainCharacter.GeneralTypeCode, false);

            return mainCharacter;
        }

        public static CharacterInfo MakeChannelCharacterByClass(int nCharacterTypeCode, string strUserName, List<CharacterDataInfo> lstAvatar, List<CharacterDataInfo> lstItem, int nLevel)
        {
            // An unknown type code returns null before a character ID is used, so the static
            // counter does not advance for failed calls.
            var characterData = EodGameDatascriptManager.Get.CharacterTable.GetData(nCharacterTypeCode);
            if (characterData == null)
            {
                return null;
            }

            // nLevel is used only when the scene has no local player entity. When one exists, its
            // level replaces nLevel.
            var rand_level = nLevel;
            var classType = characterData.classType;
            if (global::EodSceneManager.Get.CurrentScene.GetMyEntity() != null)
            {
                rand_level = global::EodSceneManager.Get.CurrentScene.GetMyEntity().Level;
            }

            // GeneralTypeCode is taken from the class row reached through the type code, not from
            // nCharacterTypeCode itself.
            var charSpecData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(classType);
            var mainCharacter = new CharacterInfo();

            // Consumes the next value of the shared static characterID, exactly as the random
            // builder does.
            mainCharacter.InstanceID = ++characterID;
            mainCharacter.GeneralTypeCode = charSpecData.generalTypeCode;
            mainCharacter.Level = rand_level;
            mainCharacter.Experience = 0;
            mainCharacter.Name = strUserName;

            // 기본 스텟 설정
            var playerLevelData = EodGameDatascriptManager.Get.PlayerBaseStatusTable.GetDataPerLevel(mainCharacter.GeneralTypeCode, mainCharacter.Level);

            // Equip Avatar
            int avatarRIndex = 0;
            // Avatar IDs count up from 1 in list order, and the source entry's equip flag is
            // carried over. Each entry's code needs an avatar table row, because its part model
            // code is read directly. Entries are appended to the AvatarRack the new CharacterInfo
            // already holds.
            foreach (CharacterDataInfo item in lstAvatar)
            {
                ++avatarRIndex;
                AvatarInfo newAvatarItem = new AvatarInfo();
                newAvatarItem.ID = avatarRIndex;
                newAvatarItem.GeneralTypeCode = item.GeneralTypeCode;
                newAvatarItem.EquipType = item.EquipType;
                newAvatarItem.ClassType = classType;
                newAvatarItem.Count = 1;
                newAvatarItem.IsEquipCheck = item.IsEquipCheck;
                newAvatarItem.PartModelCode = EodGameDatascriptManager.Get.AvatarTable.GetData(newAvatarItem.GeneralTypeCode).avatarPartsGeneralCode;
                mainCharacter.AvatarRack.Add(newAvatarItem);
            }

            // Equip Items
            ulong nInitItemID = 0;
            // Items get IDs 1000, 1001 and so on, restarting on every call and separate from the
            // static itemID. Every item is marked equipped whatever the source says. Each code
            // must exist in the item table, because partModelCode is read from the lookup result.
            foreach (CharacterDataInfo item in lstItem)
            {
                GameDatascript.Item data = EodGameDatascriptManager.Get.ItemTable.GetData(item.GeneralTypeCode);

                ++avatarRIndex;
                ItemInfo newItem = new ItemInfo();
                newItem.ID = 1000ul + nInitItemID++;
                newItem.GeneralTypeCode = item.GeneralTypeCode;
                newItem.IsEquipCheck = true;
                newItem.EquipType = item.EquipType;
                newItem.Count = 1;
                newItem.ItemGrade = eGrade.Normal;                                      // 일반 등급
                newItem.EnhanceLevel = 0;                                               // 기본 0 레벨
                newItem.PartModelCode = data.partModelCode;

                mainCharacter.ItemRack.Add(newItem);
            }

            // Skills
            MakeDefaultSkills(mainCharacter, mainCharacter.GeneralTypeCode, true);
            // Active skills are built with useSkill true, so lanes are assigned from the level
            // chosen above. Passive and guardian racks are then built from the type code.
            MakeDefaultPassiveSkills(mainCharacter, mainCharacter.GeneralTypeCode, false);
            MakeDefaultGuardianSkills(mainCharacter, mainCharacter.GeneralTypeCode, false);

            return mainCharacter;
        }

        public static CharacterInfo MakePartyCharacterByClass(CharacterNetCreateData pMatchingUserData, int nLevel)
        {
            // Unpacks the matching data and then follows the same steps as
            // MakeChannelCharacterByClass. The only difference is the handling of active skills.
            int nCharacterTypeCode = pMatchingUserData.CharacterGeneralTypeCode;
            string strUserName = pMatchingUserData.strName;
            List<CharacterDataInfo> lstAvatar = pMatchingUserData.AvatarRack;
            List<CharacterDataInfo> lstItem = pMatchingUserData.ItemRack;

            // Returns null for an unknown character type code before any ID is consumed.
            var characterData = EodGameDatascriptManager.Get.CharacterTable.GetData(nCharacterTypeCode);
            if (characterData == null)
            {
                return null;
            }

            // As in the channel builder, the local player entity's level replaces nLevel whenever
            // an entity exists.
            var rand_level = nLevel;
            var classType = characterData.classType;
            if (global::EodSceneManager.Get.CurrentScene.GetMyEntity() != null)
            {
                rand_level = global::EodSceneManager.Get.CurrentScene.GetMyEntity().Level;
            }

            var charSpecData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(classType);
            var mainCharacter = new CharacterInfo();

            // Party members draw from the same static characterID counter as all other generated
            // characters.
            mainCharacter.InstanceID = ++characterID;
            mainCharacter.GeneralTypeCode = charSpecData.generalTypeCode;
            mainCharacter.Level = rand_level;
            mainCharacter.Experience = 0;
            mainCharacter.Name = strUserName;

            // 기본 스텟 설정
            var playerLevelData = EodGameDatascriptManager.Get.PlayerBaseStatusTable.GetDataPerLevel(mainCharacter.GeneralTypeCode, mainCharacter.Level);

            // Equip Avatar
            int avatarRIndex = 0;
            // Avatar IDs start at 1 in list order, and each code must resolve in the avatar table
            // for its part model code.
            foreach (CharacterDataInfo item in lstAvatar)
            {
                ++avatarRIndex;
                AvatarInfo newAvatarItem = new AvatarInfo();
                newAvatarItem.ID = avatarRIndex;
                newAvatarItem.GeneralTypeCode = item.GeneralTypeCode;
                newAvatarItem.EquipType = item.EquipType;
                newAvatarItem.ClassType = classType;
                newAvatarItem.Count = 1;
                newAvatarItem.IsEquipCheck = item.IsEquipCheck;
                newAvatarItem.PartModelCode = EodGameDatascriptManager.Get.AvatarTable.GetData(newAvatarItem.GeneralTypeCode).avatarPartsGeneralCode;
                mainCharacter.AvatarRack.Add(newAvatarItem);
            }

            // Equip Items
            ulong nInitItemID = 0;
            // Item IDs restart at 1000 per call. Each item is forced to equipped, Normal grade and
            // enhance level 0, and its part model code comes from the item table.
            foreach (CharacterDataInfo item in lstItem)
            {
                GameDatascript.Item data = EodGameDatascriptManager.Get.ItemTable.GetData(item.GeneralTypeCode);

                ++avatarRIndex;
                ItemInfo newItem = new ItemInfo();
                newItem.ID = 1000ul + nInitItemID++;
                newItem.GeneralTypeCode = item.GeneralTypeCode;
                newItem.IsEquipCheck = true;
                newItem.EquipType = item.EquipType;
                newItem.Count = 1;
                newItem.ItemGrade = eGrade.Normal;                                      // 일반 등급
                newItem.EnhanceLevel = 0;                                               // 기본 0 레벨
                newItem.PartModelCode = data.partModelCode;

                mainCharacter.ItemRack.Add(newItem);
            }

            // Skills
            foreach (var skillInfo in pMatchingUserData.ActiveSkillRack)
            {
                // Active skills are appended exactly as they arrive in the matching data instead
                // of being rebuilt by MakeDefaultSkills, so their lanes and equip states are kept
                // as received.
                mainCharacter.ActiveSkillRack.Add(skillInfo);
            }

            // Passive and guardian racks are still built locally from the type code and replace
            // any existing racks.
            MakeDefaultPassiveSkills(mainCharacter, mainCharacter.GeneralTypeCode, false);
            MakeDefaultGuardianSkills(mainCharacter, mainCharacter.GeneralTypeCode, false);

            return mainCharacter;
        }

        public static CharacterInfo MakeRandomNpcByClass(eClass classType, string strName = "")
        {
            // An NPC gets only identity fields: a fresh instance ID, the class's type code, level
            // 1 and no experience. No avatar, item or skill racks are built here.
            var charSpecData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(classType);
            var mainCharacter = new CharacterInfo();

            mainCharacter.InstanceID = ++characterID;
            mainCharacter.GeneralTypeCode = charSpecData.generalTypeCode;
            mainCharacter.Level = 1;
            mainCharacter.Experience = 0;

            // Only the exact empty string triggers a random name. A null argument fails this
            // comparison and is stored as the name.
            if (strName == string.Empty)
                mainCharacter.Name = GetRandomName();
            else mainCharacter.Name = strName;

            return mainCharacter;
        }

        public static CharacterInfo GenerateRandomCharacter()
        {
            // Rolls one of the first three class values and builds a full random character of that
            // class.
            return MakeRandomCharacterByClass(RandomCharacterClass);
        }

        public static void MakeDefaultSkills(CharacterInfo info, int CharacterCode, bool useSkill = false)
        {
            // For monsters, the code used for the skill lookup may be swapped for another type
            // code that the monster or servant row points to.
            var characterTypeCode = CharacterCode;
            if (info.ClassType == eClass.MONSTER)
            {
                // The monster table is checked first, and the servant table only when there is no
                // monster row. A targetTypeCode of 0 or less keeps the original code.
                var monster = global::EodGameDatascriptManager.Get.MonsterTable.GetData(characterTypeCode);
                if (monster != null)
                {
                    if (monster.targetTypeCode > 0)
                        characterTypeCode = monster.targetTypeCode;
                }
                else
                {
                    var servant = global::EodGameDatascriptManager.Get.ServantTable.GetData(characterTypeCode);
                    if (servant != null && servant.targetTypeCode > 0)
                        characterTypeCode = servant.targetTypeCode;
                }
            }

            List<SkillInfo> skillRack = new List<SkillInfo>();
            // The order of this list decides which skills get lanes 0 to 3, and which skill gets
            // lane 4 because it comes last.
            var skills = global::EodGameDatascriptManager.Get.SkillTable.GetNonBasicSkills(characterTypeCode);
            int useSkillCount = 0;
            int index = 0;
            foreach (var skill in skills)
            {
                var skillInfo = new SkillInfo();
                skillInfo.GeneralTypeCode = skill.generalTypeCode;
                skillInfo.OpenLevel = skill.openLevel;
                // These four classes get lane assignment. Every other class, monsters included,
                // gets each skill equipped with OpenLevel 0.
                if (info.ClassType == eClass.KNIGHT || info.ClassType == eClass.ARCHER || info.ClassType == eClass.ROGUE || info.ClassType == eClass.ASSASSIN)
                {
                    if (useSkill == true)
                    {
                        skillInfo.OpenLevel = skill.openLevel;
                        // Up to four skills already unlocked at the character's level fill lanes 0
                        // to 3 in list order, with the equip state taken from the table's
                        // openState. For example, at level 5 with open levels 1, 3, 8, 2, 4, 1,
                        // the skills at indexes 0, 1, 3 and 4 get lanes 0 to 3, and index 2 gets
                        // no lane.
                        if (info.Level >= skillInfo.OpenLevel && useSkillCount < 4)
                        {
                            skillInfo.IsEquip = skill.openState;
                            skillInfo.SkillLaneIndex = useSkillCount;
                            ++useSkillCount;
                        }
                        // The last skill always ends up equipped in lane 4, even if its open level
                        // is above the character's level. This overrides any lane it got just
                        // above, although the counter was already increased.
                        if (index == skills.Count - 1)
                        {
                            skillInfo.IsEquip = true;
                            skillInfo.SkillLaneIndex = 4;
                        }
                    }
                    else
                    {
                        skillInfo.OpenLevel = skill.openLevel;
                        // Without useSkill, only the last skill is touched. It is equipped in lane
                        // 4 and typed Action, while the others keep SkillInfo defaults apart from
                        // code and open level.
                        if (index == skills.Count - 1)
                        {
                            skillInfo.IsEquip = true;
                            skillInfo.SkillLaneIndex = 4;
                            skillInfo.SkillType = TableEnum.eSkillType.Action;
                        }
                    }
                }
                else
                {
                    // Non-player classes get every skill equipped and unlocked from the start.
                    skillInfo.IsEquip = true;
                    skillInfo.OpenLevel = 0;
                }

                skillRack.Add(skillInfo);
                ++index;
            }

            // Replaces the whole active rack, so calling this twice does not accumulate skills.
            info.ActiveSkillRack = skillRack;
        }

        public static void MakeDefaultPassiveSkills(CharacterInfo info, int CharacterCode, bool useSkill = false)
        {
            List<SkillInfo> skillRack = new List<SkillInfo>();
            // Passive skills are listed per character type code and are never filtered by the
            // character's level.
            var skills = global::EodGameDatascriptManager.Get.PassiveSkillTable.GetPassiveSkillsByCharacterCode(CharacterCode);
            {
                foreach (var skill in skills)
                {
                    var skillInfo = new SkillInfo();
                    skillInfo.GeneralTypeCode = skill.skillCode;
                    skillInfo.OpenLevel = skill.openLevel;
                    // A skill is equipped exactly when its open level is 1 or more. For example, a
                    // skill with open level 0 stays unequipped, and one with open level 3 is
                    // equipped at once.
                    if (skillInfo.OpenLevel >= 1)
                    {
                        skillInfo.IsEquip = true;
                    }
                    else
                    {
                        skillInfo.IsEquip = false;
                    }
                    skillRack.Add(skillInfo);
                }
            }

            // Replaces any previous passive rack on the character.
            info.PassiveSkillRack = skillRack;
        }

        public static void MakeDefaultGuardianSkills(CharacterInfo info, int CharacterCode, bool useSkill = false)
        {
            List<SkillInfo> skillRack = new List<SkillInfo>();
            // The candidates always come from the TOTEM class, so every character gets the same
            // guardian list whatever CharacterCode is.
            var skills = global::EodGameDatascriptManager.Get.SkillTypeTable.GetCharacterClassSkills(eClass.TOTEM);
            foreach (var skill in skills)
            {
                var skillInfo = new SkillInfo();
                skillInfo.GeneralTypeCode = skill.skillCode;
                // The open level comes from the passive skill table. When there is no row,
                // OpenLevel keeps the SkillInfo default, and the check below decides from that
                // default.
                GameDatascript.PassiveSkill passive = global::EodGameDatascriptManager.Get.PassiveSkillTable.GetData(skill.skillCode);
                if (passive != null)
                {
                    skillInfo.OpenLevel = passive.openLevel;
                }
                if (skillInfo.OpenLevel >= 1)
                {
                    skillInfo.IsEquip = true;
                }
                else
                {
                    skillInfo.IsEquip = false;
                }
                skillRack.Add(skillInfo);
            }

            // Replaces any previous guardian rack on the character.
            info.GuardianSkillRack = skillRack;
        }

        private static ItemInfo InitMakeItemInfo(ulong nID, int generalCode, eEquipType EquipType, int partsCode)
        {
            // Shared builder for base equipment. Each item is equipped, has Normal grade, count 1
            // and enhance level 0, and passes through SetItemSocketOption before it is returned.
            ItemInfo newItem = new ItemInfo();
            newItem.ID = nID;
            newItem.GeneralTypeCode = generalCode;
            newItem.EquipType = EquipType;
            newItem.ItemGrade = eGrade.Normal;
            newItem.Count = 1;
            newItem.IsEquipCheck = true;
            newItem.EnhanceLevel = 0;
            newItem.PartModelCode = partsCode;
            SetItemSocketOption(newItem);      // 옵션 아이템 설정(옵션 설정은 여기서 설정)

            return newItem;
        }

        public static List<ItemInfo> MakeBaseEquipItem(eClass classType)
        {
            // Class values 0 to 3 each get six items with fixed IDs 1 to 6, not drawn from the
            // static itemID counter. Any other class value returns an empty list.
            List<ItemInfo> lstItemInfo = new List<ItemInfo>();
            switch ((int)classType)
            {
                case 0:
                    //전사
                    ItemInfo HelmetInfo = InitMakeItemInfo(1, 151101001, eEquipType.Weapon, 611111001);
                    lstItemInfo.Add(HelmetInfo);
                    ItemInfo ClothesInfo = InitMakeItemInfo(2, 151102001, eEquipType.Clothes, 611121001);
                    lstItemInfo.Add(ClothesInfo);
                    ItemInfo WeaponInfo = InitMakeItemInfo(3, 151103001, eEquipType.Helmet, 611131001);
                    lstItemInfo.Add(WeaponInfo);
                    // The last three entries in each block pass 0 as the part model code.
                    ItemInfo GlovesInfo = InitMakeItemInfo(4, 151106001, eEquipType.Boots, 0);
                    lstItemInfo.Add(GlovesInfo);
                    ItemInfo BelowInfo = InitMakeItemInfo(5, 151105001, eEquipType.Gloves, 0);
                    lstItemInfo.Add(BelowInfo);
                    ItemInfo ShoseInfo = InitMakeItemInfo(6, 151107001, eEquipType.Below, 0);
                    lstItemInfo.Add(ShoseInfo);
                    break;

                // Same six-slot layout as case 0, with this class's own general and part model
                // codes.
                case 1:
                    //궁수
                    ItemInfo HelmetInfo2 = InitMakeItemInfo(1, 152101001, eEquipType.Weapon, 611211001);
                    lstItemInfo.Add(HelmetInfo2);
                    ItemInfo ClothesInfo2 = InitMakeItemInfo(2, 152102001, eEquipType.Clothes, 611221001);
                    lstItemInfo.Add(ClothesInfo2);
                    ItemInfo WeaponInfo2 = InitMakeItemInfo(3, 152103001, eEquipType.Helmet, 611231001);
                    lstItemInfo.Add(WeaponInfo2);
                    ItemInfo GlovesInfo2 = InitMakeItemInfo(4, 152106001, eEquipType.Boots, 0);
                    lstItemInfo.Add(GlovesInfo2);
                    ItemInfo BelowInfo2 = InitMakeItemInfo(5, 152105001, eEquipType.Gloves, 0);
                    lstItemInfo.Add(BelowInfo2);
                    ItemInfo ShoseInfo2 = InitMakeItemInfo(6, 152107001, eEquipType.Below, 0);
                    lstItemInfo.Add(ShoseInfo2);
                    break;

                // Same six-slot layout again with its own code set.
                case 2:
                    //도적
                    ItemInfo HelmetInfo3 = InitMakeItemInfo(1, 153101001, eEquipType.Weapon, 611311001);
                    lstItemInfo.Add(HelmetInfo3);
                    ItemInfo ClothesInfo3 = InitMakeItemInfo(2, 153102001, eEquipType.Clothes, 611321001);
                    lstItemInfo.Add(ClothesInfo3);
                    ItemInfo WeaponInfo3 = InitMakeItemInfo(3, 153103001, eEquipType.Helmet, 611331001);
                    lstItemInfo.Add(WeaponInfo3);
                    ItemInfo GlovesInfo3 = InitMakeItemInfo(4, 153106001, eEquipType.Boots, 0);
                    lstItemInfo.Add(GlovesInfo3);
                    ItemInfo BelowInfo3 = InitMakeItemInfo(5, 153105001, eEquipType.Gloves, 0);
                    lstItemInfo.Add(BelowInfo3);
                    ItemInfo ShoseInfo3 = InitMakeItemInfo(6, 153107001, eEquipType.Below, 0);
                    lstItemInfo.Add(ShoseInfo3);
                    break;

                // Fourth supported class value, using the same six-slot layout.
                case 3:
                    //어쌔신
                    ItemInfo HelmetInfo4 = InitMakeItemInfo(1, 153101001, eEquipType.Weapon, 611411001);
                    lstItemInfo.Add(HelmetInfo4);
                    ItemInfo ClothesInfo4 = InitMakeItemInfo(2, 153102001, eEquipType.Clothes, 611421001);
                    lstItemInfo.Add(ClothesInfo4);
                    ItemInfo WeaponInfo4 = InitMakeItemInfo(3, 153103001, eEquipType.Helmet, 611431001);
                    lstItemInfo.Add(WeaponInfo4);
                    ItemInfo GlovesInfo4 = InitMakeItemInfo(4, 153106001, eEquipType.Boots, 0);
                    lstItemInfo.Add(GlovesInfo4);
                    ItemInfo BelowInfo4 = InitMakeItemInfo(5, 153105001, eEquipType.Gloves, 0);
                    lstItemInfo.Add(BelowInfo4);
                    ItemInfo ShoseInfo4 = InitMakeItemInfo(6, 153107001, eEquipType.Below, 0);
                    lstItemInfo.Add(ShoseInfo4);
                    break;

            }

            // List order follows the calls above: IDs 1 through 6.
            return lstItemInfo;
        }

        public static List<ItemInfo> MakeBaseEquipItem(CharacterInfo info, eClass classType)
        {
            // Builds the same per-class lists as the overload without a character, and also stores
            // the list on the given character.
            List<ItemInfo> lstItemInfo = new List<ItemInfo>();

            switch ((int)classType)
            {
                case 0:
                    //전사
                    ItemInfo HelmetInfo = InitMakeItemInfo(1, 151101001, eEquipType.Weapon, 611111001);
                    lstItemInfo.Add(HelmetInfo);
                    ItemInfo ClothesInfo = InitMakeItemInfo(2, 151102001, eEquipType.Clothes, 611121001);
                    lstItemInfo.Add(ClothesInfo);
                    ItemInfo WeaponInfo = InitMakeItemInfo(3, 151103001, eEquipType.Helmet, 611131001);
                    lstItemInfo.Add(WeaponInfo);
                    ItemInfo GlovesInfo = InitMakeItemInfo(4, 151106001, eEquipType.Boots, 0);
                    lstItemInfo.Add(GlovesInfo);
                    ItemInfo BelowInfo = InitMakeItemInfo(5, 151105001, eEquipType.Gloves, 0);
                    lstItemInfo.Add(BelowInfo);
                    ItemInfo ShoseInfo = InitMakeItemInfo(6, 151107001, eEquipType.Below, 0);
                    lstItemInfo.Add(ShoseInfo);
                    break;

                case 1:
                    //궁수
                    ItemInfo HelmetInfo2 = InitMakeItemInfo(1, 152101001, eEquipType.Weapon, 611211001);
                    lstItemInfo.Add(HelmetInfo2);
                    ItemInfo ClothesInfo2 = InitMakeItemInfo(2, 152102001, eEquipType.Clothes, 611221001);
                    lstItemInfo.Add(ClothesInfo2);
                    ItemInfo WeaponInfo2 = InitMakeItemInfo(3, 152103001, eEquipType.Helmet, 611231001);
                    lstItemInfo.Add(WeaponInfo2);
                    ItemInfo GlovesInfo2 = InitMakeItemInfo(4, 152106001, eEquipType.Boots, 0);
                    lstItemInfo.Add(GlovesInfo2);
                    ItemInfo BelowInfo2 = InitMakeItemInfo(5, 152105001, eEquipType.Gloves, 0);
                    lstItemInfo.Add(BelowInfo2);
                    ItemInfo ShoseInfo2 = InitMakeItemInfo(6, 152107001, eEquipType.Below, 0);
                    lstItemInfo.Add(ShoseInfo2);
                    break;

                case 2:
                    //도적
                    ItemInfo HelmetInfo3 = InitMakeItemInfo(1, 153101001, eEquipType.Weapon, 611311001);
                    lstItemInfo.Add(HelmetInfo3);
                    ItemInfo ClothesInfo3 = InitMakeItemInfo(2, 153102001, eEquipType.Clothes, 611321001);
                    lstItemInfo.Add(ClothesInfo3);
                    ItemInfo WeaponInfo3 = InitMakeItemInfo(3, 153103001, eEquipType.Helmet, 611331001);
                    lstItemInfo.Add(WeaponInfo3);
                    ItemInfo GlovesInfo3 = InitMakeItemInfo(4, 153106001, eEquipType.Boots, 0);
                    lstItemInfo.Add(GlovesInfo3);
                    ItemInfo BelowInfo3 = InitMakeItemInfo(5, 153105001, eEquipType.Gloves, 0);
                    lstItemInfo.Add(BelowInfo3);
                    ItemInfo ShoseInfo3 = InitMakeItemInfo(6, 153107001, eEquipType.Below, 0);
                    lstItemInfo.Add(ShoseInfo3);
                    break;

                case 3:
                    //어쌔신
                    ItemInfo HelmetInfo4 = InitMakeItemInfo(1, 153101001, eEquipType.Weapon, 611411001);
                    lstItemInfo.Add(HelmetInfo4);
                    ItemInfo ClothesInfo4 = InitMakeItemInfo(2, 153102001, eEquipType.Clothes, 611421001);
                    lstItemInfo.Add(ClothesInfo4);
                    ItemInfo WeaponInfo4 = InitMakeItemInfo(3, 153103001, eEquipType.Helmet, 611431001);
                    lstItemInfo.Add(WeaponInfo4);
                    ItemInfo GlovesInfo4 = InitMakeItemInfo(4, 153106001, eEquipType.Boots, 0);
                    lstItemInfo.Add(GlovesInfo4);
                    ItemInfo BelowInfo4 = InitMakeItemInfo(5, 153105001, eEquipType.Gloves, 0);
                    lstItemInfo.Add(BelowInfo4);
                    ItemInfo ShoseInfo4 = InitMakeItemInfo(6, 153107001, eEquipType.Below, 0);
                    lstItemInfo.Add(ShoseInfo4);
                    break;

            }

            // Assigning to info.ItemRack replaces the character's whole item rack with these six
            // base items.
            info.ItemRack = lstItemInfo;
            return lstItemInfo;
        }

        public static List<AvatarInfo> MakeBaseAvatar(eClass classType)
        {
            // Only class values 0 to 2 have base avatars. Any other value returns an empty list.
            List<AvatarInfo> avatarList = new List<AvatarInfo>();

            switch ((int)classType)
            {
                case 0:
                    //전사
                    var Helmet1 = new AvatarInfo();
                    Helmet1.ID = 1;
                    Helmet1.GeneralTypeCode = 1010102;
                    Helmet1.EquipType = eEquipType.Helmet;
                    Helmet1.ClassType = classType;
                    Helmet1.Count = 1;
                    Helmet1.IsEquipCheck = true;
                    // Part model codes are fixed here instead of being read from the avatar table,
                    // as ExtractRandomEquipAvatar does.
                    Helmet1.PartModelCode = 611131002;
                    avatarList.Add(Helmet1);

                    var clothes1 = new AvatarInfo();
                    clothes1.ID = 2;
                    clothes1.GeneralTypeCode = 1010202;
                    clothes1.EquipType = eEquipType.Clothes;
                    clothes1.ClassType = classType;
                    clothes1.Count = 1;
                    clothes1.IsEquipCheck = true;
                    clothes1.PartModelCode = 611121002;
                    avatarList.Add(clothes1);

                    var weapon1 = new AvatarInfo();
                    weapon1.ID = 3;
                    weapon1.GeneralTypeCode = 1010303;
                    weapon1.EquipType = eEquipType.Avata_Effect;
                    weapon1.ClassType = classType;
                    weapon1.Count = 1;
                    weapon1.IsEquipCheck = true;
                    weapon1.PartModelCode = 611141003;
                    avatarList.Add(weapon1);
                    break;

                // Same three-slot layout with fixed codes for class value 1.
                case 1:
                    //궁수
                    var Helmet2 = new AvatarInfo();
                    Helmet2.ID = 1;
                    Helmet2.GeneralTypeCode = 2010105;
                    Helmet2.EquipType = eEquipType.Helmet;
                    Helmet2.ClassType = classType;
                    Helmet2.Count = 1;
                    Helmet2.IsEquipCheck = true;
                    Helmet2.PartModelCode = 611231005;
                    avatarList.Add(Helmet2);

                    var clothes2 = new AvatarInfo();
                    clothes2.ID = 2;
                    clothes2.GeneralTypeCode = 2010202;
                    clothes2.EquipType = eEquipType.Clothes;
                    clothes2.ClassType = classType;
                    clothes2.Count = 1;
                    clothes2.IsEquipCheck = true;
                    clothes2.PartModelCode = 611221002;
                    avatarList.Add(clothes2);

                    var weapon2 = new AvatarInfo();
                    weapon2.ID = 3;
                    weapon2.GeneralTypeCode = 2010306;
                    weapon2.EquipType = eEquipType.Avata_Effect;
                    weapon2.ClassType = classType;
                    weapon2.Count = 1;
                    weapon2.IsEquipCheck = true;
                    weapon2.PartModelCode = 611241006;
                    avatarList.Add(weapon2);
                    break;

                // Same three-slot layout with fixed codes for class value 2.
                case 2:
                    //도적
                    var Helmet3 = new AvatarInfo();
                    Helmet3.ID = 1;
                    Helmet3.GeneralTypeCode = 3010101;
                    Helmet3.EquipType = eEquipType.Helmet;
                    Helmet3.ClassType = classType;
                    Helmet3.Count = 1;
                    Helmet3.IsEquipCheck = true;
                    Helmet3.PartModelCode = 611331001;
                    avatarList.Add(Helmet3);

                    var clothes3 = new AvatarInfo();
                    clothes3.ID = 2;
                    clothes3.GeneralTypeCode = 3010203;
                    clothes3.EquipType = eEquipType.Clothes;
                    clothes3.ClassType = classType;
                    clothes3.Count = 1;
                    clothes3.IsEquipCheck = true;
                    clothes3.PartModelCode = 611321003;
                    avatarList.Add(clothes3);

                    var weapon3 = new AvatarInfo();
                    weapon3.ID = 3;
                    weapon3.GeneralTypeCode = 3010305;
                    weapon3.EquipType = eEquipType.Avata_Effect;
                    weapon3.ClassType = classType;
                    weapon3.Count = 1;
                    weapon3.IsEquipCheck = true;
                    weapon3.PartModelCode = 611341005;
                    avatarList.Add(weapon3);
                    break;
            }

            // IDs 1, 2 and 3 map to the Helmet, Clothes and Avata_Effect slots, as in
            // ExtractRandomEquipAvatar.
            return avatarList;
        }

        public static List<AvatarInfo> MakeBaseAvatar(CharacterInfo info, eClass classType)
        {
            // Builds the same fixed per-class avatars as the overload without a character, and
            // also stores them on the given character.
            List<AvatarInfo> avatarList = new List<AvatarInfo>();

            switch ((int)classType)
            {
                case 0:
                    //전사
                    var Helmet1 = new AvatarInfo();
                    Helmet1.ID = 1;
                    Helmet1.GeneralTypeCode = 1010102;
                    Helmet1.EquipType = eEquipType.Helmet;
                    Helmet1.ClassType = classType;
                    Helmet1.Count = 1;
                    Helmet1.IsEquipCheck = true;
                    Helmet1.PartModelCode = 611131002;
                    avatarList.Add(Helmet1);

                    var clothes1 = new AvatarInfo();
                    clothes1.ID = 2;
                    clothes1.GeneralTypeCode = 1010202;
                    clothes1.EquipType = eEquipType.Clothes;
                    clothes1.ClassType = classType;
                    clothes1.Count = 1;
                    clothes1.IsEquipCheck = true;
                    clothes1.PartModelCode = 611121002;
                    avatarList.Add(clothes1);

                    var weapon1 = new AvatarInfo();
                    weapon1.ID = 3;
                    weapon1.GeneralTypeCode = 1010303;
                    weapon1.EquipType = eEquipType.Avata_Effect;
                    weapon1.ClassType = classType;
                    weapon1.Count = 1;
                    weapon1.IsEquipCheck = true;
                    weapon1.PartModelCode = 611141003;
                    avatarList.Add(weapon1);
                    break;

                case 1:
                    //궁수
                    var Helmet2 = new AvatarInfo();
                    Helmet2.ID = 1;
                    Helmet2.GeneralTypeCode = 2010105;
                    Helmet2.EquipType = eEquipType.Helmet;
                    Helmet2.ClassType = classType;
                    Helmet2.Count = 1;
                    Helmet2.IsEquipCheck = true;
                    Helmet2.PartModelCode = 611231005;
                    avatarList.Add(Helmet2);

                    var clothes2 = new AvatarInfo();
                    clothes2.ID = 2;
                    clothes2.GeneralTypeCode = 2010202;
                    clothes2.EquipType = eEquipType.Clothes;
                    clothes2.ClassType = classType;
                    clothes2.Count = 1;
                    clothes2.IsEquipCheck = true;
                    clothes2.PartModelCode = 611221002;
                    avatarList.Add(clothes2);

                    var weapon2 = new AvatarInfo();
                    weapon2.ID = 3;
                    weapon2.GeneralTypeCode = 2010306;
                    weapon2.EquipType = eEquipType.Avata_Effect;
                    weapon2.ClassType = classType;
                    weapon2.Count = 1;
                    weapon2.IsEquipCheck = true;
                    weapon2.PartModelCode = 611241006;
                    avatarList.Add(weapon2);
                    break;

                case 2:
                    //도적
                    var Helmet3 = new AvatarInfo();
                    Helmet3.ID = 1;
                    Helmet3.GeneralTypeCode = 3010101;
                    Helmet3.EquipType = eEquipType.Helmet;
                    Helmet3.ClassType = classType;
                    Helmet3.Count = 1;
                    Helmet3.IsEquipCheck = true;
                    Helmet3.PartModelCode = 611331001;
                    avatarList.Add(Helmet3);

                    var clothes3 = new AvatarInfo();
                    clothes3.ID = 2;
                    clothes3.GeneralTypeCode = 3010203;
                    clothes3.EquipType = eEquipType.Clothes;
                    clothes3.ClassType = classType;
                    clothes3.Count = 1;
                    clothes3.IsEquipCheck = true;
                    clothes3.PartModelCode = 611321003;
                    avatarList.Add(clothes3);

                    var weapon3 = new AvatarInfo();
                    weapon3.ID = 3;
                    weapon3.GeneralTypeCode = 3010305;
                    weapon3.EquipType = eEquipType.Avata_Effect;
                    weapon3.ClassType = classType;
                    weapon3.Count = 1;
                    weapon3.IsEquipCheck = true;
                    weapon3.PartModelCode = 611341005;
                    avatarList.Add(weapon3);
                    break;
            }

            // Replaces the character's whole avatar rack.
            info.AvatarRack = avatarList;
            return avatarList;
        }

        /// <summary>
        /// 아이템의 옵션을 설정 합니다.
        /// </summary>
        /// <param name="pItemInfo"></param>
        public static void SetItemSocketOption(ItemInfo pItemInfo)
        {
        }

        /// <summary>
        /// 아이템의 등급에 맞는 랜덤 옵션 수치를 반환.
        /// </summary>
        /// <param name="eGrade"></param>
        /// <returns></returns>
        public static int GetGradeRandomOptionCount(eGrade eGrade)
        {
            // Any grade not listed in the switch keeps this default of 1.
            int nRandom = 1;

            switch (eGrade)
            {
                // Grades map to counts in pairs: Normal and Magical give 1, Rare and Epic give 2,
                // and Unique and Hero give 3.
                case eGrade.Normal:                                   // 1 성~ 2 성
                case eGrade.Magical:
                    nRandom = 1;     break;

                case eGrade.Rare:                                     // 3 성
                case eGrade.Epic:                                     // 4 성
                    nRandom = 2;     break;

                case eGrade.Unique:                                   // 5 성
                case eGrade.Hero:                                     // 6 성
                    nRandom = 3;     break;
            }

            return nRandom;
        }

        public static List<AvatarInfo> MakeSetAvatar(eClass classType, int setNumber)
        {
            // A missing set row for the class and number gives an empty list.
            List<AvatarInfo> avatarList = new List<AvatarInfo>();

            var setDataAll = global::EodGameDatascriptManager.Get.AvatarSetTable.GetData(classType, setNumber);
            if (setDataAll != null)
            {
                // Up to four slots are filled: head as ID 1 in Helmet, body as ID 2 in Clothes,
                // special as ID 3 in Avata_Effect, and weapon as ID 4 in Weapon. A slot is skipped
                // when its avatar code has no table row, so the IDs can have gaps.
                var avatarHeadData = global::EodGameDatascriptManager.Get.AvatarTable.GetData(setDataAll.avatarIndexHead);
                if (avatarHeadData != null)
                {
                    var Helmet1 = new AvatarInfo();
                    Helmet1.ID = 1;
                    Helmet1.GeneralTypeCode = setDataAll.avatarIndexHead;
                    Helmet1.EquipType = eEquipType.Helmet;
                    Helmet1.ClassType = classType;
                    Helmet1.Count = 1;
                    Helmet1.IsEquipCheck = true;
                    Helmet1.PartModelCode = avatarHeadData.avatarPartsGeneralCode;
                    avatarList.Add(Helmet1);
                }

                // The body slot follows the same rule: it is added only when the set's body code
                // resolves in the avatar table.
                var avatarBodyData = global::EodGameDatascriptManager.Get.AvatarTable.GetData(setDataAll.avatarIndexBody);
                if (avatarBodyData != null)
                {
                    var clothes1 = new AvatarInfo();
                    clothes1.ID = 2;
                    clothes1.GeneralTypeCode = setDataAll.avatarIndexBody;
                    clothes1.EquipType = eEquipType.Clothes;
                    clothes1.ClassType = classType;
                    clothes1.Count = 1;
                    clothes1.IsEquipCheck = true;
                    clothes1.PartModelCode = avatarBodyData.avatarPartsGeneralCode;
                    avatarList.Add(clothes1);
                }

                // The special slot goes into Avata_Effect, and only when its code resolves.
                var avatarSpecialData = global::EodGameDatascriptManager.Get.AvatarTable.GetData(setDataAll.avatarIndexSpecial);
                if (avatarSpecialData != null)
                {
                    var weapon1 = new AvatarInfo();
                    weapon1.ID = 3;
                    weapon1.GeneralTypeCode = setDataAll.avatarIndexSpecial;
                    weapon1.EquipType = eEquipType.Avata_Effect;
                    weapon1.ClassType = classType;
                    weapon1.Count = 1;
                    weapon1.IsEquipCheck = true;
                    weapon1.PartModelCode = avatarSpecialData.avatarPartsGeneralCode;
                    avatarList.Add(weapon1);
                }

                // Unlike the fixed avatar builders, sets can also fill the Weapon slot, with ID 4.
                var avatarWeaponData = global::EodGameDatascriptManager.Get.AvatarTable.GetData(setDataAll.avatarIndexWeapon);

                if (avatarWeaponData != null)
                {
                    var weapon2 = new AvatarInfo();
                    weapon2.ID = 4;
                    weapon2.GeneralTypeCode = setDataAll.avatarIndexWeapon;
                    weapon2.EquipType = eEquipType.Weapon;
                    weapon2.ClassType = classType;
                    weapon2.Count = 1;
                    weapon2.IsEquipCheck = true;
                    weapon2.PartModelCode = avatarWeaponData.avatarPartsGeneralCode;
                    avatarList.Add(weapon2);
                }
            }
            // Holds between zero and four entries, in head, body, special, weapon order.
            return avatarList;
        }

        public static List<StageInfo> MakeBaseNormalStage()
        {
            // Creates one entry per row counted in StageTable. Only the first stage starts open.
            List<StageInfo> lstStage = new List<StageInfo>();

            int StageCount = global::EodGameDatascriptManager.Get.StageTable.Count;
            for (int StageID = 0; StageID < StageCount;++StageID )
            {
                StageInfo NewInfo = new StageInfo();

                // Ten stages make up each act. For example, StageID 0 gives act 1 stage 1, StageID
                // 9 gives act 1 stage 10, and StageID 23 gives act 3 stage 4.
                int actNo = (StageID / 10) + 1;
                int stageNo = StageID % 10 + 1;
                NewInfo.actNo = actNo;
                NewInfo.stageNo = stageNo;
                // Only the very first stage starts unlocked, and every later stage starts closed.
                if (StageID == 0)
                {
                    NewInfo.isOpen = true;
                }
                else
                {
                    NewInfo.isOpen = false;
                }
                lstStage.Add(NewInfo);
            }

            return lstStage;
        }
        public static List<StageInfo> MakeBaseEliteStage()
        {
            // Same numbering and unlock rule, but the count comes from EliteStageTable.
            List<StageInfo> lstStage = new List<StageInfo>();

            int StageCount = global::EodGameDatascriptManager.Get.EliteStageTable.Count;
            for (int StageID = 0; StageID < StageCount; ++StageID)
            {
                StageInfo NewInfo = new StageInfo();

                int actNo = (StageID / 10) + 1;
                int stageNo = StageID % 10 + 1;
                NewInfo.actNo = actNo;
                NewInfo.stageNo = stageNo;
                if (StageID == 0)
                {
                    NewInfo.isOpen = true;
                }
                else
                {
                    NewInfo.isOpen = false;
                }
                lstStage.Add(NewInfo);
            }

            return lstStage;
        }

        public static void MakeBaseNormalStage(CharacterInfo info)
        {
            // Builds the same list as the overload that returns it, and stores it on the character
            // instead of returning it.
            List<StageInfo> lstStage = new List<StageInfo>();
            
            int StageCount = global::EodGameDatascriptManager.Get.StageTable.Count;
            for (int StageID = 0; StageID < StageCount; ++StageID)
            {
                StageInfo NewInfo = new StageInfo();

                int actNo = (StageID / 10) + 1;
                int stageNo = StageID % 10 + 1;
                NewInfo.actNo = actNo;
                NewInfo.stageNo = stageNo;
                if (StageID == 0)
                {
                    NewInfo.isOpen = true;
                }
                else
                {
                    NewInfo.isOpen = false;
                }
                lstStage.Add(NewInfo);
            }

            // Replaces any normal stage progress already on the character.
            info.NormalStageInfo = lstStage;
        }
        public static void MakeBaseEliteStage(CharacterInfo info)
        {
            // Builds the same elite list as the returning overload and stores it on the character.
            List<StageInfo> lstStage = new List<StageInfo>();

            int StageCount = global::EodGameDatascriptManager.Get.EliteStageTable.Count;
            for (int StageID = 0; StageID < StageCount; ++StageID)
            {
                StageInfo NewInfo = new StageInfo();

                int actNo = (StageID / 10) + 1;
                int stageNo = StageID % 10 + 1;
                NewInfo.actNo = actNo;
                NewInfo.stageNo = stageNo;
                if (StageID == 0)
                {
                    NewInfo.isOpen = true;
                }
                else
                {
                    NewInfo.isOpen = false;
                }
                lstStage.Add(NewInfo);
            }

            // Replaces any elite stage progress already on the character.
            info.EliteStageInfo = lstStage;
        }

        /// <summary>
        /// get random character class
        /// </summary>
        static eClass RandomCharacterClass
        {
            get
            {
                // The exclusive upper bound means only integer values 0, 1 and 2 are cast to
                // eClass, so no class with a higher value is ever picked.
                int min = 0;
                int max = 3;
                int randNum = UnityEngine.Random.Range(min, max);
                return (eClass)randNum;
            }
        }

        /// <summary>
        /// 해당 장비 타입의 랜덤 될 대상인지..
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        static bool IsConcernedType(eEquipType type)
        {
            // Only the seven visible equipment slots listed below return true. Every other value,
            // including any that are not listed, reaches the final return false.
            switch (type)
            {
                case eEquipType.None:
                case eEquipType.ConsumType:
                case eEquipType.BodySpecialPart:
                case eEquipType.BodySpecialPart2:
                case eEquipType.BodySpecialPart3:
                case eEquipType.BodySpecialPart4:
                    return false;

                case eEquipType.Weapon:
                case eEquipType.Clothes:
                case eEquipType.Helmet:
                case eEquipType.Gloves:
                case eEquipType.Below:
                case eEquipType.Boots:
                case eEquipType.Avata_Effect:
                    return true;
            }

            return false;
        }

        public static void CreateTestRankUserInfo()
        {
            // Does nothing unless a selected character exists, because opponent level and items
            // are both scaled from that character.
            CharacterInfo mainCharacter = global::EodDataManager.Get.GetCharacterInfo(global::EodDataManager.Get.SelectCharacterID);
            if (mainCharacter != null)
            {
                global::PelveBex.EvilOfDarkness.Data.CharacterInfo rankData = new CharacterInfo();
                // Every generated opponent gets the same fixed InstanceID of 10000, separate from
                // the characterID counter.
                rankData.InstanceID = 10000;        // 고유 ID
                // The rolled index 0 to 2 chooses the base type code and also becomes ClassType
                // below. This means characterBaseCode order must match eClass order.
                int nSelectClass = UnityEngine.Random.Range(0, 3);
                rankData.GeneralTypeCode = global::EodDataManager.Get.characterBaseCode[nSelectClass];
                rankData.LastSelectCharacterID = 0;
                rankData.Name = GetUserName();

                int minLevel = 0;
                int maxLevel = 0;
                // The spread of opponent levels widens with the player's level: 0..+1 up to level
                // 3, -1..+2 up to 5, -2..+3 up to 10, -5..+6 up to 20, and -10..+11 above that.
                if (mainCharacter.Level <= 3)
                {
                    minLevel = 0;
                    maxLevel = 1;
                }
                else if (mainCharacter.Level > 3 && mainCharacter.Level <= 5)
                {
                    minLevel = -1;
                    maxLevel = 2;
                }
                else if (mainCharacter.Level > 5 && mainCharacter.Level <= 10)
                {
                    minLevel = -2;
                    maxLevel = 3;
                }
                else if (mainCharacter.Level > 10 && mainCharacter.Level <= 20)
                {
                    minLevel = -5;
                    maxLevel = 6;
                }
                else
                {
                    minLevel = -10;
                    maxLevel = 11;
                }

                // The upper bound is exclusive. At level 4 the offset is -1 to 1, giving levels 3
                // to 5; at level 45 it is -10 to 10, giving 35 to 55, which the clamp below limits
                // to 50.
                int nRandomLevel = UnityEngine.Random.Range(minLevel, maxLevel);
                int nGetLevel = nRandomLevel + mainCharacter.Level;
                if (nGetLevel < 1)
                    nGetLevel = 1;

                if (nGetLevel > 50)
                    nGetLevel = 50;

                rankData.Level = nGetLevel;
                rankData.Experience = 0;
                rankData.FriendshipPoint = 0;
                rankData.InvenExtendGrade = 0;
                rankData.ClassType = (eClass)nSelectClass;
                // Avatars are rolled randomly for the chosen class, while items mirror the
                // player's rack through UserItemList.
                rankData.AvatarRack = ExtractRandomEquipAvatar(rankData.ClassType);
                rankData.ItemRack = UserItemList(rankData.ClassType);

                // Skills
                MakeDefaultSkills(rankData, rankData.GeneralTypeCode, true);
                // Level and ClassType are both set before this point, which MakeDefaultSkills
                // needs in order to assign lanes.
                MakeDefaultPassiveSkills(rankData, rankData.GeneralTypeCode, false);
                MakeDefaultGuardianSkills(rankData, rankData.GeneralTypeCode, false);

                // Each call appends one more opponent to pvpUserList. Nothing removes earlier
                // entries here.
                global::EodDataManager.Get.pvpUserList.Add(rankData);
            }
        }

        public static List<ItemInfo> UserItemList(eClass classType)
        {
            // Mirrors the selected character's item rack slot by slot. For each item, a same-slot,
            // same-grade item of the requested class is chosen, and count, enhance level, equip
            // flag and option lists are taken from the player's item.
            List<ItemInfo> listTemp = new List<ItemInfo>();
            CharacterInfo mainCharacter = global::EodDataManager.Get.GetCharacterInfo(global::EodDataManager.Get.SelectCharacterID);
            if (mainCharacter != null)
            {
                foreach (ItemInfo item in mainCharacter.ItemRack)
                {
                    ItemInfo Iteminfo = new ItemInfo();
                    // GetItemInfo returns null when the search finds no candidate, and that slot
                    // is then left out of the list.
                    Iteminfo = GetItemInfo(classType, item.EquipType, item.ItemGrade);
                    if (Iteminfo != null)
                    {
                        Iteminfo.Count = item.Count;
                        Iteminfo.EnhanceLevel = item.EnhanceLevel;
                        Iteminfo.IsEquipCheck = item.IsEquipCheck;
                        Iteminfo.BaseOptonCodeList = item.BaseOptonCodeList;
                        Iteminfo.RandomOptonCodeList = item.RandomOptonCodeList;
                        Iteminfo.SocketOptonCodeList = item.SocketOptonCodeList;
                        listTemp.Add(Iteminfo);
                    }
                }
            }
            return listTemp;
        }

        public static ItemInfo GetItemInfo(eClass classType, eEquipType eItemType, eGrade eGrade)
        {
            // Picks an item at a position scaled by how far the selected character's level is
            // through the level table.
            ItemInfo target = new ItemInfo();
            CharacterInfo mainCharacter = global::EodDataManager.Get.GetCharacterInfo(global::EodDataManager.Get.SelectCharacterID);

            int PlayerLevel = 0;

            // 아이템 테이블의 대한
            int itemTableIndex = 0;
            // 아이템 테이블 개수
            int itemTableMaxCount = 0;

            float PlayerMaxLimit = 0.0f;

            // The number of rows in the level table is the denominator for the level fraction
            // below.
            int playerLevelTable = global::EodGameDatascriptManager.Get.PlayerLevelExperienceTable.Count;

            if (mainCharacter != null)
            {
                PlayerLevel = (int)mainCharacter.Level;
                // For example, level 25 with 50 level rows gives 0.5.
                PlayerMaxLimit = (float)PlayerLevel / playerLevelTable;

                var itemList = global::EodGameDatascriptManager.Get.ItemTable.Search(classType, eItemType, eGrade);
                if (itemList.Count > 0)
                {
                    itemTableMaxCount = itemList.Count;
                    // With 8 candidates, a fraction of 0.5 gives index 4. At level 50 of 50 the
                    // fraction is 1.0, which gives 8 and is clamped to 7 below.
                    itemTableIndex = (int)(PlayerMaxLimit * itemTableMaxCount);

                    // Keeps the index inside the list when the level fraction reaches or passes 1.
                    if (itemTableIndex >= itemTableMaxCount)
                        itemTableIndex = itemTableMaxCount - 1;

                    target.GeneralTypeCode = itemList[itemTableIndex].generalTypeCode;
                    target.EquipType = itemList[itemTableIndex].equipType;
                    target.ItemGrade = itemList[itemTableIndex].grade;
                    target.PartModelCode = itemList[itemTableIndex].partModelCode;
                }
                else
                {
                    // No candidate for this class, slot and grade gives null, so the caller skips
                    // the slot.
                    return null;
                }
            }

            // When there is no selected character, a non-null item with only default fields is
            // returned.
            return target;
        }

        public static string GetUserName()
        {
            // The roll is a key from 0 to 99 into the test user table. A key with no row gives an
            // empty name.
            int randomName = UnityEngine.Random.Range(0, 100);
            GameDatascript.TestUserInfo userInfo = global::EodGameDatascriptManager.Get.TestUserInfoTable.GetData(randomName);
            string userName = string.Empty;
            if (userInfo != null)
            {
                userName = userInfo.userName;
            }
            return userName;
        }
    }
}
