/*
 * Checks the seeded random generator and the deck drawn from it: repeatable sequences, rejected
 * bounds, and each card dealt once per pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class RandomTests
    {
        [Fact]
        public void SameSeedGivesSameDraws()
        {
            var first = new PelveBex.Random(1234);
            var second = new PelveBex.Random(1234);
            // Two generators seeded with 1234 must produce the same 20 draws, each between −100
            // and 100 inclusive.
            var a = Enumerable.Range(0, 20).Select(i => first.Range(-100, 100)).ToArray();
            var b = Enumerable.Range(0, 20).Select(i => second.Range(-100, 100)).ToArray();
            Assert.Equal(a, b);
            Assert.All(a, v => Assert.InRange(v, -100, 100));
        }

        [Fact]
        public void BoundsOutsideValueLimitOrReversedThrow()
        {
            var random = new PelveBex.Random(1);
            // int.MinValue or int.MaxValue as a bound throws, and so does a lower bound above the
            // upper; equal bounds passed with false return that value.
            Assert.Throws<ArgumentOutOfRangeException>(() => random.Range(int.MinValue, 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => random.Range(0, int.MaxValue));
            Assert.Throws<ArgumentOutOfRangeException>(() => random.Range(5, 4));
            Assert.Equal(7, random.Range(7, 7, false));
        }

        [Fact]
        public void DeckDealsEachCardOnceThenReshuffles()
        {
            // Each key is a card value and its entry the number of copies, so 1×2, 2×1 and 3×3
            // make a six-card deck.
            var deck = PelveBex.RandomNumberDeck.Create(new Dictionary<int, int> { { 1, 2 }, { 2, 1 }, { 3, 3 } }, new PelveBex.Random(7));
            var dealt = Enumerable.Range(0, 6).Select(i => deck.Next()).OrderBy(v => v).ToArray();
            Assert.Equal(new[] { 1, 1, 2, 3, 3, 3 }, dealt);
            // After six draws the deck refills, so the next six again hold the same multiset; a
            // null table gives no deck.
            var again = Enumerable.Range(0, 6).Select(i => deck.Next()).OrderBy(v => v).ToArray();
            Assert.Equal(dealt, again);
            Assert.Null(PelveBex.RandomNumberDeck.Create(null));
        }
    }
}
