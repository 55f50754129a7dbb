/*
 * Turns an audio track embedded in a container file into a one-channel IxvoRix sequence at a
 * chosen rate, scaled by a calibration value read from the container's XML header. ConvertAsync
 * drives the work: ExtractEmbeddedAudio copies the matching compressed entry to a temp file,
 * ConvertFlacAsync or ConvertMp3Async decodes it to a second temp file, and the result is loaded,
 * resampled with SincResampler, scaled and saved to a third temp file whose name is returned. The
 * extracted file is deleted after decoding and the decoded file after loading. Each stage catches
 * its own exceptions and reports them to ExceptionHandler, and an empty path marks failure.
 */
#define TRACE
#nullable disable
internal sealed class AudioFileConverter
{
  /// <summary>
  /// Format code passed to every Sequence this class creates, both the decoded MP3 and the final
  /// output.
  /// </summary>
  private const IxvoRix.FormatType SequenceFormat = (IxvoRix.FormatType) 4;

  private readonly string filePath;

  internal AudioFileConverter(string filePath) => this.filePath = filePath;

  /// <summary>
  /// Returns the path of the new sequence. If extraction yields no file, or anything after it fails,
  /// the returned path is empty.
  /// </summary>
  internal async System.Threading.Tasks.Task<string> ConvertAsync(int targetRate, int length, bool is24Bit)
  {
    (string, double) extracted = AudioFileConverter.ExtractEmbeddedAudio(this.filePath, is24Bit);
    string tempPath = extracted.Item1;
    double calibration = extracted.Item2;
    // tempPath may already be empty here; the log line is written before that check.
    System.Diagnostics.Trace.TraceInformation(ResourceStrings.GetString(-782291088) + this.filePath + ResourceStrings.GetString(-782291300) + tempPath);
    // Extraction has reported its own error, if any; there is nothing to decode.
    if (string.IsNullOrEmpty(tempPath))
      return string.Empty;
    string decodedPath;
    // is24Bit must match the choice made during extraction: true picks the FLAC decoder, false the
    // MP3 decoder.
    if (is24Bit)
      decodedPath = await this.ConvertFlacAsync(tempPath);
    else
      decodedPath = await AudioFileConverter.ConvertMp3Async(tempPath);
    // The extracted compressed file is no longer needed once decoding has written its own temp
    // file.
    PrideRia.Services.PathUtil.SafeKill(tempPath);
    try
    {
      IxvoRix.AudioFile audioFile = new IxvoRix.AudioFile();
      audioFile.Load(decodedPath);
      // Only channel 0 of the decoded audio is used.
      double[] data = audioFile.get_Data(0);
      int sampleCount = audioFile.SampleCount;
      int sampleRate = audioFile.SampleRate;
      // The AudioFile is disposed before the decoded file is deleted on the next line.
      audioFile.Dispose();
      PrideRia.Services.PathUtil.SafeKill(decodedPath);
      // e.g. 44100 samples at 44100 Hz with targetRate 48000 give ratio about 1.0884 and 48000
      // resampled samples.
      double ratio = (double) targetRate / sampleRate;
      int resampledCount = (int) System.Math.Round(sampleCount * ratio);
      double[] resampled = new double[resampledCount];
      await new SincResampler(ratio).ResampleAsync(data, resampled, sampleCount, resampledCount);
      // The sequence has one channel and exactly length samples at targetRate, independent of how
      // many resampled samples exist.
      IxvoRix.Sequence sequence = new IxvoRix.Sequence(SequenceFormat, 1, length, targetRate);
      // e.g. calibration 0.5 becomes about 25,000; the 16-bit path then multiplies by 256 to about
      // 6,400,000, the 24-bit path by 8388607 times the square root of 2.
      calibration /= 2E-05f;
      calibration = is24Bit ? 8388607.0 * System.Math.Sqrt(2.0) * calibration : 256.0 * calibration;
      // The loop reads resampled[index] up to length, but never beyond resampledCount; any further
      // samples are left unset.
      for (int index = 0; index < length && index < resampledCount; ++index)
        sequence.SetValue(0, index, resampled[index] * calibration);
      // tempPath is reused to hold the output name, which is the method's result.
      tempPath = PrideRia.Services.PathUtil.NewTempName();
      sequence.Save(tempPath);
      sequence.Dispose();
    }
    catch (System.Exception ex)
    {
      PrideRia.Services.ExceptionHandler.HandleException(ex);
      tempPath = string.Empty;
    }
    return tempPath;
  }

