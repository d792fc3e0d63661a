/*
 * Draws integers, longs, floats and doubles from closed or half-open ranges through one
 * System.Random per instance, plus deck-style sources of weighted numbers. Setting Seed rebuilds
 * that System.Random, so every draw made through an instance, including those made by decks and by
 * the static RandomGenerator built on it, follows one sequence that a repeated seed replays. Range
 * checks its bounds, then either draws an offset from the minimum when both bounds share a sign or
 * draws one value toward each bound otherwise, all through GetRandomByZero. RandomNumberDeck deals
 * a shuffled array of repeated keys, while RandomSemiDeterministic draws keys from live counts and
 * restores them from a saved copy when they run out.
 */
using System;
using System.Collections.Generic;

namespace PelveBex
{
    /// <summary>
    /// DateTime.UtcNow.Ticks Return the value on Seed
    /// </summary>
    public class Random
    {
        /// <summary>
        /// Replaced on every Seed assignment; both constructors assign Seed, so it is set before
        /// any draw.
        /// </summary>
        private System.Random random = null;
        /// <summary>
        /// Only read back by the Seed getter; the generator itself is never asked for it.
        /// </summary>
        private int seed;

        /// <summary>
        /// With these limits Math.Abs on a bound never sees int.MinValue or long.MinValue, which
        /// would throw, and Math.Abs(value) + 1 in the int GetRandomByZero stays at most
        /// int.MaxValue.
        /// </summary>
        public static class ValueLimit
        {
            public const int IntMaximum = 2147483646;
            public const int IntMinimum = -2147483646;
            public const long LongMaximum = 9223372036854775806L;
            public const long LongMinimum = -9223372036854775806L;
        }
        public int Seed
        {
            get { return seed; }
            set
            {
                // Assigning the same seed again restarts the sequence from its beginning, since a
                // fresh System.Random is built each time.
                seed = value;
                random = new System.Random(seed);
            }
        }

        /// <summary>
        /// Spans the whole int interval allowed by ValueLimit, with both ends included.
        /// </summary>
        public int RandomInt { get { return Range(ValueLimit.IntMinimum, ValueLimit.IntMaximum, true); } }

        /// <summary>
        /// System.Random.Next returns 0 up to int.MaxValue - 1, so this is never negative and the
        /// negated form below is never positive.
        /// </summary>
        public int RandomPositiveInt { get { return random.Next(); } }

        public int RandomNegativeInt { get { return -(random.Next()); } }

        public long RandomLong { get { return Range(ValueLimit.LongMinimum, ValueLimit.LongMaximum, true); } }

        /// <summary>
        /// Both bounds are non-negative, so Range draws an offset from 0 through the long
        /// GetRandomByZero; the ratio properties below divide this by LongMaximum.
        /// </summary>
        public long RandomPositiveLong { get { return Range(0, ValueLimit.LongMaximum, true); } }

        public long RandomNegativeLong { get { return Range(ValueLimit.LongMinimum, 0, true); } }

        /// <summary>
        /// Return value between 0.0f ~ 1.0f
        /// </summary>
        public float RandomRatioSingle { get { return (float)(RandomPositiveLong / (float)ValueLimit.LongMaximum); } }

        /// <summary>
        /// Return value between 0.0d ~ 1.0d
        /// </summary>
        public double RandomRatioDouble { get { return (double)(RandomPositiveLong / (double)ValueLimit.LongMaximum); } }

        /// <summary>
        /// Clock-seeded, so instances created while the low 32 bits of the tick count are equal
        /// start with identical sequences.
        /// </summary>
        public Random()
        {
            ResetSeed();
        }

        /// <summary>
        /// Equal seeds give equal sequences of draws from this instance.
        /// </summary>
        public Random(int seed)
        {
            Seed = seed;
        }

        public void ResetSeed()
        {
            // The cast keeps only the low 32 bits of the 64-bit tick count, so the seed may be
            // negative.
            Seed = (int)DateTime.UtcNow.Ticks;
        }

        public int Range(int minimum, int maximum)
        {
            return Range(minimum, maximum, true);
        }

