/*
 * Holds one data row of twenty-two members. Nineteen are int or float values (seventeen ints and
 * two floats), each kept as a plain field plus a DataPacking twin. The remaining three, an enum
 * and two strings, are stored plainly. Setters write the plain field and then pack it into the
 * twin. Getters pass both to DataPacking.IsHacking, call EodGameManager.Get.HackingQuitApplication
 * with an empty string if that returns true, and return the plain field. No member depends on
 * another, so properties can be set in any order, as long as each guarded one is set before it is
 * read.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Runtime serialization covers these private fields, so each plain value travels with its
    /// twin.
    /// </summary>
    [System.Serializable]
    public sealed class Character
    {
        /// <summary>
        /// Equals the twenty-two public properties below. Adding a member means declaring both
        /// fields, packing in the setter, checking in the getter, and raising this count.
        /// </summary>
        public const int MemberCount = 22;

        /// <summary>
        /// Every guarded value is declared as a plain field followed by its twin on the same line;
        /// the getter reads only the first, and the second is compared against it.
        /// </summary>
        private int generalTypeCode_Original; private int generalTypeCode_Packing;
        private int cbKorName_Original; private int cbKorName_Packing;
        private int cbEngName_Original; private int cbEngName_Packing;
        /// <summary>
        /// Written with its full namespace because inside this class the bare name Character binds
        /// to this class itself, not to the Define type that declares eClass.
        /// </summary>
        private PelveBex.EvilOfDarkness.Define.Character.eClass classType_Original;
        /// <summary>
        /// Plain string with no twin; it is null until assigned.
        /// </summary>
        private string name_Original;
        private int classTypeNumber_Original; private int classTypeNumber_Packing;
        private int slotOpen_Original; private int slotOpen_Packing;
        private int slotOpenLevel_Original; private int slotOpenLevel_Packing;
        private int createLevel_Original; private int createLevel_Packing;
        private int prefabForGamePlay_Original; private int prefabForGamePlay_Packing;
        private int mainAiIndex_Original; private int mainAiIndex_Packing;
        /// <summary>
        /// battleTick and uiCharacterRatio are the only float pairs here and use the float
        /// overloads; every other guarded member is an int.
        /// </summary>
        private float battleTick_Original; private float battleTick_Packing;
        private float uiCharacterRatio_Original; private float uiCharacterRatio_Packing;
        /// <summary>
        /// Six default part codes, each its own independent pair; setting one rebuilds only its own
        /// twin.
        /// </summary>
        private int defaultPartsCodeFace_Original; private int defaultPartsCodeFace_Packing;
        private int defaultPartsCodeHead_Original; private int defaultPartsCodeHead_Packing;
        private int defaultPartsCodeBody_Original; private int defaultPartsCodeBody_Packing;
        private int defaultPartsCodeWeapon_Original; private int defaultPartsCodeWeapon_Packing;
        private int defaultPartsCodeSubweapon_Original; private int defaultPartsCodeSubweapon_Packing;
        private int defaultPartsCodeSpecial_Original; private int defaultPartsCodeSpecial_Packing;
        /// <summary>
        /// Plain string with no twin, like name above.
        /// </summary>
        private string iconImageName_Original;
        private int aiGroup_Original; private int aiGroup_Packing;
        private int dialogId_Original; private int dialogId_Packing;

        public int generalTypeCode
        {
            get
            {
                // The quit call receives String.Empty, so nothing about which member's pair
                // disagreed is passed on from here.
                if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return generalTypeCode_Original;
            }
            set
            {	
                // The order matters: the twin is packed from the value just stored, so it always
                // describes the current plain field.
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }
        public int cbKorName
        {
            get
            {
                if (DataPacking.IsHacking(cbKorName_Original, cbKorName_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return cbKorName_Original;
            }
            set
            {	
                cbKorName_Original = value;
                cbKorName_Packing = DataPacking.Packing(cbKorName_Original);
            }
        }
        public int cbEngName
        {
            get
            {
                if (DataPacking.IsHacking(cbEngName_Original, cbEngName_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return cbEngName_Original;
            }
            set
            {	
                cbEngName_Original = value;
                cbEngName_Packing = DataPacking.Packing(cbEngName_Original);
            }
        }
        public PelveBex.EvilOfDarkness.Define.Character.eClass classType
        {
            get
            {
                // The class enum is returned as stored, with no pair check.
                return classType_Original;
            }
            set
            {
                classType_Original = value;
            }
        }
        public string name
        {
            get
            {
                return name_Original;
            }
            set
            {
                name_Original = value;
            }
        }
        public int classTypeNumber
        {
            get
            {
                if (DataPacking.IsHacking(classTypeNumber_Original, classTypeNumber_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return classTypeNumber_Original;
            }
            set
            {	
                classTypeNumber_Original = value;
                classTypeNumber_Packing = DataPacking.Packing(classTypeNumber_Original);
            }
        }
        public int slotOpen
        {
            get
            {
                // Guarded like the other ints: each read of slotOpen costs one IsHacking call.
                if (DataPacking.IsHacking(slotOpen_Original, slotOpen_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return slotOpen_Original;
            }
            set
            {	
                slotOpen_Original = value;
                slotOpen_Packing = DataPacking.Packing(slotOpen_Original);
            }
        }
        public int slotOpenLevel
        {
            get
            {
                if (DataPacking.IsHacking(slotOpenLevel_Original, slotOpenLevel_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return slotOpenLevel_Original;
            }
            set
            {	
                slotOpenLevel_Original = value;
                slotOpenLevel_Packing = DataPacking.Packing(slotOpenLevel_Original);
            }
        }
        public int createLevel
        {
            get
            {
                if (DataPacking.IsHacking(createLevel_Original, createLevel_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return createLevel_Original;
            }
            set
            {	
                createLevel_Original = value;
                createLevel_Packing = DataPacking.Packing(createLevel_Original);
            }
        }
        /// <summary>
        /// This prefab member is an int, unlike the string prefab in Bombbit, so it gets a packed
        /// twin and a read check.
        /// </summary>
        public int prefabForGamePlay
        {
            get
            {
                if (DataPacking.IsHacking(prefabForGamePlay_Original, prefabForGamePlay_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return prefabForGamePlay_Original;
            }
            set
            {	
                prefabForGamePlay_Original = value;
                prefabForGamePlay_Packing = DataPacking.Packing(prefabForGamePlay_Original);
            }
        }
        public int mainAiIndex
        {
            get
            {
                if (DataPacking.IsHacking(mainAiIndex_Original, mainAiIndex_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return mainAiIndex_Original;
            }
            set
            {	
                mainAiIndex_Original = value;
                mainAiIndex_Packing = DataPacking.Packing(mainAiIndex_Original);
            }
        }
        public float battleTick
        {
            get
            {
                if (DataPacking.IsHacking(battleTick_Original, battleTick_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return battleTick_Original;
            }
            set
            {	
                // Example: setting battleTick to 0.5f stores 0.5f, then stores
                // DataPacking.Packing(0.5f) in the twin; reading it back checks that pair and
                // returns 0.5f.
                battleTick_Original = value;
                battleTick_Packing = DataPacking.Packing(battleTick_Original);
            }
        }
        public float uiCharacterRatio
        {
            get
            {
                // Read checks are independent per member, so a mismatch in uiCharacterRatio is
                // caught only when uiCharacterRatio itself is read.
                if (DataPacking.IsHacking(uiCharacterRatio_Original, uiCharacterRatio_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return uiCharacterRatio_Original;
            }
            set
            {	
                uiCharacterRatio_Original = value;
                uiCharacterRatio_Packing = DataPacking.Packing(uiCharacterRatio_Original);
            }
        }
        public int defaultPartsCodeFace
        {
            get
            {
                if (DataPacking.IsHacking(defaultPartsCodeFace_Original, defaultPartsCodeFace_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return defaultPartsCodeFace_Original;
            }
            set
            {	
                defaultPartsCodeFace_Original = value;
                defaultPartsCodeFace_Packing = DataPacking.Packing(defaultPartsCodeFace_Original);
            }
        }
        public int defaultPartsCodeHead
        {
            get
            {
                if (DataPacking.IsHacking(defaultPartsCodeHead_Original, defaultPartsCodeHead_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return defaultPartsCodeHead_Original;
            }
            set
            {	
                defaultPartsCodeHead_Original = value;
                defaultPartsCodeHead_Packing = DataPacking.Packing(defaultPartsCodeHead_Original);
            }
        }
        public int defaultPartsCodeBody
        {
            get
            {
                if (DataPacking.IsHacking(defaultPartsCodeBody_Original, defaultPartsCodeBody_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return defaultPartsCodeBody_Original;
            }
            set
            {	
                defaultPartsCodeBody_Original = value;
                defaultPartsCodeBody_Packing = DataPacking.Packing(defaultPartsCodeBody_Original);
            }
        }
        public int defaultPartsCodeWeapon
        {
            get
            {
                if (DataPacking.IsHacking(defaultPartsCodeWeapon_Original, defaultPartsCodeWeapon_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return defaultPartsCodeWeapon_Original;
            }
            set
            {	
                defaultPartsCodeWeapon_Original = value;
                defaultPartsCodeWeapon_Packing = DataPacking.Packing(defaultPartsCodeWeapon_Original);
            }
        }
        public int defaultPartsCodeSubweapon
        {
            get
            {
                if (DataPacking.IsHacking(defaultPartsCodeSubweapon_Original, defaultPartsCodeSubweapon_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return defaultPartsCodeSubweapon_Original;
            }
            set
            {	
                defaultPartsCodeSubweapon_Original = value;
                defaultPartsCodeSubweapon_Packing = DataPacking.Packing(defaultPartsCodeSubweapon_Original);
            }
        }
        public int defaultPartsCodeSpecial
        {
            get
            {
                if (DataPacking.IsHacking(defaultPartsCodeSpecial_Original, defaultPartsCodeSpecial_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return defaultPartsCodeSpecial_Original;
            }
            set
            {	
                defaultPartsCodeSpecial_Original = value;
                defaultPartsCodeSpecial_Packing = DataPacking.Packing(defaultPartsCodeSpecial_Original);
            }
        }
        public string iconImageName
        {
            get
            {
                // Returned without a check; callers must handle null when it was never assigned.
                return iconImageName_Original;
            }
            set
            {
                iconImageName_Original = value;
            }
        }
        public int aiGroup
        {
            get
            {
                if (DataPacking.IsHacking(aiGroup_Original, aiGroup_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return aiGroup_Original;
            }
            set
            {	
                aiGroup_Original = value;
                aiGroup_Packing = DataPacking.Packing(aiGroup_Original);
            }
        }
        public int dialogId
        {
            get
            {
                // Last guarded member; it follows the same check-then-return sequence as the
                // others.
                if (DataPacking.IsHacking(dialogId_Original, dialogId_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return dialogId_Original;
            }
            set
            {	
                // Repacks on every assignment, so the twin follows each new dialogId.
                dialogId_Original = value;
                dialogId_Packing = DataPacking.Packing(dialogId_Original);
            }
        }
    }
}
