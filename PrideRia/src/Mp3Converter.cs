/*
 * Decodes an MP3 file into 16-bit stereo frames and writes them as a two-channel double Sequence.
 * It then writes the first channel alone as a mono Sequence, both to a fixed path and to a new
 * temporary file whose name it returns. The stream is read twice: first to count bytes and size
 * the buffers, then after a seek to the start to fill them.
 */
#define TRACE
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using IxvoRix;
using MP3Sharp;

internal sealed class Mp3Converter
{
	public Mp3Converter()
	{
	}
	internal async Task<string> ConvertFileAsync(string sourcePath, int reserved)
	{
		// Keeps a copy of the source at a fixed path, overwriting any earlier copy.
		File.Copy(sourcePath, ResourceStrings.GetString(-782292429), true);
		MP3Stream stream = new MP3Stream(sourcePath);
		byte[] buffer = new byte[4096];
		long totalBytes = 0L;
		while (!stream.IsEOF)
		{
			int bytesRead = await stream.ReadAsync(buffer, 0, 4096);
			totalBytes += bytesRead;
		}
		// Each frame is 4 bytes holding two 16-bit samples, so 4096 bytes give 1024 frames.
		int sampleCount = (int)(totalBytes / 4L);
		int frequency = stream.Frequency;
		Sequence stereo = new Sequence(FormatType.DOUBLE, 2, sampleCount, frequency);
		double[] leftSamples = new double[sampleCount];
		stream.Seek(0L, SeekOrigin.Begin);
		int position = 0;
		while (!stream.IsEOF)
		{
			int bytesRead = await stream.ReadAsync(buffer, 0, 4096);
			for (int i = 0; i < bytesRead / 4; i++)
			{
				// The first Int16 of a frame goes to channel 0 and the second to channel 1. The
				// first is also kept for the mono output.
				stereo.SetValue(0, position, (double)BitConverter.ToInt16(buffer, i * 4));
				stereo.SetValue(1, position, (double)BitConverter.ToInt16(buffer, i * 4 + 2));
				leftSamples[position++] = BitConverter.ToInt16(buffer, i * 4);
			}
		}
		stream.Close();
		Trace.TraceInformation(string.Format(ResourceStrings.GetString(-782292386), sampleCount));
		stereo.Save(ResourceStrings.GetString(-782292365));
		stereo.Dispose();
		// The mono output copies the left channel only and does not mix the channels.
		Sequence mono = new Sequence(FormatType.DOUBLE, 1, sampleCount, frequency);
		for (int i = 0; i < sampleCount; i++)
		{
			mono.SetValue(0, i, leftSamples[i]);
		}
		mono.Save(ResourceStrings.GetString(-782292571));
		string tempName = PrideRia.Services.PathUtil.NewTempName();
		mono.Save(tempName);
		mono.Dispose();
		return tempName;
	}
}
