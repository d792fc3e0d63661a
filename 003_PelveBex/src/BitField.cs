/*
 * Treats uint and ulong values as bit sets: masks are merged, cleared or tested as a whole, and
 * single bits are read by position. Arguments are value copies, so each method returns its result
 * and changes nothing in place.
 */
using System;

namespace PelveBex
{
    public static class BitField
    {
        #region Set Function

        public static uint Add(uint to, uint value)
        {
            return to |= value;
        }

        public static ulong Add(ulong to, ulong value)
        {
            return to |= value;
        }

        public static uint Subtract(uint to, uint value)
        {
            // Clears the mask's bits, e.g. Subtract(0b0111, 0b0010) gives 0b0101.
            return to &= ~value;
        }

        public static ulong Subtract(ulong to, ulong value)
        {
            return to &= ~value;
        }

        #endregion // End Of "Set Function"

        #region Get Functionn

        public static bool Check(uint to, uint value)
        {
            // True only if every bit of value is also set in to; a zero mask always passes.
            if ((to & value) != value)
            {
                return false;
            }

            return true;
        }

        public static bool Check(ulong to, ulong value)
        {
            if ((to & value) != value)
            {
                return false;
            }

            return true;
        }

        public static bool Get(uint bitField, int index)
        {
            if (index < 0 || index > 31)
            {
                throw new IndexOutOfRangeException();
            }

            // Shifting left by 31 - index drops the higher bits, then shifting right by 31 keeps
            // only the wanted bit: index 3 of 0b1000 becomes 0x80000000, then 1.
            int iDifferenceValue = 31 - index;
            uint value = ((bitField << iDifferenceValue) >> 31);
            if (value > 0)
            {
                return true;
            }

            return false;
        }

        public static bool Get(ulong bitField, int index)
        {
            if (index < 0 || index > 63)
            {
                throw new IndexOutOfRangeException();
            }

            int iDifferenceValue = 63 - index;
            ulong value = ((bitField << iDifferenceValue) >> 63);
            if (value > 0)
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
