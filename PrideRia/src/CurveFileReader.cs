/*
 * Reads a tab-separated curve file into one Curve per frequency column. The rows come in this
 * order: a title row, a points row giving the number of values per curve, a row of frequency
 * labels, and then that many data rows with one value per label. Each helper consumes exactly one
 * row through GetLine, so the call order fixes the format. Any format failure goes to
 * ErrorHandler, and the caller gets null instead of a list.
 */
using System.Collections.Generic;
using System.IO;

using IxvoRix;
using PrideRia.App.DirectivityPlot;
using PrideRia.Services;

sealed class CurveFileReader
{
	private char[] _sep = new char[] { '\t' };

	#region Constructor

	public CurveFileReader()
	{
	}
	#endregion

	#region Public queries

	internal List<Curve> ReadCurves(string path)
	{
		Error result = Error.E_OK;
		int i;
		var curves = new List<Curve>();
		int noValues = 0;
		List<string> freqList = null;
		Curve cT;
		float[,] data = null;

		if (!string.IsNullOrEmpty(path))
		{
			using (var sr = new StreamReader(path))
			{
				// Title row
				result = ReadTitle(sr, out string title);

				// noValues row
				if (result == Error.E_OK)
				{
					result = ReadNoValues(sr, out noValues);
					// A missing points row or an unparsable count leaves noValues at 0, which is
					// rejected here.
					if (result == Error.E_OK && noValues < 1)
						result = Error.E_BAD_IMPORT_FORMAT;
				}

				// Frequency row
				if (result == Error.E_OK)
					result = ReadFrequencies(sr, out freqList);

				// noValues rows with data
				if (result == Error.E_OK)
					result = ReadData(sr, freqList.Count, noValues, out data);

				// Generate the curves
				if (result == Error.E_OK)
				{
					for (i = 0; i < freqList.Count; i++)
					{
						// Column index i becomes the curve's FilterId, so the first label maps to
						// FilterId value 0.
						cT = new Curve(
							noValues,
							(FilterId)i,
							0);
						cT.SetLabel(freqList[i]);

						for(int j = 0; j < noValues; j++)
						{
							// data is stored [frequency, point]; e.g. with labels 100 and 200 and
							// a first data row of 1.5 tab 2.5, curve 0 gets 1.5 and curve 1 gets
							// 2.5 at point 0.
							cT[j] = data[i, j];
						}

						curves.Add(cT);
					}
				}
			}
		}

		if (result != Error.E_OK)
		{
			ErrorHandler.HandleError(result);
			curves = null;
		}

		return curves;
	}

	Error ReadTitle(StreamReader stream, out string title)
	{
		Error result = Error.E_OK;
		title = string.Empty;
		string[] tokens = GetLine(stream);
		if (tokens != null)
		{
			// If title found
			if (tokens[0].ToLower() == "title" && tokens.GetLength(0) > 1)
				title = tokens[1];
		}
		else
			result = Error.E_BAD_IMPORT_FORMAT;

		return result;
	}

	Error ReadNoValues(StreamReader stream, out int noValues)
	{
		Error result = Error.E_OK;
		noValues = 0;
		string[] tokens = GetLine(stream);
		if (tokens != null)
		{
			// if noValues found
			if (tokens[0].ToLower() == "points" && tokens.GetLength(0) > 1)
				int.TryParse(tokens[1], out noValues);
		}
		else
			result = Error.E_BAD_IMPORT_FORMAT;

		return result;
	}

	Error ReadFrequencies(StreamReader stream, out List<string> freqs)
	{
		Error result = Error.E_OK;
		freqs = new List<string>();
		string[] tokens = GetLine(stream);
		if (tokens != null)
		{
			freqs.AddRange(tokens);
		}
		else
			result = Error.E_BAD_IMPORT_FORMAT;

		if (freqs.Count == 0)
			result = Error.E_BAD_IMPORT_FORMAT;

		return result;
	}

	Error ReadData(StreamReader stream, int noFreq, int noVal, out float[,] data)
	{
		Error result = Error.E_OK;

		data = new float[noFreq, noVal];

		for (int i = 0; i < noVal; i++)
		{
			string[] tokens = GetLine(stream);
			if (tokens != null)
			{
				// Columns beyond the label count are ignored; fewer columns are a format error.
				if (tokens.GetLength(0) >= noFreq)
				{
					for (int j = 0; j < noFreq; j++)
					{
						if (!float.TryParse(tokens[j], out data[j, i]))
						{
							result = Error.E_BAD_IMPORT_FORMAT;
							break;
						}
					}
				}
				else
				{
					result = Error.E_BAD_IMPORT_FORMAT;
					break;
				}
			}
			else
			{
				result = Error.E_BAD_IMPORT_FORMAT;
				break;
			}
		}

		return result;
	}

	string[] GetLine(StreamReader stream)
	{
		string[] tokens = null;
		string line = stream.ReadLine();
		// End of file and an empty line both return null, which every caller treats as a format
		// error.
		if (!string.IsNullOrEmpty(line))
		{
			tokens = line.Split(_sep);
			if (tokens.GetLength(0) < 1)
				tokens = null;
		}

		return tokens;
	}
	#endregion
}