        /// <summary>
        /// Bounds outside ValueLimit or in the wrong order throw ArgumentOutOfRangeException; equal
        /// bounds return minimum without drawing, so the sequence does not advance.
        /// </summary>
        public int Range(int minimum, int maximum, bool includeMaximum)
        {
            if (minimum > maximum)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (!IsValid(minimum)
            || !IsValid(maximum))
            {
                throw new ArgumentOutOfRangeException();
            }

            if (minimum == maximum)
            {
                return minimum;
            }

            int value = 0;
            // The first flag holds when both bounds are zero or positive, the second when both are
            // negative; in either case maximum - minimum fits in an int.
            bool isNegativeMinimum = (minimum >= 0 && maximum >= 0);
            bool isNegativeMaximum = (minimum < 0 && maximum < 0);
            if (isNegativeMinimum || isNegativeMaximum)
            {
                // For example, Range(3, 10, false) gives a span of 7, GetRandomByZero draws 0 to
                // 6, and the result is 3 to 9; with includeMaximum it is 3 to 10.
                int differenceMinMax = maximum - minimum;
                int randomDifferenceMinMax = GetRandomByZero(differenceMinMax, includeMaximum);
                value = minimum + randomDifferenceMinMax;
            }
            else
            {
                // Mixed signs add a draw from minimum up to 0 to a draw from 0 up to maximum (its
                // end set by includeMaximum), so the sum stays within the bounds without computing
                // maximum - minimum, which for bounds like ValueLimit's would not fit in an int;
                // Range(-5, 5) adds -5..0 and 0..5.
                int randomMinimum = GetRandomByZero(minimum, true);
                int randomMaximum = GetRandomByZero(maximum, includeMaximum);
                value = randomMaximum + randomMinimum;
            }

            return value;
        }

        public long GetRandomValue(long minimum, long maximum)
        {
            return Range(minimum, maximum, true);
        }

        /// <summary>
        /// Uses the same bound checks and sign split as the int overload, with spans drawn by the
        /// long GetRandomByZero.
        /// </summary>
        public long Range(long minimum, long maximum, bool includeMaximum)
        {
            if (minimum > maximum)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (!IsValid(minimum)
            || !IsValid(maximum))
            {
                throw new ArgumentOutOfRangeException();
            }

            if (minimum == maximum)
            {
                return minimum;
            }

            long value = 0;
            bool isNegativeMinimum = (minimum >= 0 && maximum >= 0);
            bool isNegativeMaximum = (minimum < 0 && maximum < 0);
            if (isNegativeMinimum || isNegativeMaximum)
            {
                long differenceMinMax = maximum - minimum;
                long randomDifferenceMinMax = GetRandomByZero(differenceMinMax, includeMaximum);
                value = minimum + randomDifferenceMinMax;
            }
            else
            {
                long randomMinimum = GetRandomByZero(minimum, true);
                long randomMaximum = GetRandomByZero(maximum, includeMaximum);
                value = randomMaximum + randomMinimum;
            }

            return value;
        }

        public float Range(float minimum, float maximum)
        {
            return GetRandomValue(minimum, maximum, true);
        }

        /// <summary>
        /// Unlike the integer overloads, equal bounds are not returned early and go through the
        /// same draw path with a span of 0. Which bounds are accepted is decided by
        /// Utility.IsValid.
        /// </summary>
        public float GetRandomValue(float minimum, float maximum, bool includeMaximum)
        {
            if (minimum > maximum)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (!IsValid(minimum)
            || !IsValid(maximum))
            {
                throw new ArgumentOutOfRangeException();
            }

            float value = 0;
            bool isNegativeMinimum = (minimum >= 0f && maximum >= 0f);
            bool isNegativeMaximum = (minimum < 0f && maximum < 0f);
            if (isNegativeMinimum || isNegativeMaximum)
            {
                // For (2f, 5f) the span 3 is scaled by a ratio: RandomRatioSingle when the maximum
                // is included, NextDouble (below 1) when not, so results run from 2 toward 5.
                float differenceMinMax = maximum - minimum;
                float randomDifferenceMinMax = GetRandomByZero(differenceMinMax, includeMaximum);
                value = minimum + randomDifferenceMinMax;
            }
            else
            {
                float randomMinimum = GetRandomByZero(minimum, true);
                float randomMaximum = GetRandomByZero(maximum, includeMaximum);
                value = randomMaximum + randomMinimum;
            }

            return value;
        }

