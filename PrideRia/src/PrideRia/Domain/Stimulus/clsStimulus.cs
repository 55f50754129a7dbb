/*
 * Builds measurement stimulus signals into a Sequence buffer supplied by the caller, and
 * classifies stimulus kinds for the rest of the program. The three-argument Generate sends echo
 * kinds to a prepared file. For intermittent kinds it builds the signal in a half-length temporary
 * Sequence and copies that into the front of the buffer; otherwise it calls the two-argument
 * Generate, which picks a noise, impulse or sweep generator or loads a file. The result of each
 * generator or load call is cast to Error and passed back unchanged. The Is* predicates are plain
 * checks on enum values, CanCalibrate combines several of them, and DisplayName and ShortName map
 * kinds to labels.
 */
using System;
using System.Windows.Forms;
using System.IO;
using IxvoRix;
using static IxvoRix.AudioFile;

using PrideRia.App;
using PrideRia.Services;
using Settings = PrideRia.App.Settings;

namespace PrideRia.Domain.Stimulus
{
    public static class clsStimulus
    {
        /// <summary>
        /// Echo kinds always load a prepared file, and the file chosen depends on intermittent. For
        /// other kinds, intermittent fills the first half of the buffer and silences the second
        /// half.
        /// </summary>
        public static Error Generate(StimulusType stimulus, bool intermittent, Sequence sequence)
        {
            // err starts at E_OK, and each branch overwrites it with the result of the single call
            // that branch makes.
            Error err = Error.E_OK;

            if (IsEcho(stimulus))
            {
                // Only the intermittent flag picks the file, not which echo kind was passed, so
                // ECHO with intermittent true loads the same ECHO_ISEQ file as IECHO with
                // intermittent true.
                String path = EchoConfig.GetStimulusPath(intermittent ? EchoType.ECHO_ISEQ : EchoType.ECHO_SEQ);
                err = (Error)sequence.Load(path);
            }
            else if (intermittent)
            {
                // Half length uses integer division, so an odd frame count leaves the extra frame
                // in the silent part.
                using (var halfSequence = new Sequence(sequence.Format, sequence.Channels,
                    sequence.FrameCount / 2, sequence.SampleRate))
                {
                    // The recursive call sees only the half frame count. For example, 65537 frames
                    // gives a 32768-frame signal, followed by 32769 silent frames.
                    err = Generate(stimulus, halfSequence);

                    // If generation fails, nothing is copied or zeroed, and the caller's buffer
                    // keeps its earlier contents.
                    if (err == Error.E_OK)
                    {
                        for (short c = 0; c < sequence.Channels; c++)
                        {
                            for (int i = 0; i < halfSequence.FrameCount; i++)
                            {
                                // Frame i of the half buffer goes to frame i of the full buffer,
                                // so the signal sits at the start and the silence follows it.
                                sequence.SetValue(c, i, halfSequence.GetValue(c, i));
                            }

                            // The tail is zeroed explicitly so no data from an earlier use of the
                            // buffer remains in the silent half.
                            for (int i = halfSequence.FrameCount; i < sequence.FrameCount; i++)
                            {
                                sequence.SetValue(c, i, 0.0);
                            }
                        }
                    }
                }
            }
            else
            {
                // Kinds that are neither echo nor intermittent are generated straight into the
                // caller's buffer at full length.
                err = Generate(stimulus, sequence);
            }
            return err;
        }

