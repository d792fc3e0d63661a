/*
 * Checks the arithmetic of the game's stat containers: DamageInfo's seven damage slots,
 * GameStatus's grid of kind by value, and MeasuringStatus's life, magic and stamina with per-type
 * damage ranges. Each test builds values, applies the operators and indexers, and compares the
 * outcome with sums worked out by hand. It also checks how out-of-range indices and zero divisors
 * are handled.
 */
using System;
using PelveBex;
using PelveBex.EvilOfDarkness;
using Xunit;

namespace Game.Tests
{
    public class GameRuleTests
    {
        /// <summary>
        /// Fills slots 0, 1, 2 and so on in argument order, so Damages(1, 2, 3) sets the first
        /// three types and leaves the rest at their default.
        /// </summary>
        static DamageInfo Damages(params float[] values)
        {
            var info = new DamageInfo();
            for (var i = 0; i < values.Length; ++i) info[i] = values[i];
            return info;
        }

        [Fact]
        public void DamageInfoScalesSumsAndIgnoresUnknownTypes()
        {
            // The seven values 1 through 7 add up to 28; scaling by 2 gives 56, and halving slot 6
            // turns 7 into 3.5.
            var info = Damages(1, 2, 3, 4, 5, 6, 7);
            Assert.Equal(28f, info.SumOfDamage);
            Assert.Equal(56f, (info * 2f).SumOfDamage);
            Assert.Equal(3.5f, (info / 2f)[6]);

            // Slot 7 and type -1 lie outside the seven types, so these writes are dropped without
            // an exception: reading slot 7 gives 0 and the sum stays 28.
            info[7] = 100f;
            info.SetSomeTypeDamage(-1, 100f);
            Assert.Equal(0f, info.GetSomeTypeDamage(7));
            Assert.Equal(28f, info.SumOfDamage);
        }

        [Fact]
        public void DamageInfoDividedByZeroIsZero()
        {
            // Dividing by zero yields zeroes rather than infinities or NaN, so the sum of 1, 2 and
            // 3 becomes 0.
            Assert.Equal(0f, (Damages(1, 2, 3) / 0f).SumOfDamage);
        }

        [Fact]
        public void GameStatusAddsSubtractsAndClearsEachCell()
        {
            var a = new GameStatus();
            var b = new GameStatus();
            a[GameStatus.eKind.Life, GameStatus.eValue.Constant] = 100f;
            b[GameStatus.eKind.Life, GameStatus.eValue.Constant] = 30f;
            b[GameStatus.eKind.Critical, GameStatus.eValue.Percent] = 5f;

            // The operators work cell by cell: Life constant 100 + 30 is 130, Critical percent 0 +
            // 5 is 5 and 0 − 5 is −5, and a cell neither side set stays 0.
            var sum = a + b;
            Assert.Equal(130f, sum[GameStatus.eKind.Life, GameStatus.eValue.Constant]);
            Assert.Equal(5f, sum[GameStatus.eKind.Critical, GameStatus.eValue.Percent]);
            Assert.Equal(-5f, (a - b)[GameStatus.eKind.Critical, GameStatus.eValue.Percent]);
            Assert.Equal(0f, sum[GameStatus.eKind.Life, GameStatus.eValue.Percent]);

            sum.Clear();
            Assert.Equal(0f, sum[GameStatus.eKind.Life, GameStatus.eValue.Constant]);
        }

        [Fact]
        public void GameStatusRejectsTheNoneAndInvalidMarkers()
        {
            var status = new GameStatus();
            // None and Invalid are markers rather than cells, so indexing with either one throws
            // instead of reading a slot.
            Assert.Throws<IndexOutOfRangeException>(() => status[GameStatus.eKind.None, GameStatus.eValue.Constant]);
            Assert.Throws<IndexOutOfRangeException>(() => status[GameStatus.eKind.Life, GameStatus.eValue.Invalid]);
        }

        [Fact]
        public void MeasuringStatusRatiosReportFullWithoutAMaximum()
        {
            // A ratio is current over maximum, so 30 / 120 gives 0.25; when the maximum is zero or
            // negative the ratio reports 1, meaning full, instead of dividing.
            var status = new MeasuringStatus { Life = 30f, LifeMax = 120f, Magic = 5f, MagicMax = 0f, Stamina = 1f, StaminaMax = -3f };
            Assert.Equal(0.25f, status.CurrentLifeRatio);
            Assert.Equal(1f, status.CurrentMagicRatio);
            Assert.Equal(1f, status.CurrentStaminaRatio);
        }

        [Fact]
        public void MeasuringStatusSumsDamagesOverTypesAndCombinesStatuses()
        {
            var a = new MeasuringStatus { LifeMax = 100f };
            var b = new MeasuringStatus { LifeMax = 50f };
            // Each of the seven types gets a range of 1 to 2, so the summed attack range is 7 to
            // 14.
            for (var type = 0; type < 7; ++type)
            {
                a.SetDamage(type, (int)MathUtility.ValueScope.eMinMax.Minimum, 1f);
                a.SetDamage(type, (int)MathUtility.ValueScope.eMinMax.Maximum, 2f);
            }
            b.SetDamage(3, (int)MathUtility.ValueScope.eMinMax.Maximum, 6f);

            Assert.Equal(7f, a.CurrentAttackDamageMin);
            Assert.Equal(14f, a.CurrentAttackDamageMax);
            // b adds 6 only to type 3's maximum, so the summed maximum is 14 + 6 = 20. LifeMax
            // follows 100 + 50, 100 − 50 and 100 / 50, and multiplying the type 3 maxima gives 2 ×
            // 6 = 12.
            var sum = a + b;
            Assert.Equal(150f, sum.LifeMax);
            Assert.Equal(20f, sum.CurrentAttackDamageMax);
            Assert.Equal(50f, (a - b).LifeMax);
            Assert.Equal(2f, (a / b).LifeMax);
            Assert.Equal(12f, (a * b).GetDamage(3, MathUtility.ValueScope.eMinMax.Maximum));
        }

        [Fact]
        public void MeasuringStatusRejectsDamageTypesOutsideTheSeven()
        {
            var status = new MeasuringStatus();
            // Unlike DamageInfo, MeasuringStatus throws for type 7 or −1 rather than ignoring it.
            Assert.Throws<IndexOutOfRangeException>(() => status.GetDamage(7, MathUtility.ValueScope.eMinMax.Minimum));
            Assert.Throws<IndexOutOfRangeException>(() => status.SetDamageReduceRatio(-1, 1f));
        }
    }
}
