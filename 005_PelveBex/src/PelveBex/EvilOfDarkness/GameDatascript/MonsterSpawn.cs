/*
 * Holds one spawn row for a monster: integer codes and level settings, float spawn radii and a
 * count. Every number is stored with a packed copy and checked through DataPacking on each read.
 * GetLevel chooses a base level from the creator's level or from a fixed value, depending on
 * levelSelectType. It then adds a random offset and keeps the result at 1 or above.
 * GetRandomOffset returns a random horizontal vector whose length lies between the two radii. Both
 * methods read the guarded properties, so each call also runs their checks.
 */
using System;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [Serializable]
    public sealed class MonsterSpawn
    {
        /// <summary>
        /// Equals the nine public properties below, the enum included.
        /// </summary>
        public const int MemberCount = 9;

        /// <summary>
        /// Each number is kept as the plain value plus the result of DataPacking.Packing on it, and
        /// both are written only by the matching setter.
        /// </summary>
        int generalTypeCode_Packing;
        int generalTypeCode_Original;

        int monsterCode_Packing;
        int monsterCode_Original;

        /// <summary>
        /// Selects the branch in GetLevel; it is stored without a packed copy or a check.
        /// </summary>
        TableEnum.eLevelSelectType levelSelectType_Original;

        int levelSelectStaticValue_Packing;
        int levelSelectStaticValue_Original;

        int levelOffsetMin_Packing;
        int levelOffsetMin_Original;

        int levelOffsetMax_Packing;
        int levelOffsetMax_Original;

        float spawnMinRadius_Packing;
        float spawnMinRadius_Original;

        float spawnMaxRadius_Packing;
        float spawnMaxRadius_Original;

        int count_Packing;
        int count_Original;

        /// <summary>
        /// Every pair starts at zero, and levelSelectType starts at the enum's zero value.
        /// </summary>
        public MonsterSpawn()
        {
        }

        public int generalTypeCode
        {
            get
            {
                // The pair check runs on every read, including each read inside GetLevel and
                // GetRandomOffset.
                if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return generalTypeCode_Original;
            }
            set
            {
                // Written before the packing line, which reads it.
                generalTypeCode_Original = value;
                generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
            }
        }
        public int monsterCode
        {
            get
            {
                if (DataPacking.IsHacking(monsterCode_Original, monsterCode_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return monsterCode_Original;
            }
            set
            {
                monsterCode_Original = value;
                monsterCode_Packing = DataPacking.Packing(monsterCode_Original);
            }
        }
        public TableEnum.eLevelSelectType levelSelectType
        {
            get { return this.levelSelectType_Original; }
            set { this.levelSelectType_Original = value; }
        }
        /// <summary>
        /// Base level used only when levelSelectType is StaticLevel.
        /// </summary>
        public int levelSelectStaticValue
        {
            get
            {
                if (DataPacking.IsHacking(levelSelectStaticValue_Original, levelSelectStaticValue_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return levelSelectStaticValue_Original;
            }
            set
            {
                levelSelectStaticValue_Original = value;
                levelSelectStaticValue_Packing = DataPacking.Packing(levelSelectStaticValue_Original);
            }
        }
        /// <summary>
        /// Inclusive low end of the random offset that GetLevel adds.
        /// </summary>
        public int levelOffsetMin
        {
            get
            {
                if (DataPacking.IsHacking(levelOffsetMin_Original, levelOffsetMin_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return levelOffsetMin_Original;
            }
            set
            {
                levelOffsetMin_Original = value;
                levelOffsetMin_Packing = DataPacking.Packing(levelOffsetMin_Original);
            }
        }
        /// <summary>
        /// Exclusive high end: Unity's integer Random.Range never returns max unless min equals
        /// max, in which case it returns min.
        /// </summary>
        public int levelOffsetMax
        {
            get
            {
                if (DataPacking.IsHacking(levelOffsetMax_Original, levelOffsetMax_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return levelOffsetMax_Original;
            }
            set
            {
                levelOffsetMax_Original = value;
                levelOffsetMax_Packing = DataPacking.Packing(levelOffsetMax_Original);
            }
        }
        /// <summary>
        /// Lower bound for the offset length in GetRandomOffset; float Random.Range treats both
        /// ends as inclusive.
        /// </summary>
        public float spawnMinRadius
        {
            get
            {
                if (DataPacking.IsHacking(spawnMinRadius_Original, spawnMinRadius_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return spawnMinRadius_Original;
            }
            set
            {
                spawnMinRadius_Original = value;
                spawnMinRadius_Packing = DataPacking.Packing(spawnMinRadius_Original);
            }
        }
        public float spawnMaxRadius
        {
            get
            {
                if (DataPacking.IsHacking(spawnMaxRadius_Original, spawnMaxRadius_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return spawnMaxRadius_Original;
            }
            set
            {
                spawnMaxRadius_Original = value;
                spawnMaxRadius_Packing = DataPacking.Packing(spawnMaxRadius_Original);
            }
        }
        /// <summary>
        /// Guarded integer; nothing in this class reads it.
        /// </summary>
        public int count
        {
            get
            {
                if (DataPacking.IsHacking(count_Original, count_Packing))
                {
                    EodGameManager.Get.HackingQuitApplication(string.Empty);
                }

                return count_Original;
            }
            set
            {
                count_Original = value;
                count_Packing = DataPacking.Packing(count_Original);
            }
        }

        /// <summary>
        /// For example, with creatorLevel 10 and offsets -2 and 3 under Creator, the offset is one
        /// of -2 to 2, so the result is 8 to 12.
        /// </summary>
        public int GetLevel(int creatorLevel)
        {
            if (levelSelectType == TableEnum.eLevelSelectType.Creator)
            {
                // Both offset properties are read here, so their checks run on every call.
                int addValue = UnityEngine.Random.Range(levelOffsetMin, levelOffsetMax);
                int calculatedLevel = creatorLevel + addValue;

                // Clamps to 1: with creatorLevel 1 and an offset of -2, the result would be -1, so
                // 1 is returned instead.
                if (calculatedLevel < 1)
                    calculatedLevel = 1;

                return calculatedLevel;
            }
            else if (levelSelectType == TableEnum.eLevelSelectType.StaticLevel)
            {
                // Same offset rule as the Creator branch, but added to levelSelectStaticValue;
                // creatorLevel is ignored.
                int addValue = UnityEngine.Random.Range(levelOffsetMin, levelOffsetMax);
                int calculatedLevel = levelSelectStaticValue + addValue;

                if (calculatedLevel < 1)
                    calculatedLevel = 1;

                return calculatedLevel;
            }

            // Any other levelSelectType returns level 1 with no random draw.
            return 1;
        }
        public Vector3 GetRandomOffset()
        {
            // The length is drawn uniformly between the two radii; when they are equal, every
            // offset has exactly that length.
            float dist = UnityEngine.Random.Range(spawnMinRadius, spawnMaxRadius);
            // The angle is in degrees, from 0 to 360 inclusive.
            float angle = UnityEngine.Random.Range(0f, 360f);

            // Vector3.right is rotated about the vertical axis and then scaled, so y stays 0; for
            // example, angle 0 with dist 3 gives (3,0,0), and angle 180 gives (-3,0,0).
            return Quaternion.AngleAxis(angle, Vector3.up) * Vector3.right * dist;
        }
    }
}