  /// <summary>
  /// Returns the temp file holding the selected compressed entry and the calibration found in entry
  /// 0's XML.
  /// </summary>
  private static (string, double) ExtractEmbeddedAudio(string path, bool is24Bit)
  {
    System.IO.FileStream fileStream;
    FileTableReader reader;
    double calibration = 0.0;
    string filename = string.Empty;
    try
    {
      fileStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
      reader = new FileTableReader();
      reader.Load(fileStream);
      // A container with no entries leaves both results at their defaults.
      if (reader.GetEntryCount() > 0)
      {
        // Each entry is range-checked before seeking, so a bad table throws InvalidDataException
        // into the catch below instead of reading past the end.
        AudioFileConverter.CheckEntryRange(fileStream, reader.entries[0].GetOffset(), reader.entries[0].GetLength());
        fileStream.Seek(reader.entries[0].GetOffset(), System.IO.SeekOrigin.Begin);
        byte[] header = new byte[reader.entries[0].GetLength()];
        fileStream.Read(header, 0, (int) reader.entries[0].GetLength());
        System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
        // Entry 0 is decoded with the system default encoding before XML parsing.
        xmlDocument.LoadXml(System.Text.Encoding.Default.GetString(header));
        // Every matching node is examined, so when several carry the wanted marker the last one's
        // value is kept.
        foreach (System.Xml.XmlNode selectNode in xmlDocument.SelectNodes(ResourceStrings.GetString(-782291283)))
        {
          System.Xml.XmlNode xmlNode = selectNode.SelectSingleNode(ResourceStrings.GetString(-782291270));
          if ((xmlNode != null ? xmlNode.InnerText : null) == ResourceStrings.GetString(-782291244))
          {
            // Parsed with the invariant culture, so "." is the decimal separator whatever the
            // system locale; unparsable text throws and ends extraction with an empty name.
            calibration = double.Parse(selectNode.SelectSingleNode(ResourceStrings.GetString(-782291222)).InnerText, System.Globalization.CultureInfo.InvariantCulture);
            System.Diagnostics.Trace.TraceInformation(string.Format(ResourceStrings.GetString(-782291441), calibration));
          }
        }
        for (int index = 1; index < reader.GetEntryCount(); ++index)
        {
          // Entries from index 1 on qualify when their channel is above 0 and their name ends,
          // ignoring case, with the extension string chosen by is24Bit. Each match is written to
          // its own new temp file, and filename keeps the last one.
          if (reader.entries[index].GetChannel() > 0 && (!is24Bit && reader.entries[index].GetName().EndsWith(ResourceStrings.GetString(-782291414), System.StringComparison.InvariantCultureIgnoreCase) || is24Bit && reader.entries[index].GetName().EndsWith(ResourceStrings.GetString(-782291407), System.StringComparison.InvariantCultureIgnoreCase)))
          {
            AudioFileConverter.CheckEntryRange(fileStream, reader.entries[index].GetOffset(), reader.entries[index].GetLength());
            fileStream.Seek(reader.entries[index].GetOffset(), System.IO.SeekOrigin.Begin);
            // CheckEntryRange has already limited the size to int.MaxValue, so this cast cannot
            // overflow.
            int count = (int) reader.entries[index].GetLength();
            byte[] buffer = new byte[count];
            fileStream.Read(buffer, 0, count);
            filename = PrideRia.Services.PathUtil.NewTempName();
            System.IO.FileStream output = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            output.Write(buffer, 0, count);
            output.Close();
          }
        }
      }
      fileStream.Close();
    }
    catch (System.Exception ex)
    {
      PrideRia.Services.ExceptionHandler.HandleException(ex);
    }
    // On failure this returns an empty name and 0 calibration; ConvertAsync stops at the empty
    // name, so the 0 calibration never scales any output.
    return (filename, calibration);
  }

