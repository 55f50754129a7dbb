/*
 * Provides the helpers that the wave-file and settings code calls. These cover XML reading and
 * writing for settings, channel bookkeeping on a WaveFileDef reached through fixed byte offsets,
 * conversion of double sample buffers into integer or byte-packed output with or without dither,
 * and small numeric and pointer utilities. The XML writers turn typed values into
 * invariant-culture text under a named child element, and the readers parse that text back,
 * falling back to a default when the element is missing. The wave helpers read channel count,
 * sample count, block alignment and the two per-channel buffer pointers straight from the
 * structure's bytes. The dither routines each build their own seeded generator, add two successive
 * noise values to every sample, clamp to the target range and return the peak used for scaling.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using IxvoRix;

// ReSharper disable InconsistentNaming - match existing C++ naming

internal partial class Module1
{
    /// <summary>
    /// Byte offset inside WaveFileDef of two consecutive sample-buffer pointers, one per channel,
    /// which CloseWave, SwapChannels and ExtractFloatChannel index with 0 and 1.
    /// </summary>
    private const int ChannelBuffersOffset = 260;
    /// <summary>
    /// Byte offsets of the int sample count, the ushort channel count and the ushort block
    /// alignment, read directly from the structure's bytes, so they must match its layout.
    /// </summary>
    private const int SampleCountOffset = 276;
    private const int ChannelCountOffset = 282;
    private const int BlockAlignOffset = 292;
    /// <summary>
    /// The C DBL_EPSILON and DBL_MIN values: the first floors a measured peak so silent input never
    /// divides by zero, and the second is the threshold IsPositive compares against.
    /// </summary>
    private const double DblEpsilon = 2.220446049250313e-16;
    private const double DblMin = 2.2250738585072014e-308;
    /// <summary>
    /// Every dither routine seeds a fresh generator with this same value instead of sharing
    /// generator state across calls.
    /// </summary>
    private const uint DitherSeed = 19610221u;

    /// <summary>
    /// Parses the null-terminated UTF-16 text at buffer as an XML document and hands it to
    /// ReadSettingsXml, returning that method's status; malformed XML makes LoadXml throw an
    /// XmlException instead of returning a code.
    /// </summary>
    internal static unsafe short LoadSettingsXml(char* buffer, WaveFileDef* wave)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(new string(buffer));
        return ReadSettingsXml(doc, wave);
    }

    #region --- XML helper methods ---

    /// <summary>
    /// Creates an element tagged with the null-terminated name, sets the value as its text
    /// (InnerText escapes markup characters) and appends it. It returns the appended node, so a
    /// caller can pass it back as parent to build nested settings. The other overloads format their
    /// value and funnel into this one.
    /// </summary>
    internal static unsafe XmlNode XmlAppendChild(XmlDocument doc, XmlNode parent, sbyte* name, string value)
    {
        XmlNode node = doc.CreateElement(new string(name));
        node.InnerText = value;
        return parent.AppendChild(node);
    }

    internal static unsafe XmlNode XmlAppendChild(XmlDocument doc, XmlNode parent, sbyte* name, sbyte* value)
    {
        string s = new string(value);
        return XmlAppendChild(doc, parent, name, s);
    }

    internal static unsafe XmlNode XmlAppendChild(XmlDocument doc, XmlNode parent, sbyte* name, char* value)
    {
        string s = new string(value);
        return XmlAppendChild(doc, parent, name, s);
    }

    /// <summary>
    /// A bool is written as "True" or "False", which bool.Parse in the matching reader accepts.
    /// </summary>
    internal static unsafe XmlNode XmlAppendChild(XmlDocument doc, XmlNode parent, sbyte* name, bool value)
    {
        bool b = value;
        return XmlAppendChild(doc, parent, name, b.ToString(CultureInfo.InvariantCulture));
    }

    internal static unsafe XmlNode XmlAppendChild(XmlDocument doc, XmlNode parent, sbyte* name, int value)
    {
        int i = value;
        return XmlAppendChild(doc, parent, name, i.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// The invariant culture always writes a point as the decimal separator, which matches the
    /// invariant parse in the float reader regardless of the user's locale.
    /// </summary>
    internal static unsafe XmlNode XmlAppendChild(XmlDocument doc, XmlNode parent, sbyte* name, float value)
    {
        float f = value;
        return XmlAppendChild(doc, parent, name, f.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Writes count floats as one ';'-separated string, so {1.5, -2} becomes "1.5;-2", and a count
    /// of zero writes an empty element; the float-array XmlReadNodeValue reads this format back.
    /// </summary>
    internal static unsafe XmlNode XmlAppendChild(XmlDocument doc, XmlNode parent, sbyte* name, float* values, short count)
    {
        int i;
        string[] strs = new string[count];

        for (i = 0; i < count; ++i)
        {
            float val = values[i];
            strs[i] = val.ToString(CultureInfo.InvariantCulture);
        }

        return XmlAppendChild(doc, parent, name, string.Join(";", strs));
    }

    /// <summary>
    /// Each reader selects the first node matching name as an XPath expression relative to root and
    /// returns defaultValue only when nothing matches; text that is present but unparsable makes
    /// Parse throw a FormatException.
    /// </summary>
    internal static unsafe bool XmlReadNodeValue(XmlNode root, sbyte* name, bool defaultValue)
    {
        XmlNode node = root.SelectSingleNode(new string(name));
        return node != null ? bool.Parse(node.InnerText) : defaultValue;
    }

    internal static unsafe int XmlReadNodeValue(XmlNode root, sbyte* name, int defaultValue)
    {
        XmlNode node = root.SelectSingleNode(new string(name));
        return node != null ? int.Parse(node.InnerText) : defaultValue;
    }

    internal static unsafe float XmlReadNodeValue(XmlNode root, sbyte* name, float defaultValue)
    {
        XmlNode node = root.SelectSingleNode(new string(name));
        return node != null ? float.Parse(node.InnerText, CultureInfo.InvariantCulture) : defaultValue;
    }

    /// <summary>
    /// An element that exists but is empty yields "", not the default.
    /// </summary>
    internal static unsafe string XmlReadNodeValue(XmlNode root, sbyte* name, string defaultValue)
    {
        XmlNode node = root.SelectSingleNode(new string(name));
        return node?.InnerText ?? defaultValue;
    }

    /// <summary>
    /// Makes a temporary ANSI copy of the node text in COM task memory, copies it into dest with
    /// capacity len, then frees the temporary. When the node is missing, the default string is
    /// copied instead, so dest is written either way.
    /// </summary>
    internal static unsafe void XmlReadNodeValue(XmlNode root, sbyte* name, sbyte* dest,
        short len, sbyte* defaultValue)
    {
        XmlNode node = root.SelectSingleNode(new string(name));
        if (node != null)
        {
            IntPtr text = Marshal.StringToCoTaskMemAnsi(node.InnerText);
            strncpy_s(dest, (uint)len, (sbyte*)text.ToPointer(), uint.MaxValue);
            Marshal.FreeCoTaskMem(text);
        }
        else
        {
            strncpy_s(dest, (uint)len, defaultValue, uint.MaxValue);
        }
    }

    /// <summary>
    /// Same flow as the ANSI variant, using a UTF-16 temporary and wcsncpy_s.
    /// </summary>
    internal static unsafe void XmlReadNodeValue(XmlNode root, sbyte* name, char* dest,
        short len, char* defaultValue)
    {
        XmlNode node = root.SelectSingleNode(new string(name));
        if (node != null)
        {
            IntPtr text = Marshal.StringToCoTaskMemUni(node.InnerText);
            wcsncpy_s(dest, (uint)len, (char*)text.ToPointer(), uint.MaxValue);
            Marshal.FreeCoTaskMem(text);
        }
        else
        {
            wcsncpy_s(dest, (uint)len, defaultValue, uint.MaxValue);
        }
    }

    internal static unsafe void XmlReadNodeValue(XmlNode root, sbyte* name, float* arr, short len, float defaultValue)
    {
        XmlNode node = root.SelectSingleNode(new string(name));
        if (node != null)
        {
            // Splitting with a count of len caps the number of pieces, and any surplus text stays
            // in the last piece.
            string[] elements = node.InnerText.Split(new[] { ';' }, len);
            short i = 0;

            foreach (string element in elements)
            {
                string s = element;
                // For example, len 3 and "1;2;3;4" give the pieces "1", "2" and "3;4", and the
                // last is cut to "3", so arr receives 1, 2, 3. With fewer values than len, only
                // the leading entries are written and the rest keep their old contents.
                if (s.Contains(";"))
                    s = s.Remove(s.IndexOf(';'));
                arr[i++] = float.Parse(s, CultureInfo.InvariantCulture);
            }
        }
        else
        {
            // The default fills all len entries only when the node is missing entirely.
            int i;
            for (i = 0; i < len; ++i)
                arr[i] = defaultValue;
        }
    }
    #endregion

    /// <summary>
    /// Compares the two 16-byte GUIDs byte by byte and returns 1 when every byte matches or 0 at
    /// the first difference, in the C-style int convention that GuidEquals turns into a bool.
    /// </summary>
    internal static unsafe int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        byte* first = (byte*)rguid1;
        byte* second = (byte*)rguid2;
        for (int i = 0; i < 16; i++)
        {
            if (first[i] != second[i])
                return 0;
        }
        return 1;
    }

    internal static unsafe bool GuidEquals(_GUID* guidOne, _GUID* guidOther)
    {
        return IsEqualGUID(guidOne, guidOther) != 0;
    }

    /// <summary>
    /// Returns true for exactly the twelve STIM_INT_ stimulus types listed and false for every
    /// other value, including values outside the enum.
    /// </summary>
    internal static bool IsInternalStimulus(IxvoRix.AudioFile.StimulusType Stimulus)
    {
        switch (Stimulus)
        {
            case IxvoRix.AudioFile.StimulusType.STIM_INT_ESWEEP:
            case IxvoRix.AudioFile.StimulusType.STIM_INT_LSWEEP:
            case IxvoRix.AudioFile.StimulusType.STIM_INT_ESWP_AUDIO:
            case IxvoRix.AudioFile.StimulusType.STIM_INT_ESWP_RA:
            case IxvoRix.AudioFile.StimulusType.STIM_INT_ESWP_SCALE:
            case IxvoRix.AudioFile.StimulusType.STIM_INT_MLS:
            case IxvoRix.AudioFile.StimulusType.STIM_INT_PMLS:
            case IxvoRix.AudioFile.StimulusType.STIM_INT_BLPINK:
            case IxvoRix.AudioFile.StimulusType.STIM_INT_ECHO:
            case IxvoRix.AudioFile.StimulusType.STIM_INT_USER:
            case IxvoRix.AudioFile.StimulusType.STIM_INT_IMPULS:
            case IxvoRix.AudioFile.StimulusType.STIM_INT_NOISE:
                return true;
        }
        return false;
    }

    internal static double DiffTime(long _Time1, long _Time2) => _difftime64(_Time1, _Time2);

    internal static unsafe long MakeTime(tm* _Tm) => _mktime64(_Tm);

    /// <summary>
    /// Advances *ptr past one null-terminated string and its terminator and reduces *size by the
    /// same amount. For example, "ab\0cd" with size 5 moves ptr to 'c' and leaves size 2. If the
    /// string length is not below *size, neither value changes.
    /// </summary>
    internal static unsafe void SkipString(sbyte** ptr, int* size)
    {
        sbyte* start = *ptr;
        sbyte* end = start;
        while (*end != 0)
            end++;
        int length = (int)(end - start);
        if (length < *size)
        {
            *ptr = start + length + 1;
            *size -= length + 1;
        }
    }

    internal static unsafe sbyte* strstr(sbyte* _String, sbyte* _SubString) => FindSubstring(_String, _SubString);

    /// <summary>
    /// Reads a per-channel gain and level and a mode short from fixed offsets in OutFile and turns
    /// the decibel difference into a linear factor. Gain and level each hold two floats, which
    /// SwapChannels exchanges, so channel is 0 or 1.
    /// </summary>
    internal static unsafe double GetOutputScale(WaveFileDef* OutFile, short channel)
    {
        byte* file = (byte*)OutFile;
        float gain = ((float*)(file + 2780))[channel];
        float level = ((float*)(file + 2788))[channel];
        // Mode 0 gives 10^(-gain/20), so gain 6 gives about 0.501. Mode 1 gives
        // 10^((level-gain)/20) times 2e-05, so level 20 and gain 0 give 10 × 2e-05 = 0.0002. Mode
        // 2 uses a float read from the file in place of 2e-05. Any other mode gives 1.
        switch (*(short*)(file + 3372))
        {
            case 0:
                return Math.Pow(10d, -gain / 20d);
            case 1:
                return Math.Pow(10d, ((double)level - gain) / 20d) * 2e-05;
            case 2:
                return Math.Pow(10d, ((double)level - gain) / 20d) * *(float*)(file + 3376);
            default:
                return 1d;
        }
    }

    /// <summary>
    /// Reads the header and then the data; only the data read's status is returned.
    /// </summary>
    internal static unsafe short OpenWave(WaveFileDef* WaveFile)
    {
        ReadWaveHeader(WaveFile, 0, 1);
        return ReadWaveData(WaveFile, 0, 1);
    }

    /// <summary>
    /// Returns the header read's status, replaced by 219 when the header read succeeds but reports
    /// more than two channels.
    /// </summary>
    internal static unsafe short GetWaveHeader(WaveFileDef* WaveFile)
    {
        short result = ReadWaveHeader(WaveFile, 0, 1);
        if (result == 0 && *(ushort*)((byte*)WaveFile + ChannelCountOffset) > 2)
            result = 219;
        return result;
    }

    /// <summary>
    /// Saves under NewName, passing the value of setting 21, narrowed to short, as SaveWaveAs's
    /// third argument.
    /// </summary>
    internal static unsafe short SaveWaveDefault(WaveFileDef* WaveFile, sbyte* NewName)
    {
        return SaveWaveAs(WaveFile, NewName, (short)(int)GetSetting(21));
    }

    /// <summary>
    /// Releases each non-null channel buffer and nulls its pointer. A second CloseWave call, or a
    /// call on a wave whose buffers were never allocated, therefore releases nothing.
    /// </summary>
    internal static unsafe void CloseWave(WaveFileDef* WaveFile)
    {
        void** buffers = (void**)((byte*)WaveFile + ChannelBuffersOffset);
        for (int i = 0; i < 2; i++)
        {
            if (buffers[i] != null)
            {
                ReleaseBuffer(buffers[i]);
                buffers[i] = null;
            }
        }
    }

    /// <summary>
    /// With scaleMinMax, finds the largest absolute sample, floored at DblEpsilon, and scales so it
    /// maps to 127; without it, input ±1 maps to ±127. For example, peak 0.5 gives gain 2 and scale
    /// 254. The return value 1/gain is the peak, or 1 without scaling.
    /// </summary>
    internal static unsafe double DitherToUInt8(double* pdData, byte* pcData, int Count, bool scaleMinMax)
    {
        double gain = 1d;
        double scale = 127d;
        if (scaleMinMax)
        {
            // The first sample seeds min and max, so this path expects Count of at least one.
            double min = pdData[0];
            double max = min;
            for (int i = 1; i < Count; i++)
            {
                double value = pdData[i];
                min = min < value ? min : value;
                max = max > value ? max : value;
            }
            double absMin = Math.Abs(min);
            double peak = max > absMin ? max : absMin;
            // Silent input gives peak 0, which is raised to DblEpsilon so the division stays
            // finite; the scaled zeros then stay zero apart from the dither noise.
            peak = peak > DblEpsilon ? peak : DblEpsilon;
            gain = 1d / peak;
            scale = gain * 127d;
        }

        // The generator lives in native memory from @new. If Mersenne_Construct throws, the
        // finally block frees that memory; on success, delete(random) at the end releases it.
        Mersenne* memory = (Mersenne*)@new(2504u);
        Mersenne* random;
        bool constructed = false;
        try
        {
            random = memory != null ? Mersenne_Construct(memory, DitherSeed) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
                delete(memory);
        }

        double previous = 0d;
        for (int i = 0; i < Count; i++)
        {
            // Each sample gets the current noise value plus the one before it, so neighbouring
            // samples share one noise term, and the first sample pairs with 0.
            double noise = Mersenne_random(random) - 0.5;
            double sample = pdData[i] * scale + noise + previous;
            previous = noise;
            if (sample > 127d)
                sample = 127d;
            else if (sample < -128d)
                sample = -128d;
            // Adding 128 moves the signed range -128..127 onto 0..255, so -128 becomes 0 and 0
            // becomes 128; the cast drops any fraction.
            pcData[i] = (byte)(sample + 128d);
        }
        delete(random);
        return 1d / gain;
    }

    /// <summary>
    /// Same pipeline as DitherToUInt8 for signed 16-bit output, with full scale 32767 and a clamp
    /// of -32768..32767. The cast truncates toward zero, so 100.7 becomes 100 and -100.7 becomes
    /// -100.
    /// </summary>
    internal static unsafe double DitherToInt16(double* pdData, short* psData, int Count, bool scaleMinMax)
    {
        double gain = 1d;
        double scale = 32767d;
        if (scaleMinMax)
        {
            double min = pdData[0];
            double max = min;
            for (int i = 1; i < Count; i++)
            {
                double value = pdData[i];
                min = min < value ? min : value;
                max = max > value ? max : value;
            }
            double absMin = Math.Abs(min);
            double peak = max > absMin ? max : absMin;
            peak = peak > DblEpsilon ? peak : DblEpsilon;
            gain = 1d / peak;
            scale = gain * 32767d;
        }

        Mersenne* memory = (Mersenne*)@new(2504u);
        Mersenne* random;
        bool constructed = false;
        try
        {
            random = memory != null ? Mersenne_Construct(memory, DitherSeed) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
                delete(memory);
        }

        double previous = 0d;
        for (int i = 0; i < Count; i++)
        {
            double noise = Mersenne_random(random) - 0.5;
            double sample = pdData[i] * scale + noise + previous;
            previous = noise;
            if (sample > 32767d)
                sample = 32767d;
            else if (sample < -32768d)
                sample = -32768d;
            psData[i] = (short)(int)sample;
        }
        delete(random);
        return 1d / gain;
    }

    /// <summary>
    /// Same pipeline for 32-bit output with full scale 2147483647; clamping before the cast keeps
    /// every value inside int range.
    /// </summary>
    internal static unsafe double DitherToInt32(double* pdData, int* piData, int Count, bool scaleMinMax)
    {
        double gain = 1d;
        double scale = 2147483647d;
        if (scaleMinMax)
        {
            double min = pdData[0];
            double max = min;
            for (int i = 1; i < Count; i++)
            {
                double value = pdData[i];
                min = min < value ? min : value;
                max = max > value ? max : value;
            }
            double absMin = Math.Abs(min);
            double peak = max > absMin ? max : absMin;
            peak = peak > DblEpsilon ? peak : DblEpsilon;
            gain = 1d / peak;
            scale = gain * 2147483647d;
        }

        Mersenne* memory = (Mersenne*)@new(2504u);
        Mersenne* random;
        bool constructed = false;
        try
        {
            random = memory != null ? Mersenne_Construct(memory, DitherSeed) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
                delete(memory);
        }

        double previous = 0d;
        for (int i = 0; i < Count; i++)
        {
            double noise = Mersenne_random(random) - 0.5;
            double sample = pdData[i] * scale + noise + previous;
            previous = noise;
            if (sample > 2147483647d)
                sample = 2147483647d;
            else if (sample < -2147483648d)
                sample = -2147483648d;
            piData[i] = (int)sample;
        }
        delete(random);
        return 1d / gain;
    }

    /// <summary>
    /// Always normalises to the measured peak, packs each sample into bytesPerSample bytes and
    /// returns that peak. Full scale is 2^(8·bytesPerSample−1)−1, so 3 bytes give 8388607. Values
    /// are clamped to 1−fullScale..fullScale, so 3-byte output spans -8388606..8388607.
    /// </summary>
    internal static unsafe double DitherToBytes(double* pdData, sbyte* pcData, int Count, short bytesPerSample)
    {
        double min = pdData[0];
        double max = min;
        for (int i = 1; i < Count; i++)
        {
            double value = pdData[i];
            min = min < value ? min : value;
            max = max > value ? max : value;
        }
        int sampleSize = bytesPerSample;
        double fullScale = (1L << sampleSize * 8 - 1) - 1d;
        double absMin = Math.Abs(min);
        double peak = max > absMin ? max : absMin;
        peak = peak > DblEpsilon ? peak : DblEpsilon;
        double scale = fullScale / peak;

        Mersenne* memory = (Mersenne*)@new(2504u);
        Mersenne* random;
        bool constructed = false;
        try
        {
            random = memory != null ? Mersenne_Construct(memory, DitherSeed) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
                delete(memory);
        }

        double previous = 0d;
        int offset = 0;
        for (int i = 0; i < Count; i++)
        {
            double noise = Mersenne_random(random) - 0.5;
            double sample = pdData[i] * scale + noise + previous;
            previous = noise;
            if (sample > fullScale)
                sample = fullScale;
            else if (sample < 1d - fullScale)
                sample = 1d - fullScale;
            int value = (int)sample;
            // Writes the low byte first, and the arithmetic shift keeps the sign, so -1 in 3 bytes
            // becomes FF FF FF and 0x123456 becomes 56 34 12.
            for (short b = 0; b < bytesPerSample; b++)
            {
                pcData[offset + b] = (sbyte)value;
                value >>= 8;
            }
            // Samples are packed back to back with no padding, so pcData must hold Count ×
            // bytesPerSample bytes.
            offset += sampleSize;
        }
        delete(random);
        return peak;
    }

    /// <summary>
    /// Plain truncating conversion with no dither, and the clamp is symmetric at ±32767, so -32768
    /// never appears. With scaling, peak 0.25 gives scale 131068 and sample 0.1 becomes 13106.
    /// Returns the peak used, or 1 when not scaling.
    /// </summary>
    internal static unsafe double ConvertToInt16(double* pdData, short* psData, int Count, bool scaleMinMax)
    {
        double peak = 1d;
        double scale = 32767d;
        if (scaleMinMax)
        {
            double min = pdData[0];
            double max = min;
            for (int i = 1; i < Count; i++)
            {
                double value = pdData[i];
                min = min < value ? min : value;
                max = max > value ? max : value;
            }
            double absMin = Math.Abs(min);
            peak = max > absMin ? max : absMin;
            peak = peak > DblEpsilon ? peak : DblEpsilon;
            scale = 32767d / peak;
        }

        for (int i = 0; i < Count; i++)
        {
            double sample = pdData[i] * scale;
            if (sample > 32767d)
                sample = 32767d;
            else if (sample < -32767d)
                sample = -32767d;
            psData[i] = (short)(int)sample;
        }
        return peak;
    }

    /// <summary>
    /// 32-bit counterpart of ConvertToInt16, with a symmetric clamp at ±2147483647.
    /// </summary>
    internal static unsafe double ConvertToInt32(double* pdData, int* piData, int Count, bool scaleMinMax)
    {
        double peak = 1d;
        double scale = 2147483647d;
        if (scaleMinMax)
        {
            double min = pdData[0];
            double max = min;
            for (int i = 1; i < Count; i++)
            {
                double value = pdData[i];
                min = min < value ? min : value;
                max = max > value ? max : value;
            }
            double absMin = Math.Abs(min);
            peak = max > absMin ? max : absMin;
            peak = peak > DblEpsilon ? peak : DblEpsilon;
            scale = 2147483647d / peak;
        }

        for (int i = 0; i < Count; i++)
        {
            double sample = pdData[i] * scale;
            if (sample > 2147483647d)
                sample = 2147483647d;
            else if (sample < -2147483647d)
                sample = -2147483647d;
            piData[i] = (int)sample;
        }
        return peak;
    }

    /// <summary>
    /// Computes full scale from bytesPerSample as DitherToBytes does, but divides by peak in both
    /// cases: without bScale, peak stays 1, so input ±1 maps to ±fullScale. The clamp is symmetric
    /// at ±fullScale, and bytes are packed low byte first.
    /// </summary>
    internal static unsafe double ConvertToBytes(double* pdData, sbyte* pcData, int Count, short bytesPerSample, bool bScale)
    {
        int sampleSize = bytesPerSample;
        double fullScale = (1L << sampleSize * 8 - 1) - 1d;
        double peak = 1d;
        if (bScale)
        {
            double min = pdData[0];
            double max = min;
            for (int i = 1; i < Count; i++)
            {
                double value = pdData[i];
                min = min < value ? min : value;
                max = max > value ? max : value;
            }
            double absMin = Math.Abs(min);
            peak = max > absMin ? max : absMin;
            peak = peak > DblEpsilon ? peak : DblEpsilon;
        }
        double scale = fullScale / peak;

        int offset = 0;
        for (int i = 0; i < Count; i++)
        {
            double sample = pdData[i] * scale;
            if (sample > fullScale)
                sample = fullScale;
            else if (sample < -fullScale)
                sample = -fullScale;
            int value = (int)sample;
            for (short b = 0; b < bytesPerSample; b++)
            {
                pcData[offset + b] = (sbyte)value;
                value >>= 8;
            }
            offset += sampleSize;
        }
        return peak;
    }

    /// <summary>
    /// Returns 300 unless there are exactly two channels. Otherwise it exchanges each left/right
    /// pair of per-channel fields: two ints, four float pairs, two eight-float blocks, a bool pair
    /// and four seven-float blocks swapped in two pairs.
    /// </summary>
    internal static unsafe short SwapChannels(WaveFileDef* Wave)
    {
        byte* fields = (byte*)Wave;
        if (*(ushort*)(fields + ChannelCountOffset) != 2)
            return 300;

        Swap((int*)(fields + 1392), (int*)(fields + 1396));
        Swap((float*)(fields + 2788), (float*)(fields + 2792));
        Swap((float*)(fields + 2756), (float*)(fields + 2760));
        Swap((float*)(fields + 2780), (float*)(fields + 2784));
        Swap((float*)(fields + 2772), (float*)(fields + 2776));

        float* pairs = (float*)(fields + 2796);
        // The eight floats at the first address swap with the eight that follow them.
        for (int i = 0; i < 8; i++)
            Swap(pairs + i, pairs + 8 + i);

        Swap((bool*)(fields + 3388), (bool*)(fields + 3389));

        float* bands = (float*)(fields + 3392);
        for (int i = 0; i < 7; i++)
        {
            // Floats 0-6 swap with 7-13, and 14-20 swap with 21-27.
            Swap(bands + i, bands + 7 + i);
            Swap(bands + 14 + i, bands + 21 + i);
        }

        // The buffer pointers are swapped last, so each sample buffer follows its channel's
        // settings.
        Swap((void**)(fields + ChannelBuffersOffset), (void**)(fields + ChannelBuffersOffset) + 1);
        return 0;
    }

    /// <summary>
    /// Extracts ch1 into destination slot 0, then ch2 into slot 1 only when the first call returned
    /// 0 and ch2 is a valid source channel. A negative ch2 therefore yields a single-channel
    /// extraction whose status comes from the first call.
    /// </summary>
    internal static unsafe short ExtractPcmChannels(WaveFileDef* InFile, sbyte* pMerged, short ch1, short ch2)
    {
        short result = ExtractPcmChannel(InFile, pMerged, ch1, 0);
        if (result == 0 && ch2 >= 0 && ch2 < *(ushort*)((byte*)InFile + ChannelCountOffset))
            result = ExtractPcmChannel(InFile, pMerged, ch2, 1);
        return result;
    }

    internal static unsafe short ExtractFloatChannels(WaveFileDef* InFile, sbyte* pMerged, short ch1, short ch2)
    {
        short result = ExtractFloatChannel(InFile, pMerged, ch1, 0);
        if (result == 0 && ch2 >= 0 && ch2 < *(ushort*)((byte*)InFile + ChannelCountOffset))
            result = ExtractFloatChannel(InFile, pMerged, ch2, 1);
        return result;
    }

    /// <summary>
    /// Bytes per sample is block alignment divided by channel count, so 8 / 2 = 4 selects the float
    /// path and 16 / 2 = 8 the double path; any other width returns 220 without writing. Samples
    /// are interleaved, so sample i of chSrc sits at channels*i + chSrc, and each is multiplied by
    /// chDst's scale into chDst's double buffer.
    /// </summary>
    internal static unsafe short ExtractFloatChannel(WaveFileDef* InFile, sbyte* pMerged, short chSrc, short chDst)
    {
        byte* fields = (byte*)InFile;
        int channels = *(ushort*)(fields + ChannelCountOffset);
        short bytesPerSample = (short)(*(ushort*)(fields + BlockAlignOffset) / channels);
        int sampleCount = *(int*)(fields + SampleCountOffset);

        if (bytesPerSample == 4)
        {
            double scale = ((float*)(fields + 2756))[chDst];
            double* target = (double*)((void**)(fields + ChannelBuffersOffset))[chDst];
            float* source = (float*)pMerged;
            for (int i = 0; i < sampleCount; i++)
                target[i] = source[channels * i + chSrc] * scale;
        }
        else if (bytesPerSample == 8)
        {
            double scale = ((float*)(fields + 2756))[chDst];
            double* target = (double*)((void**)(fields + ChannelBuffersOffset))[chDst];
            double* source = (double*)pMerged;
            for (int i = 0; i < sampleCount; i++)
                target[i] = source[channels * i + chSrc] * scale;
        }
        else
        {
            return 220;
        }
        return 0;
    }

    /// <summary>
    /// Rounds odd values up to the next even one, so 7 becomes 8, while even values are unchanged;
    /// the result is narrowed to short.
    /// </summary>
    internal static short MakeEven(int Value)
    {
        return (short)((Value & 1) != 0 ? Value + 1 : Value);
    }

    internal static unsafe int DllEntryPoint(void* hModule, uint fdwReason, void* lpReserved)
    {
        return 1;
    }

    internal static unsafe void Swap(void** ptr1, void** ptr2)
    {
        void* temp = *ptr1;
        *ptr1 = *ptr2;
        *ptr2 = temp;
    }

    internal static unsafe void Swap(bool* value1, bool* value2)
    {
        bool temp = *value1;
        *value1 = *value2;
        *value2 = temp;
    }

    internal static unsafe void Swap(int* value1, int* value2)
    {
        int temp = *value1;
        *value1 = *value2;
        *value2 = temp;
    }

    internal static unsafe void Swap(float* value1, float* value2)
    {
        float temp = *value1;
        *value1 = *value2;
        *value2 = temp;
    }

    internal static unsafe void Swap(double* value1, double* value2)
    {
        double temp = *value1;
        *value1 = *value2;
        *value2 = temp;
    }

    /// <summary>
    /// Rounds half away from zero, so 2.5 gives 3 and -2.5 gives -3, where Math.Round's default
    /// would give 2 and -2.
    /// </summary>
    internal static int RoundToInt(double value)
    {
        int result = (int)(Math.Abs(value) + 0.5);
        if (value < 0d)
            result = -result;
        return result;
    }

    /// <summary>
    /// True only above the smallest normal double, so zero, negatives and subnormal values all
    /// count as not positive.
    /// </summary>
    internal static bool IsPositive(double value)
    {
        return value > DblMin;
    }

    /// <summary>
    /// Starts at 1 unless x is a power of two, then adds one per halving down to 1. For example, 5
    /// starts at 1 and halves to 2 and 1, giving 3, while 4 starts at 0 and gives 2. Both 0 and 1
    /// give 0.
    /// </summary>
    internal static short CeilLog2(uint x)
    {
        short result = (short)(IsPowerOfTwo(x) ? 0 : 1);
        x >>= 1;
        while (x != 0u)
        {
            result++;
            x >>= 1;
        }
        return result;
    }

    /// <summary>
    /// Counts the halvings after the first shift until x reaches zero, so 5 gives 2 and 8 gives 3;
    /// 0 and 1 both give 0.
    /// </summary>
    internal static short FloorLog2(uint x)
    {
        short result = 0;
        x >>= 1;
        while (x != 0u)
        {
            result++;
            x >>= 1;
        }
        return result;
    }

    /// <summary>
    /// Clearing the lowest set bit with x &amp; (x-1) leaves zero only for powers of two. Because
    /// x-1 wraps around for 0, zero also returns true, which makes CeilLog2(0) return 0.
    /// </summary>
    internal static bool IsPowerOfTwo(uint x)
    {
        return ((x - 1u) & x) == 0u;
    }

    /// <summary>
    /// maxValue is checked first, so when minValue exceeds maxValue, values above max return max. A
    /// NaN value fails both comparisons and is returned unchanged.
    /// </summary>
    internal static float Clamp(float value, float minValue, float maxValue)
    {
        if (value > maxValue)
            return maxValue;
        return value < minValue ? minValue : value;
    }

    internal static double Clamp(double value, double minValue, double maxValue)
    {
        if (value > maxValue)
            return maxValue;
        return value < minValue ? minValue : value;
    }

    internal unsafe static Mersenne* Mersenne_Construct(Mersenne* obj, uint seed) {
        Mersenne_seed(obj, seed);
        return obj;
    }
}
