using IxvoRix;
using PrideRia.Domain.Stimulus;
using Xunit;

namespace PrideRia.Core.Tests
{
    /// <summary>
    /// The stimulus kinds are stored in the wave header; each of 004's names must keep its own
    /// kind.
    /// </summary>
    public class StimulusTests
    {
        [Fact]
        public void EveryStimulusNameKeepsItsOwnKind()
        {
            Assert.Equal("White sweep", clsStimulus.DisplayName(AudioFile.StimulusType.SWEEP));
            Assert.Equal("Pink sweep", clsStimulus.DisplayName(AudioFile.StimulusType.ICHIRP_SILENT));
            Assert.Equal("Impuls", clsStimulus.DisplayName(AudioFile.StimulusType.IMPULS));
            Assert.Equal("none", clsStimulus.DisplayName(AudioFile.StimulusType.NONE));
            Assert.True(clsStimulus.IsSweep(AudioFile.StimulusType.DIF_SWEEP));
            Assert.False(clsStimulus.IsSweep(AudioFile.StimulusType.PINK));
            Assert.True(clsStimulus.IsIntermittent(AudioFile.StimulusType.IPINK_CH2));
            Assert.True(clsStimulus.IsExternal(AudioFile.StimulusType.SWEEP_CH2));
        }
    }
}
