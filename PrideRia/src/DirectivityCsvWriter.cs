using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IxvoRix;
using PrideRia.App.DirectivityPlot;
using PrideRia.Services;

/// <summary>
/// Implements export of directivity data to CSV
/// </summary>
internal sealed class DirectivityCsvWriter
{
    /// <summary>
    /// An empty file name returns E_OK without writing; the result is E_OK on every path that
    /// returns normally.
    /// </summary>
    internal Error WriteDirectivityCsv(string fileName, List<Curve> plotdata, string refName, float OffsetDeg)
    {
        //in case the user has cancelled the file dialog, nothing is written
        if (string.IsNullOrEmpty(fileName))
        {
            return Error.E_OK;
        }

        using (StreamWriter csvFile = new StreamWriter(fileName))
        {
            int row;
            List<FilterId> uiiFilters = new List<FilterId>();

            //create a list of the distinct filter ids (could be a list with uneven number)
            foreach (Curve curve in plotdata)
            {
                // Each distinct filter gets one column, and the columns are ordered by the sorted
                // filter ids.
                if (!uiiFilters.Contains(curve.GetFilter()))
                {
                    uiiFilters.Add(curve.GetFilter());
                }
            }

            // sort filters by asc!
            if (uiiFilters.Count > 0)
            {
                uiiFilters.Sort();
                // first line contains the name of the measurement file 
                csvFile.WriteLine(ResourceStrings.GetString(-782344875), refName);
                // Second line contains the number of angles in each of the curves
                csvFile.WriteLine(ResourceStrings.GetString(-782344860), plotdata[0].GetPointCount());

                //Seperator string used here
                string sep = ResourceStrings.GetString(-782344844);

                //float2d array is needed as we have to re-arange the data
                //each line is contained in a seperate list, both are combined in a string list
                List<string> colTitles;
                // The array is sized from the first curve's point count, so all curves are assumed
                // to have the same number of points.
                float[,] newArrayForExport = new float[uiiFilters.Count, plotdata[0].GetPointCount()];
                colTitles = new List<string>();
                colTitles.Add(ResourceStrings.GetString(-782344836));
                colTitles.AddRange(new string[uiiFilters.Count]);
                foreach (Curve curve in plotdata)
                {
                    double shiftindex;
                    colTitles[uiiFilters.IndexOf(curve.GetFilter()) + 1] = curve.GetLabel();
                    // Rotates the curve so that the offset angle is moved to index 0; for 360
                    // points and a 0 degree offset the shift is 360 - 360*180/360 = 180.
                    shiftindex = curve.GetPointCount() - curve.GetPointCount() * ((OffsetDeg + 180) % 360) / 360;
                    for (int col = 0; col < curve.GetPointCount(); col++)
                    {
                        // Curves that share a filter write to the same column, so the last such
                        // curve overwrites the earlier ones, including their title.
                        newArrayForExport[uiiFilters.IndexOf(curve.GetFilter()), col] = curve[((int)shiftindex + col) % curve.GetPointCount()];
                    }
                }
                //colTitle (line one) is written seperated with empty cells in between the curve names
                csvFile.Write(string.Join(sep, colTitles.ToArray()));
                csvFile.WriteLine();
                for (row = 0; row < plotdata[0].GetPointCount(); row++)
                {
                    List<string> floatValues = new List<string>();
                    // First column is the angle of the row; for 360 points, row 90 is 90 degrees.
                    floatValues.Add((360f * row / plotdata[0].GetPointCount()).ToString(ResourceStrings.GetString(-782349498)));
                    for (int col = 0; col < uiiFilters.Count; col++)
                    {
                        floatValues.Add(newArrayForExport[col, row].ToString());
                    }
                    csvFile.Write(string.Join(sep, floatValues.ToArray()));
                    csvFile.WriteLine();
                }
            }
        }
        return Error.E_OK;
    }
}
