/// <summary>
/// Reversibly scrambles numeric values and checks a stored scrambled copy against a plain value.
/// Integer overloads XOR the value with one shared constant, while float, double and decimal
/// overloads add a fixed constant. UnPacking applies the inverse: XOR again, or subtract. IsHacking
/// re-packs the plain value and returns true when it differs from the packed value it is given, so
/// a caller keeps both copies and checks them together. The constants are static and never changed
/// here, so a value packed anywhere unpacks the same way everywhere.
/// </summary>
public static class DataPacking
{
    /// <summary>
    /// XOR key for every integer overload; XOR with the same key twice restores the input, which is
    /// what makes UnPacking the exact inverse of Packing.
    /// </summary>
    static int PackValue = 561271656;
    /// <summary>
    /// Each floating or decimal type has its own offset field, so the addition and subtraction run
    /// in that type's own arithmetic without a conversion.
    /// </summary>
    static float FloatPackValue = 12.05f;
    static double DoublePackValue = 12.05;
    static decimal DecimalPackValue = 12.05m;

    #region Packing
    public static int Packing(int nData)
    {
        // For any key K, (x ^ K) ^ K == x, since every bit flipped by K is flipped back;
        // UnPacking(int) relies on this.
        int nPackingData = nData ^ PackValue;
        return nPackingData;
    }

    public static uint Packing(uint nData)
    {
        // Casts the bits to int (unchecked by default), XORs, and casts back, so uint values above
        // int.MaxValue round-trip bit for bit.
        return (uint)Packing((int)nData);
    }

    public static long Packing(long lData)
    {
        // PackValue widens to long with sign extension; it is positive, so its upper 32 bits are
        // zero and only the low 32 bits of lData change.
        long lPackingData = lData ^ PackValue;
        return lPackingData;
    }

    public static ulong Packing(ulong lData)
    {
        return (ulong)Packing((long)lData);
    }

    public static float Packing(float fData)
    {
        // Unlike the integer overloads this is arithmetic. For example, 3.5f packs to about
        // 15.55f, and UnPacking subtracts 12.05f to get back near 3.5f, with each result rounded
        // to float precision.
        float fPackingData = fData + FloatPackValue;
        return fPackingData;
    }

    public static double Packing(double fData)
    {
        double fPackingData = fData + DoublePackValue;
        return fPackingData;
    }

    public static decimal Packing(decimal fData)
    {
        // For example, 1.10m packs to 13.15m and unpacks to 1.10m exactly; sums beyond decimal's
        // range throw OverflowException.
        decimal fPackingData = fData + DecimalPackValue;
        return fPackingData;
    }
    #endregion

    #region UnPacking
    public static int UnPacking(int nPackData)
    {
        int nUnpackingData = nPackData ^ PackValue;
        return nUnpackingData;
    }

    public static uint UnPacking(uint nPackData)
    {
        return (uint)UnPacking((int)nPackData);
    }

    public static long UnPacking(long lPackData)
    {
        long lUnpackingData = lPackData ^ PackValue;
        return lUnpackingData;
    }

    public static ulong UnPacking(ulong lPackData)
    {
        return (ulong)UnPacking((long)lPackData);
    }

    /// <summary>
    /// Does the same subtraction as UnPacking(float) below.
    /// </summary>
    public static float UnPacking_Float(float fPackData)
    {
        float fUnPackingData = fPackData - FloatPackValue;
        return fUnPackingData;
    }

    public static float UnPacking(float fPackData)
    {
        float fUnPackingData = fPackData - FloatPackValue;

        return fUnPackingData;
    }

    public static double UnPacking(double fPackData)
    {
        double fUnPackingData = fPackData - DoublePackValue;

        return fUnPackingData;
    }

    public static decimal UnPacking(decimal fPackData)
    {
        decimal fUnPackingData = fPackData - DecimalPackValue;

        return fUnPackingData;
    }

    #endregion

    #region IsHacking

    /// <summary>
    /// Compares in packed form by re-packing the plain value rather than unpacking the packed one;
    /// the float and double overloads therefore reuse the same addition that produced the packed
    /// copy.
    /// </summary>
    public static bool IsHacking(int nOriginalData, int nPackingData)
    {
        if (Packing(nOriginalData) != nPackingData)
            return true;
        return false;
    }

    public static bool IsHacking(uint nOriginalData, uint nPackingData)
    {
        if (Packing(nOriginalData) != nPackingData)
            return true;
        return false;
    }

    public static bool IsHacking(long lOriginalData, long lPackingData)
    {
        if (Packing(lOriginalData) != lPackingData)
            return true;
        return false;
    }

    public static bool IsHacking(ulong lOriginalData, ulong lPackingData)
    {
        if (Packing(lOriginalData) != lPackingData)
            return true;
        return false;
    }

    public static bool IsHacking(float fOriginalData, float fPackingData)
    {
        if (Packing(fOriginalData) != fPackingData)
        {
            // Only the float overload logs, through Unity's console, and it logs the packed value
            // that failed the check.
            UnityEngine.Debug.Log("fPackingData = " + fPackingData);
            return true;
        }

        return false;
    }

    public static bool IsHacking(double fOriginalData, double fPackingData)
    {
        if (Packing(fOriginalData) != fPackingData)
            return true;

        return false;
    }

    public static bool IsHacking(decimal fOriginalData, decimal fPackingData)
    {
        if (Packing(fOriginalData) != fPackingData)
            return true;

        return false;
    }
    #endregion

}
