using IxvoRix;
using PrideRia.Domain.Filter;
using PrideRia.Domain.Parameters;
using PrideRia.Domain.Window;
using Xunit;

namespace PrideRia.Core.Tests
{
    /// <summary>
    /// The band ids 004 uses under its own names must land on the values the band tables are
    /// indexed by (1 kHz octave = 6, 1 kHz third octave = 30, all-pass = 44).
    /// </summary>
    public class BandTests
    {
        [Fact]
        public void BandNamesGiveTheCentreFrequenciesOfTheirBands()
        {
            Assert.Equal(1000f, FilterSupport.Fc(FilterId.Oct_1K), 1);
            Assert.Equal(1000f, FilterSupport.Fc(FilterId.Third_1k), 1);
            Assert.Equal(FilterSupport.Fc(FilterId.Third_125), FilterSupport.Fc(FilterId._125_Hz));
            Assert.Equal(FilterSupport.Fc(FilterId.Oct_8k), FilterSupport.Fc(FilterId.Third_8k));
            Assert.Equal(FilterId.AllPass, FilterId.EN_BROADBAND);
        }

        [Fact]
        public void OctaveAndThirdOctaveNamesOfOneFrequencyWeighAlike()
        {
            Assert.Equal(Weights.AWeighting(FilterId.Oct_125), Weights.AWeighting(FilterId.Third_125));
            Assert.Equal(0f, Weights.AWeighting(FilterId.Oct_1k));
            Assert.True(FilterId.Oct_2k.IsOctaveFilter());
            Assert.False(FilterId.Third_2k.IsOctaveFilter());
        }
    }

    public class WindowTests
    {
        [Fact]
        public void EachWindowTypeGivesItsOwnShape()
        {
            // Hann is 0 at the ends, Hamming 0.08; both are 1 in the middle.
            Assert.Equal(0.0, WindowFactory.MakeWindow(WindowType.hanning, 8, 48000).Value(0, 8), 6);
            Assert.Equal(0.08, WindowFactory.MakeWindow(WindowType.hamming, 8, 48000).Value(0, 8), 6);
            Assert.Equal(1.0, WindowFactory.MakeWindow(WindowType.hanning, 8, 48000).Value(4, 8), 6);
            Assert.Equal("FlatTopWindow", WindowFactory.MakeWindow(WindowType.hft116d, 8, 48000).GetType().Name);
        }
    }
}
