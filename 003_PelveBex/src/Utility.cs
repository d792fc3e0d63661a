namespace PelveBex
{
    /// <summary>
    /// Small checks shared by the parts: float comparison within an epsilon, finite numbers and
    /// array indices.
    /// </summary>
    public static class Utility
    {
        public static bool EqualEpsilon(float a, float b, float epsilon = float.Epsilon)
        {
            return System.Math.Abs(a - b) <= epsilon;
        }

        public static bool IsValid(float value)
        {
            return !float.IsNaN(value) && !float.IsInfinity(value);
        }

        public static bool IsValid(double value)
        {
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }

        public static bool IsValidArrayIndex(int index, int length)
        {
            return index >= 0 && index < length;
        }

        public static class IndexInt
        {
            /// <summary>
            /// The last index of a sequence of the given length.
            /// </summary>
            public static int Last(int length)
            {
                return length - 1;
            }
        }
    }
}