        /// <summary>
        /// Kinds not matched here, such as NONE, leave the sequence untouched and still return
        /// E_OK.
        /// </summary>
        public static Error Generate(StimulusType stimulus, Sequence sequence)
        {
            Error err = Error.E_OK;

            // Each _CH2 variant goes to the same generator as its base kind, and no
            // channel-specific handling happens here.
            if (stimulus == StimulusType.WHITE || stimulus == StimulusType.WHITE_CH2)
            {
                err = (Error) Mls.GenerateMLS(sequence);
            }
            else if (stimulus == StimulusType.PINK || stimulus == StimulusType.PINK_CH2)
            {
                err = (Error) Mls.GeneratePinkMLS(sequence);
            }
            else if (stimulus == StimulusType.IPINK || stimulus == StimulusType.IPINK_CH2)
            {
                // The extra true argument is the only difference between IPINK and PINK at this
                // level.
                err = (Error) Mls.GeneratePinkMLS(sequence, true);
            }
            else if (stimulus == StimulusType.USER || stimulus == StimulusType.USER_CH2)
            {
                // The user stimulus path is read from the shared settings on every call, so a
                // changed setting takes effect on the next generation.
                err = (Error) sequence.Load(Settings.Settings.Instance().UserStimulus);
            }
            else if (stimulus == StimulusType.TENT || stimulus == StimulusType.MERSENNE)
            {
                // TENT and MERSENNE share one generator, and they are tested before the impulse
                // and sweep branches.
                err = (Error) Impuls.GenerateMersenneNoise(sequence);
            }
            else if (IsImpuls(stimulus))
            {
                // IMPULSE and IMPULS both reach this single generator.
                err = (Error) Impuls.GenerateImpuls(sequence);
            }
            else if (IsSweep(stimulus))
            {
                // The stimulus kind itself is passed on, so GenerateSweep chooses the sweep
                // variant, out of the ten kinds IsSweep accepts.
                err = (Error) Sweep.GenerateSweep(stimulus, sequence);
            }
            else if (stimulus == StimulusType.WAVE)
            {
                // The file name comes from a resource string and is joined to the executable's
                // directory with a backslash.
                err = (Error) sequence.Load(Path.GetDirectoryName(Application.ExecutablePath) + @"\" + Resources2.StringResource392());
                // Each channel after the first becomes the negation of the channel before it. So
                // channel 2 is −ch1, and channel 3 is −ch2, which equals ch1.
                if (Settings.Settings.Instance().ReadSetting("InvertWaveStereoSignal", false) && sequence.Channels > 1)
                {
                    // Channels are processed in increasing order from 1, because each one reads
                    // the channel just before it, and channel 0 stays as loaded.
                    for (short c = 1; c < sequence.Channels; c++)
                    {
                        for (int i = 0; i < sequence.FrameCount; i++)
                        {
                            sequence.SetValue(c, i, -sequence.GetValue((short) (c - 1), i));
                        }
                    }
                }
            }
            return err;
        }

        /// <summary>
        /// Lists only the base kinds; the _CH2, _SILENT and intermittent variants count as
        /// external.
        /// </summary>
        public static bool IsInternal(StimulusType Stimulus)
        {
            // Twelve kinds are listed. IMPULS, MERSENNE, IECHO, IDIF_SWEEP, WAVE and NONE are not
            // among them, so they count as external.
            if (Stimulus == StimulusType.PSWEEP || Stimulus == StimulusType.SWEEP || Stimulus == StimulusType.DIF_SWEEP || Stimulus == StimulusType.ISWEEP || Stimulus == StimulusType.ICHIRP
                || Stimulus == StimulusType.WHITE || Stimulus == StimulusType.PINK || Stimulus == StimulusType.IPINK || Stimulus == StimulusType.ECHO || Stimulus == StimulusType.USER || Stimulus == StimulusType.IMPULSE || Stimulus == StimulusType.TENT)
            {
                return true;
            }
            return false;
        }

        public static bool IsExternal(StimulusType Stimulus)
        {
            // Any kind missing from IsInternal's list counts as external, so the two predicates
            // always disagree.
            return !IsInternal(Stimulus);
        }

        public static bool IsSweep(StimulusType Stimulus)
        {
            // Ten kinds are listed, the same set IsLongSweep uses. SWEEP_CH2 counts as a sweep
            // here, although IsInternal does not list it.
            if (Stimulus == StimulusType.PSWEEP_SILENT || Stimulus == StimulusType.SWEEP_CH2 || Stimulus == StimulusType.PSWEEP || Stimulus == StimulusType.SWEEP || Stimulus == StimulusType.DIF_SWEEP
                || Stimulus == StimulusType.IDIF_SWEEP || Stimulus == StimulusType.ISWEEP || Stimulus == StimulusType.ISWEEP_SILENT
                || Stimulus == StimulusType.ICHIRP || Stimulus == StimulusType.ICHIRP_SILENT)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// These kinds count as white only with a FLAT source filter.
        /// </summary>
        public static bool IsWhite(StimulusType Stimulus, SourceFilterType Filter)
        {
            // NONE and IMPULS count as white with FLAT but are missing from IsPink's
            // filter-dependent list. MERSENNE is in neither, so it is never white.
            if (Stimulus == StimulusType.SWEEP || Stimulus == StimulusType.SWEEP_CH2 || Stimulus == StimulusType.WHITE ||
                Stimulus == StimulusType.WHITE_CH2 || Stimulus == StimulusType.IMPULSE || Stimulus == StimulusType.IMPULS || Stimulus == StimulusType.NONE ||
                Stimulus == StimulusType.TENT)
            {
                if (Filter == SourceFilterType.FLAT)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Kinds that are pink by nature match whatever the filter is. White-spectrum kinds match
        /// only with a PINK filter.
        /// </summary>
        public static bool IsPink(StimulusType Stimulus, SourceFilterType Filter)
        {
            // These kinds return true before the filter is looked at, so even a FLAT filter leaves
            // them pink.
            if (Stimulus == StimulusType.PSWEEP || Stimulus == StimulusType.PSWEEP_SILENT || Stimulus == StimulusType.DIF_SWEEP || Stimulus == StimulusType.IDIF_SWEEP
                || Stimulus == StimulusType.ISWEEP || Stimulus == StimulusType.ISWEEP_SILENT || Stimulus == StimulusType.ICHIRP || Stimulus == StimulusType.ICHIRP_SILENT
                || Stimulus == StimulusType.PINK || Stimulus == StimulusType.PINK_CH2 || Stimulus == StimulusType.IPINK || Stimulus == StimulusType.IPINK_CH2)
            {
                return true;
            }

            // IMPULS and NONE are not in this list, so they never count as pink, unlike IMPULSE.
            if (Stimulus == StimulusType.SWEEP || Stimulus == StimulusType.SWEEP_CH2 || Stimulus == StimulusType.WHITE ||
                Stimulus == StimulusType.WHITE_CH2 || Stimulus == StimulusType.IMPULSE || Stimulus == StimulusType.TENT)
            {
                if (Filter == SourceFilterType.PINK)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsEcho(StimulusType Stimulus)
        {
            return (Stimulus == StimulusType.ECHO || Stimulus == StimulusType.IECHO);
        }

        public static bool IsImpuls(StimulusType Stimulus)
        {
            return Stimulus == StimulusType.IMPULSE || Stimulus == StimulusType.IMPULS;
        }

        public static bool IsIntermittent(StimulusType Stimulus)
        {
            // Only the echo and IPINK kinds count here. Inverted sweeps and chirps do not, even
            // though their names carry an I.
            return (Stimulus == StimulusType.ECHO || Stimulus == StimulusType.IECHO
                    || Stimulus == StimulusType.IPINK || Stimulus == StimulusType.IPINK_CH2);
        }

        public static bool IsNone(StimulusType Stimulus)
        {
            return Stimulus == StimulusType.NONE;
        }

        public static bool IsUser(StimulusType Stimulus)
        {
            return Stimulus == StimulusType.USER || Stimulus == StimulusType.USER_CH2;
        }

        public static bool IsZircon(ReceiverType Receiver)
        {
            return Receiver == ReceiverType.ZIRCON_IE || Receiver == ReceiverType.ZIRCON_SE;
        }

        /// <summary>
        /// A sweep counts as long when its duration 2^logN / sampleRate, in seconds, is at least
        /// the SweepLong setting. For example, logN 18 at 48000 Hz gives about 5.46 s.
        /// </summary>
        public static bool IsLongSweep(StimulusType stimulus, short logN, int sampleRate)
        {
            // The float cast avoids integer division. C# masks the shift count to five bits, so
            // logN 31 gives a negative numerator and false, and logN 32 gives 1. A sampleRate of 0
            // divides to positive infinity, which passes the test.
            return (stimulus == StimulusType.PSWEEP || stimulus == StimulusType.PSWEEP_SILENT || stimulus == StimulusType.SWEEP || stimulus == StimulusType.SWEEP_CH2 ||
                stimulus == StimulusType.DIF_SWEEP || stimulus == StimulusType.IDIF_SWEEP || stimulus == StimulusType.ISWEEP ||
                stimulus == StimulusType.ISWEEP_SILENT || stimulus == StimulusType.ICHIRP ||
                stimulus == StimulusType.ICHIRP_SILENT) &&
                (((float)(1 << logN) / sampleRate) >= Settings.Settings.Instance().SweepLong);
        }

        public static bool CanCalibrate(StimulusType Stimulus, SourceFilterType Filter)
        {
            // NONE qualifies whatever the filter is, through IsNone. USER, WAVE and MERSENNE match
            // none of the tests, so they cannot be calibrated. TENT qualifies only with a FLAT or
            // PINK filter.
            return IsWhite(Stimulus, Filter) || IsPink(Stimulus, Filter) || IsImpuls(Stimulus) || IsEcho(Stimulus) || IsNone(Stimulus);
        }

        public static string DisplayName(StimulusType stimulus)
        {
            // PSWEEP, PSWEEP_SILENT, TENT, MERSENNE, WAVE and NONE have no case here, so they all
            // show as "none".
            switch (stimulus)
            {
                case StimulusType.WHITE:
                case StimulusType.WHITE_CH2: return "White";
                case StimulusType.PINK:
                case StimulusType.PINK_CH2: return "Pink";
                case StimulusType.IPINK:
                case StimulusType.IPINK_CH2: return "Inverted pink";
                case StimulusType.ECHO:
                case StimulusType.IECHO: return "Echo";
                case StimulusType.ISWEEP:
                case StimulusType.ISWEEP_SILENT: return "Inverted sweep";
                case StimulusType.DIF_SWEEP:
                case StimulusType.IDIF_SWEEP: return "Differential sweep";
                case StimulusType.ICHIRP:
                case StimulusType.ICHIRP_SILENT: return "Pink sweep";
                case StimulusType.SWEEP:
                case StimulusType.SWEEP_CH2: return "White sweep";
                case StimulusType.USER:
                case StimulusType.USER_CH2: return "User stimulus";
                case StimulusType.IMPULS:
                case StimulusType.IMPULSE: return "Impuls";
                default: return "none";
            }
        }

        /// <summary>
        /// The "I" prefix is added for the intermittent flag, so IPINK with intermittent gives
        /// "IIP". WAVE and unknown kinds never get the prefix.
        /// </summary>
        public static string ShortName(StimulusType stimulus, bool intermittent)
        {
            // The prefix is chosen once and put in front of every label except "WAV" and "none".
            string prefix = intermittent ? "I" : string.Empty;

            switch (stimulus)
            {
                case StimulusType.WHITE:
                case StimulusType.WHITE_CH2:
                    return prefix + "W";
                case StimulusType.PSWEEP:
                case StimulusType.PSWEEP_SILENT:
                    return prefix + "PS";
                case StimulusType.TENT:
                case StimulusType.MERSENNE:
                    return prefix + "TENT";
                case StimulusType.PINK:
                case StimulusType.PINK_CH2:
                    return prefix + "P";
                case StimulusType.IPINK:
                case StimulusType.IPINK_CH2:
                    return prefix + "IP";
                case StimulusType.ECHO:
                case StimulusType.IECHO:
                    return prefix + "ECHO";
                case StimulusType.ISWEEP:
                case StimulusType.ISWEEP_SILENT:
                    return prefix + "IS";
                case StimulusType.DIF_SWEEP:
                case StimulusType.IDIF_SWEEP:
                    return prefix + "DS";
                case StimulusType.ICHIRP:
                case StimulusType.ICHIRP_SILENT:
                    return prefix + "IC";
                case StimulusType.SWEEP:
                case StimulusType.SWEEP_CH2:
                    return prefix + "S";
                case StimulusType.USER:
                case StimulusType.USER_CH2:
                    return prefix + "U";
                case StimulusType.WAVE:
                    // WAVE ignores the intermittent flag and always yields "WAV".
                    return "WAV";
                case StimulusType.IMPULS:
                case StimulusType.IMPULSE:
                    return prefix + "IMP";
                default:
                    // NONE, and any kind not listed above, yields "none" without a prefix.
                    return "none";
            }
        }
    }
}