  /// <summary>
  /// Accepts an entry only when offset and size are non-negative, size fits an int, and the entry
  /// ends inside the stream. The end test is written as offset &gt; Length - size so offset + size
  /// is never computed; e.g. Length 1000, offset 900, size 200 gives 900 &gt; 800 and throws.
  /// </summary>
  private static void CheckEntryRange(System.IO.Stream stream, long offset, long size)
  {
    if (offset < 0L || size < 0L || size > int.MaxValue || offset > stream.Length - size)
      throw new System.IO.InvalidDataException();
  }

  /// <summary>
  /// Decodes in two passes: the first only counts decoded bytes to size the sequence, the second
  /// fills it.
  /// </summary>
  internal static async System.Threading.Tasks.Task<string> ConvertMp3Async(string path)
  {
    string outputPath = string.Empty;
    try
    {
      MP3Sharp.MP3Stream mp3 = new MP3Sharp.MP3Stream(path);
      byte[] buffer = new byte[4096];
      long totalBytes = 0L;
      while (!mp3.IsEOF)
        totalBytes += await mp3.ReadAsync(buffer, 0, 4096);
      // Every 4 decoded bytes count as one sample; e.g. 1,000,000 bytes give 250,000 samples at
      // the stream's reported frequency.
      int sampleCount = (int) (totalBytes / 4L);
      int frequency = mp3.Frequency;
      IxvoRix.Sequence sequence = new IxvoRix.Sequence(SequenceFormat, 1, sampleCount, frequency);
      mp3.Close();
      // Reopened because the counting pass consumed the stream.
      mp3 = new MP3Sharp.MP3Stream(path);
      int sampleIndex = 0;
      while (!mp3.IsEOF)
      {
        int read = await mp3.ReadAsync(buffer, 0, 4096);
        // Only the first 16-bit value of each 4-byte group is stored; read / 4 drops a trailing
        // partial group.
        for (int index = 0; index < read / 4; ++index)
          sequence.SetValue(0, sampleIndex++, System.BitConverter.ToInt16(buffer, index * 4));
      }
      mp3.Close();
      outputPath = PrideRia.Services.PathUtil.NewTempName();
      sequence.Save(outputPath);
      sequence.Dispose();
    }
    catch (System.Exception ex)
    {
      PrideRia.Services.ExceptionHandler.HandleException(ex);
    }
    return outputPath;
  }

  /// <summary>
  /// Reads decoded wave data from WaveOverFlacStream in Decode mode and copies it into a new temp
  /// file that ConvertAsync then loads.
  /// </summary>
  internal async System.Threading.Tasks.Task<string> ConvertFlacAsync(string path)
  {
    string outputPath = PrideRia.Services.PathUtil.NewTempName();
    try
    {
      FlacBox.WaveOverFlacStream flac = new FlacBox.WaveOverFlacStream(System.IO.File.OpenRead(path), FlacBox.WaveOverFlacStreamMode.Decode);
      System.IO.FileStream output = System.IO.File.Create(outputPath);
      await AudioFileConverter.CopyStreamAsync(flac, output);
      flac.Close();
      output.Close();
    }
    catch (System.Exception ex)
    {
      PrideRia.Services.ExceptionHandler.HandleException(ex);
    }
    return outputPath;
  }

  /// <summary>
  /// Copies in 4096-byte chunks until ReadAsync returns 0, writing only the bytes actually read;
  /// the result is always true.
  /// </summary>
  private static async System.Threading.Tasks.Task<bool> CopyStreamAsync(System.IO.Stream source, System.IO.Stream destination)
  {
    byte[] buffer = new byte[4096];
    int read = await source.ReadAsync(buffer, 0, buffer.Length);
    while (read > 0)
    {
      await destination.WriteAsync(buffer, 0, read);
      read = await source.ReadAsync(buffer, 0, buffer.Length);
    }
    return true;
  }
}
