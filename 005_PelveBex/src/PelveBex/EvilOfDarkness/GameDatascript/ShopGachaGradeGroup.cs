/*
 * Holds one grade group: a guarded integer code and a list of GradeGroup entries, each pairing an
 * item-group code with a double rate. The code and both entry members use the plain-plus-packed
 * pair, with DataPacking.IsHacking run on every read. The list reference itself is unchecked, and
 * nothing in the class checks the rates against each other or against any total.
 */
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// 뽑기 등급 그룹
    /// </summary>
    [Serializable]
    public sealed class ShopGachaGradeGroup
    {
        /// <summary>
        /// Three is the one integer property here plus the two of GradeGroup (1 + 2); the list is
        /// not counted.
        /// </summary>
        public const int MemberCount = 3;

        private int gachaGradeGroupCode_Original;
        private int gachaGradeGroupCode_Packing;

        /// <summary>
        /// Null until assigned; the getter hands out this same list, so changes made through it
        /// land in this object.
        /// </summary>
        private List<GradeGroup> gradeGroupList_Original;
        
        public ShopGachaGradeGroup()
        {
                    }

public int gachaGradeGroupCode
{
    get
        {
        if (DataPacking.IsHacking(gachaGradeGroupCode_Original, gachaGradeGroupCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return gachaGradeGroupCode_Original;
    }
    set {
        gachaGradeGroupCode_Original = value;
	gachaGradeGroupCode_Packing = DataPacking.Packing(gachaGradeGroupCode_Original);
    }
}

public List<GradeGroup> gradeGroupList
{
get
    {
        return gradeGroupList_Original;
    }
    set { gradeGroupList_Original = value; }
}
        [Serializable]
        public sealed class GradeGroup
        {
private int gachaItemGroupCode_Original;
private int gachaItemGroupCode_Packing;

            /// <summary>
            /// A double pair, so Packing is called with a double and IsHacking compares two
            /// doubles.
            /// </summary>
            private double groupRate_Original;
            private double groupRate_Packing;

            public GradeGroup()
        {
                    }

/// <summary>
/// Shares its name with ShopGachaItemGroup.gachaItemGroupCode; no lookup or existence check is made
/// here.
/// </summary>
public int gachaItemGroupCode
{
    get
        {
        if (DataPacking.IsHacking(gachaItemGroupCode_Original, gachaItemGroupCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return gachaItemGroupCode_Original;
    }
    set {
        gachaItemGroupCode_Original = value;
	gachaItemGroupCode_Packing = DataPacking.Packing(gachaItemGroupCode_Original);
    }
}

public double groupRate
{
    get
        {
        if (DataPacking.IsHacking(groupRate_Original, groupRate_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return groupRate_Original;
    }
    set {
        groupRate_Original = value;
	groupRate_Packing = DataPacking.Packing(groupRate_Original);
    }
}
        }
    }
}
