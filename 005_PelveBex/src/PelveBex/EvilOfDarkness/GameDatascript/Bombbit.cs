/*
 * Holds one data row of eleven members. Every int and float member is stored twice: once as the
 * plain value and once as a twin produced by DataPacking.Packing. Each guarded setter writes the
 * plain field and then packs it into the twin. Each guarded getter first passes both to
 * DataPacking.IsHacking, calls EodGameManager.Get.HackingQuitApplication with an empty string when
 * that returns true, and then returns the plain field. The enum and string members have no twin
 * and are read and written directly. Guarded members should be assigned through their setters
 * before they are read, so that each pair was built together.
 */
using System;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Marked for runtime serialization. All state lives in private fields, so a serializer that
    /// covers private fields carries each plain value and its packed twin together.
    /// </summary>
    [System.Serializable]
    public sealed class Bombbit
    {
        /// <summary>
        /// Equals the number of public properties declared below, eleven, counting the unguarded
        /// enum and string ones too; keep it in step when a member is added or removed.
        /// </summary>
        public const int MemberCount = 11;

        /// <summary>
        /// Each int or float value is a pair of fields: _Original is what the getter returns, and
        /// _Packing exists only to be compared against it. Write them only through the properties,
        /// so the twin is recomputed whenever the plain value changes.
        /// </summary>
        private int generalTypeCode_Original; private int generalTypeCode_Packing;
        private int nameTextKey_Original; private int nameTextKey_Packing;
        /// <summary>
        /// The grade enum is a single field with no packed twin, so its property neither checks nor
        /// packs.
        /// </summary>
        private TableEnum.eMonsterGrade monsterGradeType_Original;
        /// <summary>
        /// The float pairs go through the float overloads of DataPacking.Packing and IsHacking; the
        /// int pairs use the int overloads.
        /// </summary>
        private float bombbitBalseAbility_Original; private float bombbitBalseAbility_Packing;
        private float levelPerBombbitAbility_Original; private float levelPerBombbitAbility_Packing;
        private float limitBombbitAbility_Original; private float limitBombbitAbility_Packing;
        private float damageRange_Original; private float damageRange_Packing;
        private float searchRange_Original; private float searchRange_Packing;
        private int damageTargetCount_Original; private int damageTargetCount_Packing;
        private float moveSpeed_Original; private float moveSpeed_Packing;
        /// <summary>
        /// Stored as a plain reference with no twin, and null until something assigns it.
        /// </summary>
        private string prefab_Original;

        public int generalTypeCode
        {
            get
            {
                // Compares the stored value with its packed twin before handing it out. If
                // IsHacking returns true, the manager's quit routine is called with an empty
                // message; if control comes back, the plain field is still returned.
                if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return generalTypeCode_Original;
            }
            set
            {	
                // The plain field is assigned first and the twin is then computed from it.
                // Swapping these two lines would pack the previous value and leave the pair out of
                // step.
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }
        public int nameTextKey
        {
            get
            {
                if (DataPacking.IsHacking(nameTextKey_Original, nameTextKey_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return nameTextKey_Original;
            }
            set
            {	
                nameTextKey_Original = value;
                nameTextKey_Packing = DataPacking.Packing(nameTextKey_Original);
            }
        }
        public TableEnum.eMonsterGrade monsterGradeType
        {
            get
            {
                // No check here: the enum is returned exactly as stored.
                return monsterGradeType_Original;
            }
            set
            {
                monsterGradeType_Original = value;
            }
        }
        public float bombbitBalseAbility
        {
            get
            {
                if (DataPacking.IsHacking(bombbitBalseAbility_Original, bombbitBalseAbility_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return bombbitBalseAbility_Original;
            }
            set
            {	
                bombbitBalseAbility_Original = value;
                // Example: setting bombbitBalseAbility to 1.5f stores 1.5f and then stores
                // DataPacking.Packing(1.5f) in the twin. The next get passes 1.5f and that twin to
                // IsHacking and returns 1.5f.
                bombbitBalseAbility_Packing = DataPacking.Packing(bombbitBalseAbility_Original);
            }
        }
        public float levelPerBombbitAbility
        {
            get
            {
                if (DataPacking.IsHacking(levelPerBombbitAbility_Original, levelPerBombbitAbility_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return levelPerBombbitAbility_Original;
            }
            set
            {	
                levelPerBombbitAbility_Original = value;
                levelPerBombbitAbility_Packing = DataPacking.Packing(levelPerBombbitAbility_Original);
            }
        }
        public float limitBombbitAbility
        {
            get
            {
                if (DataPacking.IsHacking(limitBombbitAbility_Original, limitBombbitAbility_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return limitBombbitAbility_Original;
            }
            set
            {	
                limitBombbitAbility_Original = value;
                limitBombbitAbility_Packing = DataPacking.Packing(limitBombbitAbility_Original);
            }
        }
        public float damageRange
        {
            get
            {
                if (DataPacking.IsHacking(damageRange_Original, damageRange_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return damageRange_Original;
            }
            set
            {	
                damageRange_Original = value;
                damageRange_Packing = DataPacking.Packing(damageRange_Original);
            }
        }
        public float searchRange
        {
            get
            {
                if (DataPacking.IsHacking(searchRange_Original, searchRange_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return searchRange_Original;
            }
            set
            {	
                searchRange_Original = value;
                searchRange_Packing = DataPacking.Packing(searchRange_Original);
            }
        }
        public int damageTargetCount
        {
            get
            {
                if (DataPacking.IsHacking(damageTargetCount_Original, damageTargetCount_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return damageTargetCount_Original;
            }
            set
            {	
                damageTargetCount_Original = value;
                // Every set recomputes the twin, so assigning the same value again just repacks
                // it.
                damageTargetCount_Packing = DataPacking.Packing(damageTargetCount_Original);
            }
        }
        public float moveSpeed
        {
            get
            {
                if (DataPacking.IsHacking(moveSpeed_Original, moveSpeed_Packing)) {
					EodGameManager.Get.HackingQuitApplication(String.Empty);
				}
                return moveSpeed_Original;
            }
            set
            {	
                moveSpeed_Original = value;
                moveSpeed_Packing = DataPacking.Packing(moveSpeed_Original);
            }
        }
        public string prefab
        {
            get
            {
                // Returns the string reference as stored, including null or empty, without any
                // pair check.
                return prefab_Original;
            }
            set
            {
                prefab_Original = value;
            }
        }
    }
}