        public double Range(double minimum, double maximum)
        {
            return Range(minimum, maximum, true);
        }

        public double Range(double minimum, double maximum, bool includeMaximum)
        {
            if (minimum > maximum)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (!IsValid(minimum)
                || !IsValid(maximum))
            {
                throw new ArgumentOutOfRangeException();
            }

            double value = 0d;
            bool isNegativeMinimum = (minimum >= 0d && maximum >= 0d);
            bool isNegativeMaximum = (minimum < 0d && maximum < 0d);
            if (isNegativeMinimum || isNegativeMaximum)
            {
                // Same scheme in double precision: Range(-4d, -1d) takes the span 3 and adds its
                // scaled draw to -4.
                double differenceMinMax = maximum - minimum;
                double randomDifferenceMinMax = GetRandomByZero(differenceMinMax, includeMaximum);
                value = minimum + randomDifferenceMinMax;
            }
            else
            {
                double randomMinimum = GetRandomByZero(minimum, true);
                double randomMaximum = GetRandomByZero(maximum, includeMaximum);
                value = randomMaximum + randomMinimum;
            }

            return value;
        }

        #region Process Function

        /// <summary>
        /// Rejects exactly three ints: int.MaxValue, int.MinValue and int.MinValue + 1.
        /// </summary>
        private bool IsValid(int value)
        {
            if (value < ValueLimit.IntMinimum || value > ValueLimit.IntMaximum)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Likewise rejects exactly long.MaxValue, long.MinValue and long.MinValue + 1.
        /// </summary>
        private bool IsValid(long value)
        {
            if (value < ValueLimit.LongMinimum || value > ValueLimit.LongMaximum)
            {
                return false;
            }

            return true;
        }

        private bool IsValid(float value)
        {
            return Utility.IsValid(value);
        }

        private bool IsValid(double value)
        {
            return Utility.IsValid(value);
        }

        /// <summary>
        /// Draws a magnitude from 0 to |value|, inclusive only when includeValue is set, and gives
        /// it the sign of value: (-4, true) returns -4..0 and (4, false) returns 0..3.
        /// </summary>
        private int GetRandomByZero(int value, bool includeValue)
        {
            // Zero returns before the bound check and without drawing.
            if (value == 0)
            {
                return 0;
            }

            if (!IsValid(value))
            {
                throw new ArgumentOutOfRangeException();
            }

            int result = 0;
            if (includeValue)
            {
                // Next excludes its upper bound, hence the + 1 for an inclusive draw.
                result = random.Next(0, Math.Abs(value) + 1);
            }
            else
            {
                result = random.Next(0, Math.Abs(value));
            }

            return value >= 0 ? result : -result;
        }

        private long GetRandomByZero(long value, bool includeValue)
        {
            if (!IsValid(value))
            {
                throw new ArgumentOutOfRangeException();
            }

            if (value == 0)
            {
                return 0;
            }

            // Values within the int limits use the int path, so small long spans behave exactly
            // like int ones.
            if (value >= ValueLimit.IntMinimum && value <= ValueLimit.IntMaximum)
            {
                return GetRandomByZero((int)value, includeValue);
            }

            // Wider values are built from two 32-bit halves: the high half of value sets the high
            // draw, and when the drawn high half equals value's high half, the low draw is bounded
            // by value's low half; otherwise the low 32 bits are raw random bytes.
            int halfValue = (int)(value >> 32);
            int highRandomValue = 0;
            byte[] bytes = new byte[sizeof(int)];
            random.NextBytes(bytes);
            highRandomValue = System.BitConverter.ToInt32(bytes, 0);
            // At the extreme high halves the raw bytes are used, complemented when their sign
            // opposes value's.
            if (halfValue <= ValueLimit.IntMinimum)
            {
                if (highRandomValue > 0)
                {
                    highRandomValue = ~highRandomValue;
                }
            }
            else if (halfValue >= ValueLimit.IntMaximum)
            {
                if (highRandomValue < 0)
                {
                    highRandomValue = ~highRandomValue;
                }
            }
            else
            {
                highRandomValue = GetRandomByZero(halfValue, true);
            }

            // Shifting left and then arithmetically right by 32 leaves the low 32 bits of value as
            // an int.
            halfValue = (int)(value << sizeof(int) * 8 >> sizeof(int) * 8);
            int lowRandomValue = 0;
            if (highRandomValue == (int)(value >> 32))
            {
                lowRandomValue = GetRandomByZero(halfValue, includeValue);
            }
            else
            {
                bytes = new byte[sizeof(int)];
                random.NextBytes(bytes);
                lowRandomValue = System.BitConverter.ToInt32(bytes, 0);
            }

            // The low half is widened to ulong and shifted up and back down by 32 to clear its
            // sign-extended upper bits before the two halves are OR-ed together.
            ulong valueShiftedHigh = (ulong)highRandomValue << (sizeof(int) * 8);
            ulong valueShiftedLow = (ulong)lowRandomValue << (sizeof(int) * 8) >> (sizeof(int) * 8);
            long result = (long)(valueShiftedHigh | valueShiftedLow);
            return result;
        }

        /// <summary>
        /// Scales |value| by RandomRatioSingle when the end is included and by NextDouble, which
        /// stays below 1, when it is not, then restores the sign.
        /// </summary>
        private float GetRandomByZero(float value, bool includeValue)
        {
            if (!IsValid(value))
            {
                throw new ArgumentOutOfRangeException();
            }

            float result = 0;
            if (includeValue)
            {
                result = Math.Abs(value) * RandomRatioSingle;
            }
            else
            {
                result = Math.Abs(value) * (float)random.NextDouble();
            }

            return (value >= 0) ? result : -result;
        }

        private double GetRandomByZero(double value, bool includeValue)
        {
            if (!IsValid(value))
            {
                throw new ArgumentOutOfRangeException();
            }

            double result = 0;
            if (includeValue)
            {
                result = Math.Abs(value) * RandomRatioDouble;
            }
            else
            {
                result = Math.Abs(value) * random.NextDouble();
            }

            return (value >= 0) ? result : -result;
        }

        #endregion // End Of "Process Function"
    }

