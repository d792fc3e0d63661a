/*
 * Converts between ratios and percent, per mille and per ten thousand by multiplying with a fixed
 * factor, applies one arithmetic operation chosen by an enum to int, long, float or double
 * operands, and defines enums that index minimum, maximum and regular slots. The Operate overloads
 * share one switch and differ only in operand type, and none of these members keep state.
 */
namespace PelveBex
{
    public static class MathUtility
    {
        public static double PercentToRatio(double value)
        {
            // Percent to ratio, so 25 gives about 0.25; the factors are decimal fractions, so
            // results can differ from exact division in the last bits.
            return value * 0.01;
        }

        public static double RatioToPercent(double value)
        {
            // 100f widens to double exactly, so this equals value * 100.
            return value * 100f;
        }

        public static double PermilToRatio(double value)
        {
            return value * 0.001;
        }

        public static double RatioToPermil(double value)
        {
            return value * 1000f;
        }

        public static double PertenthousandToRatio(double value)
        {
            return value * 0.0001;
        }

        public static double RatioToPertenthoudand(double value)
        {
            return value * 10000f;
        }

        public static class Operation
        {
            /// <summary>
            /// Equal assigns the operand to the target; it does not compare them.
            /// </summary>
            public enum eType
            {
                Equal,
                Add,
                Subtract,
                Multiply,
                Divide
            }

            public static int Operate(int target, int operand, eType type)
            {
                // Starting from target means a value outside the named cases falls through the
                // switch and returns target unchanged.
                int value = target;
                switch (type)
                {
                    case eType.Equal: value = operand; break;
                    case eType.Add: value = target + operand; break;
                    case eType.Subtract: value = target - operand; break;
                    case eType.Multiply: value = target * operand; break;
                    // Integer division truncates toward zero (7 / 2 is 3, -7 / 2 is -3) and throws
                    // DivideByZeroException for a zero operand.
                    case eType.Divide: value = target / operand; break;
                }

                return value;
            }

            public static long Operate(long target, long operand, eType type)
            {
                long value = target;
                switch (type)
                {
                    case eType.Equal: value = operand; break;
                    case eType.Add: value = target + operand; break;
                    case eType.Subtract: value = target - operand; break;
                    case eType.Multiply: value = target * operand; break;
                    case eType.Divide: value = target / operand; break;
                }

                return value;
            }

            public static float Operate(float target, float operand, eType type)
            {
                float value = target;
                switch (type)
                {
                    case eType.Equal: value = operand; break;
                    case eType.Add: value = target + operand; break;
                    case eType.Subtract: value = target - operand; break;
                    case eType.Multiply: value = target * operand; break;
                    // Floating division by zero gives infinity or NaN instead of throwing.
                    case eType.Divide: value = target / operand; break;
                }

                return value;
            }

            public static double Operate(double target, double operand, eType type)
            {
                double value = target;
                switch (type)
                {
                    case eType.Equal: value = operand; break;
                    case eType.Add: value = target + operand; break;
                    case eType.Subtract: value = target - operand; break;
                    case eType.Multiply: value = target * operand; break;
                    case eType.Divide: value = target / operand; break;
                }

                return value;
            }
        }

        public static class ValueScope
        {
            /// <summary>
            /// Length is the count of real slots, 2, so it can size an array indexed by Minimum and
            /// Maximum; First and Last alias the ends for loops.
            /// </summary>
            public enum eMinMax
            {
                Minimum,
                Maximum,
                Length,
                First = Minimum,
                Last = Maximum
            }
            
            /// <summary>
            /// Regular adds a third slot, so Length is 3 and Last is Regular.
            /// </summary>
            public enum eMinMaxRegular
            {
                Minimum,
                Maximum,
                Regular,
                Length,
                First = Minimum,
                Last = Regular,
            }
        }
    }
}
