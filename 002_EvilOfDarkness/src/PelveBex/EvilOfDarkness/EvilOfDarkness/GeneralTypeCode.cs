/*
 * Packs a three-part type code into one int, with a signed high byte, an unsigned middle byte and
 * an unsigned low 16 bits, and converts between that int and text of the form "high : mid : low".
 * The constructors and the part setters all build the int through Combine, and the part getters
 * unpack it by shifting, so the int is the only state. Equality and comparison work on the packed
 * int and also accept a plain int.
 */
using System;
using System.Runtime.InteropServices;

namespace PelveBex.EvilOfDarkness.EvilOfDarkness
{
    /// <summary>
    /// 通用类型代码
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public struct GeneralTypeCode : IComparable , IComparable<int> , IEquatable<int>
    {
        /// <summary>
        /// -1 reads as not valid, because IsValid rejects every negative packed value.
        /// </summary>
        public const int Invalid = -1;
        public const int None = 0;
        public const int MinValue = 1;
        public const int MaxValue = int.MaxValue;

        int value;
        
        public static GeneralTypeCode Parse(string Text)
        {
            GeneralTypeCode Result;

            if (GeneralTypeCode.TryParse(Text, out Result))
            {
                return Result;
            }
            else
            {
                throw new System.ArgumentException("General Type Code text must to has format is \"$(HighPart) : $(HighPart) : $(HighPart)\"");
            }
        }

        /// <param name="Text">"$(HighPart):$(MidPart):$(LowPart)", always has two " : " string.</param>
        public static bool TryParse(string Text, out GeneralTypeCode Result)
        {
            Result = new GeneralTypeCode();
            // Empty entries are removed, so "1::2:3" still gives three parts. At least three parts
            // are needed below, and any after the third are ignored, so "1:2:3:9" parses as 1 : 2
            // : 3.
            var TextSplitArray = Text.Split(new string[]{":"} , StringSplitOptions.RemoveEmptyEntries);

            if (TextSplitArray == null)
            {
                return false;
            }

            var HighPart = (sbyte)0;
            var MidPart = (byte)0;
            var LowPart = (ushort)0;

            if (TextSplitArray.Length > 2)
            {
                // Each part is trimmed, so the spaced text that ToString writes parses back. A
                // part outside its type's range, such as 300 for the middle byte, makes the whole
                // parse fail.
                if (false == sbyte.TryParse(TextSplitArray[0].Trim(), out HighPart))
                {
                    return false;
                }
                if (false == byte.TryParse(TextSplitArray[1].Trim(), out MidPart))
                {
                    return false;
                }
                if (false == ushort.TryParse(TextSplitArray[2].Trim(), out LowPart))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            
            Result = new GeneralTypeCode(HighPart, MidPart, LowPart);
            return true;
        }

        public GeneralTypeCode(int Value)
        {
            this.value = Value;
        }

        public GeneralTypeCode(sbyte HighPart, byte MidPart, ushort LowPart)
        {
            // A struct constructor must fully assign this before it calls an instance method such
            // as Combine, so the struct is zeroed first.
            this = default(GeneralTypeCode);
            this.value = Combine(HighPart, MidPart, LowPart);
        }

        public int Value
        {
            get { return (value); }
            set { this.value = value; }
        }

        public sbyte HighPart
        {
            // The right shift keeps the sign, so a code built with HighPart -1 reads back as -1.
            get { return ((sbyte)(value >> 24)); }
            set { this.value = Combine(value, MidPart, LowPart); }
        }

        public byte MidPart
        {
            // Shifting left by 8 drops the high byte and shifting right by 24 isolates the middle
            // byte. A middle byte of 200 comes out negative after the shift, but the byte cast
            // keeps the low 8 bits, giving 200 again.
            get { return ((byte)((value << 8) >> 24)); }
            set { this.value = Combine(HighPart, value, LowPart); }
        }

        public ushort LowPart
        {
            get { return ((ushort)((value << 16) >> 16)); }
            set { this.value = Combine(HighPart, MidPart, value); }
        }

        /// <summary>
        /// 有效性
        /// </summary>
        public bool IsValid
        {
            get
            {
                // A negative HighPart sets the sign bit of the packed int, so any code with a
                // negative high part is invalid.
                if (0 > (value))
                {
                    return (false);
                }

                return (true);
            }
        }
        
        public override bool Equals(object Object)
        {
            if (Object is GeneralTypeCode)
            {
                return (value == ((GeneralTypeCode)Object).value);
            }
            // Objects that are not a GeneralTypeCode are compared through int.Equals, so a boxed
            // int equal to the packed value counts as equal and other types do not.
            return (value.Equals(Object));
        }

        public override int GetHashCode()
        {
            return (value.GetHashCode());
        }

        public override string ToString()
        {
            return (string.Format("{0} : {1} : {2}", HighPart.ToString(), MidPart.ToString(), LowPart.ToString()));
        }

        #region IComparable members

        public int CompareTo(object Value)
        {
            if (Value is GeneralTypeCode)
            {
                return (value.CompareTo(((GeneralTypeCode)Value).value));
            }
            // This falls back to int.CompareTo(object), which returns 1 for null and throws
            // ArgumentException for any object that is not an int.
            return (value.CompareTo(Value));
        }

        #endregion /IComparable

        #region IComparable<int> members

        public int CompareTo(int Value)
        {
            return (value.CompareTo(Value));
        }

        public bool Equals(int Object)
        {
            return (value.Equals(Object));
        }

        #endregion /IComparable<int>

        /// <summary>
        /// 合并
        /// </summary>
        int Combine(sbyte HighPart, byte MidPart, ushort LowPart)
        {
            // Example: (1, 2, 3) gives 16777216 + 131072 + 3 = 16908291, which is hex 01020003.
            // The three parts occupy separate bits, so the addition gives the same bits as OR.
            return ((HighPart << 24) + (MidPart << 16) + LowPart);
        }
    }
}