    /// <summary>
    /// Deals numbers like cards: each dictionary key appears as many times as its count, and the
    /// array is shuffled, dealt front to back and reshuffled once used up. With non-negative
    /// counts, every key comes out exactly its count times within one pass.
    /// </summary>
    public class RandomNumberDeck
    {
        private Random random = null;
        private int[] numberDeck = null;
        /// <summary>
        /// Index of the next card; slots before it were dealt in the current pass.
        /// </summary>
        private int nextIndex = 0;
        /// <summary>
        /// Stored by reference; the deck is built from it once in Create, so later changes to the
        /// dictionary do not affect the cards dealt.
        /// </summary>
        private Dictionary<int, int> numberElementInfos = null;

        /// <summary>
        /// A null dictionary gives null rather than an exception; with no Random passed, the deck
        /// seeds its own from the clock.
        /// </summary>
        public static RandomNumberDeck Create(Dictionary<int, int> numberElementInfos, Random random = null)
        {
            if (null == numberElementInfos)
            {
                return null;
            }

            // Create instance.
            RandomNumberDeck instance = new RandomNumberDeck();
            instance.random = (null != random) ? random : new Random();
            instance.numberElementInfos = numberElementInfos;

            // Generate random value.
            instance.GenerateNumberDeck();

            return instance;
        }

        public int Next()
        {
            // nextIndex is reset before Shuffle so the whole deck is reshuffled, not just an empty
            // tail.
            if (nextIndex >= numberDeck.Length)
            {
                nextIndex = 0;
                Shuffle();
            }

            // With three cards, calls deal slots 0, 1 and 2, and the fourth call reshuffles; an
            // empty deck throws IndexOutOfRangeException here.
            return numberDeck[nextIndex++];
        }

        public void Shuffle()
        {
            if (null == numberDeck)
            {
                return;
            }

            // Only the undealt tail from nextIndex onward is shuffled, so cards already dealt keep
            // their places; 0 or a finished pass shuffles everything.
            if (nextIndex <= 0
                || nextIndex >= numberDeck.Length)
            {
                nextIndex = 0;
            }

            for (int index = nextIndex; index < numberDeck.Length; ++index)
            {
                // Excluding the maximum keeps randomIndex between nextIndex and Length - 1: with
                // nextIndex 2 and five cards it is 2, 3 or 4.
                int randomIndex = random.Range(nextIndex, numberDeck.Length, false);
                int tempValue = numberDeck[randomIndex];
                numberDeck[randomIndex] = numberDeck[index];
                numberDeck[index] = tempValue;
            }
        }

