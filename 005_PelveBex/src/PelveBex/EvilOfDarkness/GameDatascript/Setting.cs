/*
 * Holds game display options. The integer quality level is guarded by the same plain-plus-packed
 * field pair used across these data classes. Five enum options (frame, screen, shadow, bloom,
 * layer) are stored and returned with no check.
 */
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript 
{
	/// <summary>
        /// 게임 설정 정보
        /// ServerGameData 하위 필드
        /// </summary>
    [Serializable]
    public sealed class Setting
    {
        /// <summary>
        /// Six equals the public properties here: one guarded int and five plain enums.
        /// </summary>
        public const int MemberCount = 6;

        private int qualityLevel_Original;
        private int qualityLevel_Packing;

        private EOptionLevel frameLevel_Original;

        private EOptionLevel screenLevel_Original;

        private EOptionShadowOnOff shadowOnOff_Original;

        private EOptionBloomOnOff bloomOnOff_Original;

        private EOptionLayerOnOff layerOnOff_Original;
        
        public Setting()
        {
                    }

public int qualityLevel
{
    get
        {
        if (DataPacking.IsHacking(qualityLevel_Original, qualityLevel_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return qualityLevel_Original;
    }
    set {
        qualityLevel_Original = value;
	// Packing reads the field just assigned, so the shadow copy comes from exactly the value the
	// getter will return. Any write to qualityLevel_Original that skips this line leaves the pair
	// out of step for the next read.
	qualityLevel_Packing = DataPacking.Packing(qualityLevel_Original);
    }
}

public EOptionLevel frameLevel
{
get
    {
        return frameLevel_Original;
    }
    set { frameLevel_Original = value; }
}

public EOptionLevel screenLevel
{
get
    {
        return screenLevel_Original;
    }
    set { screenLevel_Original = value; }
}

public EOptionShadowOnOff shadowOnOff
{
get
    {
        return shadowOnOff_Original;
    }
    set { shadowOnOff_Original = value; }
}

public EOptionBloomOnOff bloomOnOff
{
get
    {
        return bloomOnOff_Original;
    }
    set { bloomOnOff_Original = value; }
}

public EOptionLayerOnOff layerOnOff
{
get
    {
        return layerOnOff_Original;
    }
    set { layerOnOff_Original = value; }
}
    }
}
