using RogueLib.Random;
using Xunit;

namespace Game.Tests
{
    public class RandomTests
    {
        // A resumed dungeon rebuilds its generator from the saved seed and counter.
        [Fact]
        public void GeneratorResumesFromSavedSeedAndCounter()
        {
            var first = new RandomXS(1234);
            for (int i = 0; i < 7; i++) first.RangeInt(0, 100);
            var resumed = new RandomXS(first.Seed, first.Counter);
            for (int i = 0; i < 20; i++) Assert.Equal(first.NextUInt32(), resumed.NextUInt32());
        }
    }
}