        public int CurrentUsedIndex { get { return nextIndex; } }

        #region Process Function
        private RandomNumberDeck()
        {
        }

        private void GenerateNumberDeck()
        {
            if (null == numberElementInfos)
            {
                return;
            }

            // The array length is the sum of the counts, so {7:2, 9:1} gives three slots filled 7,
            // 7, 9 in dictionary order before the shuffle.
            numberDeck = new int[NumberElementCount];

            // Generate deck.
            int index = 0;
            foreach (KeyValuePair<int, int> element in numberElementInfos)
            {
                for (int loop = 0; loop < element.Value; ++loop)
                {
                    numberDeck[index++] = element.Key;
                }
            }

            Shuffle();
        }

        /// <summary>
        /// Maps a flat deck position to its key through running totals: with {7:2, 9:1}, positions
        /// 0 and 1 give 7 and position 2 gives 9. Keys and Values enumerate in matching order,
        /// which keeps keyArray aligned, and a position at or past the total throws
        /// IndexOutOfRangeException.
        /// </summary>
        private int ExtractNumberElement(int index)
        {
            int[] keyArray = new int[numberElementInfos.Keys.Count];
            numberElementInfos.Keys.CopyTo(keyArray, 0);
            int fullCount = 0;
            int selectKeyIndex = 0;
            foreach (int value in numberElementInfos.Values)
            {
                fullCount += value;
                if (fullCount > index)
                {
                    break;
                }

                selectKeyIndex++;
            }

            return keyArray[selectKeyIndex];
        }

        /// <summary>
        /// Returns -1 without a dictionary, otherwise the total of all counts, which is the deck
        /// length.
        /// </summary>
        private int NumberElementCount
        {
            get
            {
                if (null == numberElementInfos)
                {
                    return -1;
                }

                int totalCount = 0;
                foreach (int value in numberElementInfos.Values)
                {
                    totalCount += value;
                }

                return totalCount;
            }
        }
        #endregion // End Of "Process Function"
    }

    /// <summary>
    /// Integer 2D point with component-wise arithmetic and value equality; int.MinValue in any
    /// component marks it invalid.
    /// </summary>
    public struct Point2Int
    {
        public int x;
        public int y;

        #region Operator

        public static bool operator ==(Point2Int pointA, Point2Int pointB)
        {
            if (pointA.x != pointB.x || pointA.y != pointB.y)
            {
                return false;
            }

            return true;
        }

        public static bool operator !=(Point2Int pointA, Point2Int pointB)
        {
            if (pointA.x == pointB.x && pointA.y == pointB.y)
            {
                return false;
            }

            return true;
        }

        public static Point2Int operator +(Point2Int pointA, Point2Int pointB)
        {
            return new Point2Int(pointA.x + pointB.x, pointA.y + pointB.y);
        }

        public static Point2Int operator -(Point2Int pointA, Point2Int pointB)
        {
            return new Point2Int(pointA.x - pointB.x, pointA.y - pointB.y);
        }

        /// <summary>
        /// Uses int.MinValue in both components, the marker IsValid checks for.
        /// </summary>
        public static Point2Int Invalid = new Point2Int(int.MinValue, int.MinValue);

        public static Point2Int Zero = new Point2Int(0, 0);
        public static Point2Int One = new Point2Int(1, 1);

#endregion // End Of "Operator"
#region Custructor
        public Point2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
#endregion // End Of "Constructor(Method)"

#region Process Function
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object point)
        {
            // Unboxing throws InvalidCastException for an object of another type and
            // NullReferenceException for null.
            Point2Int pointA = (Point2Int)point;
            if (this.x != pointA.x || this.y != pointA.y)
            {
                return false;
            }

            return true;
        }

