/*
 * Estimates one channel's level in decibels. It first finds the channel's dominant frequency from
 * a spectrum of a power-of-two block of samples. It then band-pass filters the whole channel
 * around that frequency and turns the mean square of the filter output into decibels.
 * CalculateRmsLevel stores the frequency it finds, and PeakFrequency returns whatever the last
 * call stored, or zero before any call.
 */
using System;
using System.Runtime.InteropServices;
using IxvoRix;
using PrideRia.App.Settings;
using PrideRia.Domain;
using PrideRia.Domain.DSP;
using PrideRia.Domain.Parameters;
using Transformer = PrideRia.Domain.DSP.Transformer;

internal sealed class ChannelAnalyzer
{
    private IxvoRix.AudioFile audioFile;
    private double peakFrequency;
    public ChannelAnalyzer(AudioFile audioFile)
    {
        this.audioFile = audioFile;
    }
    public double PeakFrequency()
    {
        return peakFrequency;
    }
    private void SetPeakFrequency(double value)
    {
        peakFrequency = value;
    }
    public double CalculateRmsLevel(short channel, float differenceBetweenRAWSandRAWC)
    {

        double level = double.NegativeInfinity;

        /* Main frequency estimation */
        var log2RecLen = (int)Math.Log(audioFile.SampleCount, 2);
        // The floored logarithm makes samples the largest power of two not above SampleCount, so
        // 3000 samples give 2048 and only the first 2048 enter the spectrum.
        var samples = 1 << log2RecLen;
        var dftBuf = Marshal.AllocHGlobal(samples * sizeof(double));
        int sampleFreq;
        unsafe
        {
            var buf = (double*)dftBuf.ToPointer();

            for (long i = 0; i < Math.Min(audioFile.SampleCount, samples); i++)
            {
                buf[i] = audioFile.get_DataPtr(channel)[i];
            }
            var trailCount0 = Math.Min(audioFile.SampleCount, samples);
            for (long j = trailCount0; j < samples; j++)
                buf[j] = 0;

            using (var transformer = new Transformer())
            {
                transformer.Spectrum(samples, buf);
            }

            sampleFreq = audioFile.SampleRate;
            // Clearing bin 0 drops the DC term, so a constant offset cannot win the peak search.
            buf[0] = 0;
            // The search covers bins below half the block, and the bin it returns can be
            // fractional; 100.5 at 48000 Hz over 2048 points gives about 2355.5 Hz.
            this.SetPeakFrequency(sampleFreq * PeakFinder.FindPeakPoly(buf, samples / 2) / samples);

            Marshal.FreeHGlobal(dftBuf);
        }

        /* RMS level estimation */
        var fl = new BandPassFilter(this.PeakFrequency(), sampleFreq);
        var rms2 = 0d;
        unsafe
        {
            var buffer = audioFile.get_DataPtr(channel);
            for (long iSmp = 0; iSmp < audioFile.SampleCount; iSmp++)
            {
                var val = fl.Exec(buffer[iSmp]);
                rms2 += val * val;
            }
            /* Trail samples to clear filter */
            var trailCount = 5 * fl.Delay;
            for (var iSmp = audioFile.SampleCount; iSmp < trailCount; iSmp++)
            {
                var val = fl.Exec(0);
                rms2 += val * val;
            }
        }
        var rms = Math.Sqrt(rms2 / audioFile.SampleCount);
        if (rms > double.MinValue)
        {
            // An rms of 0.1 gives -20 dB before the offset and the channel gain are subtracted.
            level = 20 * Math.Log10(rms) - differenceBetweenRAWSandRAWC - audioFile.get_GainExtCha(channel);
        }
        return level;
    }
}
