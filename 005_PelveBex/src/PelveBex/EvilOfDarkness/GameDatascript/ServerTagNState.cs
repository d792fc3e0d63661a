/*
 * Holds a tag-state group id and a list of unit entries, each unit carrying a type text code and a
 * resource code. Every integer property keeps two fields. The setter stores the value, then stores
 * the result of DataPacking.Packing on it. The getter passes both fields to DataPacking.IsHacking
 * and calls EodGameManager.Get.HackingQuitApplication with an empty string when that returns true,
 * then returns the stored value. The list property has no such pair and is read and written as is.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
        /// Tag Name 상태
        /// ServerGameData 하위필드
    /// </summary>
    [Serializable]
    public sealed class ServerTagNState
    {
        /// <summary>
        /// Three is the one integer property of this class plus the two of unit (1 + 2 = 3);
        /// unitList itself is not part of the tally.
        /// </summary>
        public const int MemberCount = 3;

        private int tagStateGroupId_Original;
        private int tagStateGroupId_Packing;

        /// <summary>
        /// Stays null until assigned; the getter returns this same reference, so callers adding or
        /// removing units change this object directly.
        /// </summary>
        private List<unit> unitList_Original;

        public ServerTagNState()
        {
                    }

public int tagStateGroupId
{
    get
        {
        if (DataPacking.IsHacking(tagStateGroupId_Original, tagStateGroupId_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return tagStateGroupId_Original;
    }
    set {
        tagStateGroupId_Original = value;
	tagStateGroupId_Packing = DataPacking.Packing(tagStateGroupId_Original);
    }
}

public List<unit> unitList
{
get
    {
        return unitList_Original;
    }
    set { unitList_Original = value; }
}
        [Serializable]
        public sealed class unit
        {
private int tagNStateTypeTextCode_Original;
private int tagNStateTypeTextCode_Packing;
private int tagResourceGtc_Original;
  private int tagResourceGtc_Packing;

        public unit()
        {
                    }

public int tagNStateTypeTextCode
{
    get
        {
        if (DataPacking.IsHacking(tagNStateTypeTextCode_Original, tagNStateTypeTextCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return tagNStateTypeTextCode_Original;
    }
    set {
        tagNStateTypeTextCode_Original = value;
	tagNStateTypeTextCode_Packing = DataPacking.Packing(tagNStateTypeTextCode_Original);
    }
}

public int tagResourceGtc
{
    get
        {
        if (DataPacking.IsHacking(tagResourceGtc_Original, tagResourceGtc_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return tagResourceGtc_Original;
    }
    set {
        tagResourceGtc_Original = value;
	tagResourceGtc_Packing = DataPacking.Packing(tagResourceGtc_Original);
    }
}
    }
    }
}