        public bool IsValid
        {
            get
            {
                if (int.MinValue == x || int.MinValue == y)
                {
                    return false;
                }
                return true;
            }
        }
#endregion // End Of "Process Function"
    }
    /// <summary>
    /// Three-component form of Point2Int with the same operators, validity marker and equality
    /// rules.
    /// </summary>
    public struct Point3Int
    {
        public int x;
        public int y;
        public int z;

#region Operator

        public static bool operator ==(Point3Int pointA, Point3Int pointB)
        {
            if (pointA.x != pointB.x || pointA.y != pointB.y || pointA.z != pointB.z)
            {
                return false;
            }

            return true;
        }

        public static bool operator !=(Point3Int pointA, Point3Int pointB)
        {
            if (pointA.x == pointB.x && pointA.y == pointB.y && pointA.z == pointB.z)
            {
                return false;
            }

            return true;
        }

        public static Point3Int operator +(Point3Int pointA, Point3Int pointB)
        {
            return new Point3Int(pointA.x + pointB.x, pointA.y + pointB.y, pointA.z + pointB.z);
        }

        public static Point3Int operator -(Point3Int pointA, Point3Int pointB)
        {
            return new Point3Int(pointA.x - pointB.x, pointA.y - pointB.y, pointA.z - pointB.z);
        }

        public static Point3Int Zero = new Point3Int(0, 0, 0);
        public static Point3Int One = new Point3Int(1, 1, 1);

        public static Point3Int Invalid = new Point3Int(int.MinValue, int.MinValue, int.MinValue);
#endregion // End Of "Operator"
#region Custructor
        public Point3Int(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
#endregion // End Of "Constructor(Method)"

#region Process Function
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object point)
        {
            Point3Int pointA = (Point3Int)point;
            if (this.x != pointA.x || this.y != pointA.y || this.z != pointA.z)
            {
                return false;
            }

            return true;
        }

        public bool IsValid
        {
            get
            {
                if (int.MinValue == x || int.MinValue == y || int.MinValue == z)
                {
                    return false;
                }
                return true;
            }
        }
#endregion // End Of "Process Function"
    }

    /// <summary>
    /// Gives static access to one shared Random, seeded from the clock when the class is
    /// initialized; setting Seed here changes the sequence for every caller of these members.
    /// </summary>
    public static class RandomGenerator
    {
        private static Random random = new Random();

        public static int Seed
        {
            get { return random.Seed; }
            set { random.Seed = value; }
        }

        public static int RandomInt { get { return random.RandomInt; } }

        public static int RandomPositiveInt { get { return random.RandomPositiveInt; } }

        public static int RandomNegativeInt { get { return random.RandomNegativeInt; } }

        public static long RandomLong { get { return random.RandomLong; } }

        public static long RandomPositiveLong { get { return random.RandomPositiveLong; } }

        public static long RandomNegativeLong { get { return random.RandomNegativeLong; } }

        public static int Range(int minimum, int maximum)
        {
            return Range(minimum, maximum, true);
        }

        public static int Range(int minimum, int maximum, bool includeMaximum)
        {
            return random.Range(minimum, maximum, includeMaximum);
        }

        public static long Range(long minimum, long maximum)
        {
            return Range(minimum, maximum, true);
        }

        public static long Range(long minimum, long maximum, bool includeMaximum)
        {
            return random.Range(minimum, maximum, includeMaximum);
        }

        public static float Range(float minimum, float maximum)
        {
            return Range(minimum, maximum, true);
        }

        public static float Range(float minimum, float maximum, bool includeMaximum)
        {
            return random.GetRandomValue(minimum, maximum, includeMaximum);
        }

        public static double Range(double minimum, double maximum)
        {
            return Range(minimum, maximum, true);
        }

        public static double Range(double minimum, double maximum, bool includeMaximum)
        {
            return random.Range(minimum, maximum, includeMaximum);
        }

        public static float RandomRatioSingle { get { return random.RandomRatioSingle; } }

        public static double RandomRatioDouble { get { return random.RandomRatioDouble; } }

        /// <summary>
        /// Percent, per mille and per ten thousand draws go through the maximum-including path of
        /// Range.
        /// </summary>
        public static float RandomPercentSingle { get { return Range(0f, 100f); } }

        public static double RandomPercentDouble { get { return Range(0d, 100d); } }

        public static float RandomPermilleSingle { get { return Range(0f, 1000f); } }

        public static double RandomPermilleDouble { get { return Range(0d, 1000d); } }

        public static float RandomPermicronSingle { get { return Range(0f, 10000f); } }

        public static double RandomPermicronDouble { get { return Range(0d, 10000d); } }

        /// <summary>
        /// Range(0, 100) includes both ends, so this returns one of 101 values, 0 through 100.
        /// </summary>
        public static int RoleDice100 { get { return Range(0, 100); } }

        public static int RoleDice1000 { get { return Range(0, 1000); } }

        public static int RoleDice10000 { get { return Range(0, 10000); } }
    }

    /// <summary>
    /// Draws keys with probability proportional to their remaining counts and decrements the drawn
    /// key. With non-negative counts, each key comes out exactly its count times per cycle before
    /// the starting counts are restored.
    /// </summary>
    public class RandomSemiDeterministic
    {
        private Random random = null;
        /// <summary>
        /// The caller's dictionary, kept by reference: Next decrements its values in place, so the
        /// caller sees the remaining counts.
        /// </summary>
        private Dictionary<int, int> numberElementInfos = null;
        /// <summary>
        /// Copy of the starting counts taken in Create, used to refill the live counts when they
        /// are used up.
        /// </summary>
        private Dictionary<int, int> operationInfos = null;

        public static RandomSemiDeterministic Create(Dictionary<int, int> numberElementInfos, Random random = null)
        {
            if (null == numberElementInfos)
            {
                return null;
            }

            // Create instance.
            RandomSemiDeterministic instance = new RandomSemiDeterministic();
            instance.random = (null != random) ? random : new Random();
            instance.numberElementInfos = numberElementInfos;

            // Explicit instance.
            instance.operationInfos = new Dictionary<int, int>(numberElementInfos.Count);
            foreach (var info in numberElementInfos)
            {
                instance.operationInfos.Add(info.Key, info.Value);
            }

            return instance;
        }

        public int Next()
        {
            if (null == numberElementInfos
               || null == operationInfos)
            {
                throw new ArgumentNullException();
            }

            // An empty dictionary returns 0 without drawing.
            if (numberElementInfos.Count <= 0)
            {
                return 0;
            }


            int result = int.MinValue + 2;

            // Reset operation elements.
            if (NumberElementCount <= 0)
            {
                // When all counts are used up, the starting counts are written back; if those also
                // total zero or less, int.MinValue is returned.
                foreach (var operationInfo in operationInfos)
                {
                    numberElementInfos[operationInfo.Key] = operationInfo.Value;
                }

                if (NumberElementCount <= 0)
                {
                    return int.MinValue;
                }
            }

            // random operation.
            {
                // The draw is 0 to total - 1, and subtracting the counts in turn finds its slice.
                // With {7:2, 9:1} and a draw of 2, 7 leaves 0 and 9 leaves -1, so 9 is returned
                // and its count becomes 0.
                int randomValue = random.Range(0, NumberElementCount, false);
                foreach (var elementInfo in numberElementInfos)
                {
                    int remainedOpearationCount = elementInfo.Value;
                    randomValue -= remainedOpearationCount;
                    if (randomValue < 0)
                    {
                        result = elementInfo.Key;
                        // Leaving the loop right after this write means enumeration does not
                        // continue over the changed dictionary.
                        numberElementInfos[elementInfo.Key] = --remainedOpearationCount;
                        break;
                    }
                }

                if (randomValue > 0)
                {
                    return int.MinValue;
                }

                return result;
            }
        }

        #region Process Function
        private RandomSemiDeterministic()
        {
        }

        private int NumberElementCount
        {
            get
            {
                if (null == numberElementInfos)
                {
                    return -1;
                }

                int totalCount = 0;
                foreach (int value in numberElementInfos.Values)
                {
                    totalCount += value;
                }

                return totalCount;
            }
        }

        /// <summary>
        /// Total of the starting counts, the length of one cycle; -1 when no copy exists.
        /// </summary>
        private int OperationCount
        {
            get
            {
                if (null == operationInfos)
                {
                    return -1;
                }

                int totalCount = 0;
                foreach (int value in operationInfos.Values)
                {
                    totalCount += value;
                }

                return totalCount;
            }
        }
        #endregion // End Of "Process Function"
    }
}
