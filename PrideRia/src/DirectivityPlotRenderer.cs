using System;
using System.Drawing;
using System.Collections.Generic;
using PrideRia.App.DirectivityPlot;
using System.Drawing.Drawing2D;


internal sealed class DirectivityPlotRenderer : IDisposable
{
  /* widths are derived from currently standardized scales */
  readonly double[] widths = { 1, 1.5, 2, 2.5, 3, 4, 5, 6, 8, 10 };
  readonly int[] divLines = { 4, 3, 4, 5, 3, 4, 5, 3, 4, 4 };
  readonly int[] subDivLines = { 5, 5, 5, 5, 5, 5, 5, 4, 4, 5 };
  double gridWidth, divWidth, subDivWidth, scaleStart, scaleTop, scaleBottom, refValue;
  /* bounds of values to plot */
  double minV, maxV;
  /* largest distance of a curve to its mean value */
  double maxDeviation;
  /* radius of the outer ring and range of radii available for values */
  double maxRadius, minRadius;
  /* pixels per value */
  double delta;
  /* true if the scale has been calculated */
  bool scaleValid;

  bool isDisposed;
  Font font;
  PointF center;

  Rectangle legendRect;
  int legendCols, legendRows, legendItemsCount;
  bool portrait;

  /* radius of the inner circle */
  double angleParam;


  #region Properties
  bool _autoScale;
  internal bool GetAutoScale()
  {
    return _autoScale;
  }
  internal void SetAutoScale(bool value)
  {
    _autoScale = value;
  }

  AveragingMode _levelMode;
  internal AveragingMode GetLevelMode()
  {
    return _levelMode;
  }
  internal void SetLevelMode(AveragingMode value)
  {
    _levelMode = value;
  }

  float _minScale;
  internal float GetMinScale()
  {
    return _minScale;
  }
  internal void SetMinScale(float value)
  {
    _minScale = value;
  }

  float _maxScale;
  internal float GetMaxScale()
  {
    return _maxScale;
  }
  internal void SetMaxScale(float value)
  {
    _maxScale = value;
  }

  float _rotation;
  internal float GetRotation()
  {
    return _rotation;
  }
  internal void SetRotation(float value)
  {
    _rotation = value;
  }

  bool _showLegend;
  internal bool GetShowLegend()
  {
    return _showLegend;
  }
  internal void SetShowLegend(bool value)
  {
    _showLegend = value;
  }

  bool _smooth;
  internal bool GetSmooth()
  {
    return _smooth;
  }
  internal void SetSmooth(bool value)
  {
    _smooth = value;
  }

  bool _useOffset;
  internal bool GetUseOffset()
  {
    return _useOffset;
  }
  internal void SetUseOffset(bool value)
  {
    _useOffset = value;
  }

  internal bool IsPortrait()
  {
    return portrait;
  }

  string _title;
  internal string GetTitle()
  {
    return _title;
  }
  internal void SetTitle(string value)
  {
    _title = value;
  }

  #endregion

  internal DirectivityPlotRenderer()
  {
    float fs = PrideRia.App.Settings.Settings.Instance().ReadSetting("DirPlotFontSize", 9f);

    font = new Font("Arial", fs, FontStyle.Regular);

    SetAutoScale(true);
    SetLevelMode(AveragingMode.none);
    SetMinScale(-30f);
    SetMaxScale(30f);
    SetRotation(0f);
    SetShowLegend(true);
    SetSmooth(false);
    SetUseOffset(false);

    SetTitle("dB");

    scaleValid = false;

    angleParam = PrideRia.App.Settings.Settings.Instance().ReadSetting("DirPlotAngle", 5f);
  }

  internal int GetCurveIndexAt(Point pt)
  {
    int pointIndex = -1;
    if (legendRect.IntersectsWith(new Rectangle() { Location = pt, Size = new Size(1, 1) }))
    {
      // Legend items fill column by column, so the index is column times rows plus row; cells past
      // the last item return -1.
      int c = (int)((float)(pt.X - legendRect.X) / ((float)legendRect.Width / (float)legendCols));
      int r = (int)((float)(pt.Y - legendRect.Y) / ((float)legendRect.Height / (float)legendRows));
      pointIndex = c * legendRows + r;
      if (pointIndex >= legendItemsCount)
        pointIndex = -1;
    }

    return pointIndex;
  }

  /// <summary>
  /// Draws the Directivity Plot
  /// </summary>
  /// <param name="g">Graphics</param>
  /// <param name="rectangle">Container of graph</param>
  /// <param name="curves">curves to plot</param>
  internal void Draw(Graphics g, RectangleF rectangle, List<Curve> curves)
  {
    g.SmoothingMode = SmoothingMode.HighQuality;
    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
    g.InterpolationMode = InterpolationMode.HighQualityBicubic;

    // find minimum and maximum value in all plot data
    minV = GetMinimumValue(curves);
    bool hasMin = !(double.IsInfinity(minV) || double.IsNaN(minV));
    maxV = GetMaximumValue(curves);
    bool hasMax = !(double.IsInfinity(maxV) || double.IsNaN(maxV));
    // if min and max are invalid use default values of -5, 5 and 10
    if (!hasMin && !hasMax)
    {
      minV = -5;
      maxV = 5;
      maxDeviation = 10;
    }
    // if min is invalid derive it from max
    else if (!hasMin)
    {
      minV = maxV - 10;
      maxDeviation = 10;
    }
    // if max is invalid derive it from min
    else if (!hasMax)
    {
      maxV = minV + 10;
      maxDeviation = 10;
    }
    else
      maxDeviation = GetMaximumCurveDifferenceToPole(curves);

    scaleValid = true;

    g.FillRectangle(Brushes.White, rectangle);

    // The legend is laid out first because CalculateArea subtracts its size from the plot area.
    LegendDraw(g, rectangle, curves);

    CalculateArea(g, rectangle);

    if (scaleValid)
      CalculateScale();

    DiagramAreaDraw(g);

    foreach (Curve curve in curves)
    {
      if (curve.IsEnabled())
        DrawCurve(g, curve);
    }
  }

  /// <summary>
  /// Draws one graph with its color
  /// </summary>
  /// <param name="g">graphics object of to be plotted object</param>
  /// <param name="curve">curve to draw</param>
  internal void DrawCurve(Graphics g, Curve curve)
  {
    // check whether curve is in scale
    double rVal = refValue;
    // In averaging mode each curve is plotted relative to its own mean, so the reference differs
    // per curve.
    if (GetLevelMode() == AveragingMode.avg)
      rVal = curve.GetMean() + scaleBottom;

    // Curves lying wholly outside the visible range are skipped.
    if (curve.GetMaxLevel() < rVal || curve.GetMinLevel() > rVal + gridWidth)
      return;

    // transform values to coordinates
    double phi;
    double arg = 2.0 * Math.PI / curve.GetPointCount();
    // Angle 0 is placed at 90 degrees in screen coordinates, shifted by the user rotation in
    // degrees.
    phi = Math.PI / 2.0 + Math.PI * GetRotation() / 180.0;
    float val;
    PointF[] points = new PointF[curve.GetPointCount()];
    for (int i = 0; i < curve.GetPointCount(); i++)
    {
      // With offset enabled the curve is rotated so its maximum point comes first.
      int offset = GetUseOffset() ? curve.GetMaxIndex() : 0;
      val = curve[(i + offset) % curve.GetPointCount()] - (float)rVal;
      if (float.IsNaN(val))
        val = (float)scaleBottom;
      points[i] = TransformValueToYCoordinate(val, phi);
      phi += arg;
    }

    float tension = PrideRia.App.Settings.Settings.Instance().ReadSetting("DirPlotCurveTension", 0.5f);
    if (!GetSmooth())
      tension = 0.0f;

    using (GraphicsPath path = new GraphicsPath())
    {
      path.AddClosedCurve(points, tension);
      using (Pen pen = new Pen(curve.GetColor(), 2))
      {
        pen.LineJoin = LineJoin.Round;
        g.DrawPath(pen, path);
      }
    }
  }

  /// <summary>
  /// Transforms a specified value to a coordinate relative to the center
  /// </summary>
  /// <param name="value">value to transform</param>
  /// <param name="angle">angle to transform to</param>
  /// <returns>an absolute coordinate</returns>
  PointF TransformValueToYCoordinate(double value, double angle)
  {
    double pxValue = delta * value + angleParam;

    // Radii are clamped between the inner circle and the outer ring so out-of-range values stay on
    // the plot.
    pxValue = Math.Min(pxValue, maxRadius);

    pxValue = Math.Max(pxValue, angleParam);

    double x = pxValue * Math.Cos(angle);
    double y = pxValue * Math.Sin(angle);

    return new PointF((float)(x + center.X), (float)(y + center.Y));
  }

  /// <summary>
  /// Draws the diagrams legend to the specific Graphics object
  /// </summary>
  /// <param name="g">Graphics object for drawing</param>
  /// <param name="rectangle">Container rectangle</param>
  void LegendDraw(Graphics g, RectangleF rectangle, List<Curve> curves)
  {
    int frameWidth = 0;
    int frameHeight = 0;
    int col2 = 0;

    legendRect = Rectangle.Empty;

    if (GetShowLegend())
    {
      legendItemsCount = 0;
      float longestWidth = 0f;
      float longestHeight = 0f;
      foreach (Curve curve in curves)
      {
        if (curve.IsEnabled())
        {
          legendItemsCount++;
          SizeF strSize = g.MeasureString(curve.GetLabel(), font);
          longestWidth = Math.Max(longestWidth, strSize.Width);
          longestHeight = Math.Max(longestHeight, strSize.Height);
        }
      }

      // draw legend
      if (legendItemsCount > 0)
      {
        int stepX = 0;
        int stepY = 0;
        portrait = rectangle.Height > rectangle.Width;
        if (portrait) // legend below the plot
        {
          // calculate rows and cols such, that 0.9 * rectWidth is filled with legend
          legendCols = 0;
          legendRows = 0;
          // Rows are added until the columns fit in 90 percent of the width or only one column
          // remains.
          do
          {
            legendRows++;
            // number of possible columns
            legendCols = (int)Math.Ceiling((float)legendItemsCount / (float)legendRows);
            frameWidth = (int)(legendCols * longestWidth * 1.5);
          } while (legendCols > 1 && frameWidth > (int)(0.9 * rectangle.Width));

          // steps in x and y direction to fill legend table
          stepX = (int)Math.Round((float)frameWidth / (float)legendCols);
          stepY = (int)(longestHeight * 1.5);
          frameHeight = legendRows * stepY;
          frameWidth += 10;

          // size of frame (== rectangle) to draw legend
          col2 = (int)(2 * g.MeasureString("0", font).Width);
          int frameWidthLeft = (int)(rectangle.Width - frameWidth) / 2;
          int frameHeightTop = (int)(rectangle.Height - frameHeight - col2);
          legendRect = new Rectangle(frameWidthLeft, frameHeightTop, frameWidth, frameHeight);
        }
        else // legend beside the plot
        {
          // calculate rows and cols such, that 0.9 * rectHeight is filled with legend
          legendCols = 0;
          legendRows = 0;
          // Columns are added until the rows fit in 90 percent of the height or only one row
          // remains.
          do
          {
            legendCols++;
            legendRows = (int)Math.Ceiling((float)legendItemsCount / (float)legendCols);
            frameHeight = (int)(legendRows * longestHeight * 1.5);
          } while (legendRows > 1 && frameHeight > (int)(0.9 * rectangle.Height));

          // steps in x and y direction to fill legend table
          stepY = (int)Math.Round((float)frameHeight / (float)legendRows);
          stepX = (int)(longestWidth + 30);
          frameWidth = legendCols * stepX;

          // size of frame (== rectangle) to draw legend
          col2 = (int)(2 * g.MeasureString("0", font).Width);
          int frameWidthLeft = (int)(rectangle.Width - frameWidth - col2);
          int frameHeightTop = (int)(rectangle.Height - frameHeight) / 2;
          legendRect = new Rectangle(frameWidthLeft, frameHeightTop, frameWidth, frameHeight);
        }

        if (portrait)
        {
          // center the legend in the space below the plot
          float height = rectangle.Height - rectangle.Width;
          if (height > legendRect.Height)
          {
            legendRect.Y = (int)(rectangle.Width + (height - legendRect.Height) / 2);
          }
        }
        else
        {
          // center the legend in the space beside the plot
          float width = rectangle.Width - rectangle.Height;
          if (width > legendRect.Width)
          {
            legendRect.X = (int)(rectangle.Height + (width - legendRect.Width) / 2);
          }
        }

        g.DrawRectangle(Pens.Black, legendRect);

        int x = 0;
        int y = 0;
        foreach (Curve curve in curves)
        {
          if (curve.IsEnabled())
          {
            // colored line to legend
            SizeF textSize = g.MeasureString(curve.GetLabel(), font);
            int xLeft = legendRect.X + x * stepX + 10;
            int yTop = legendRect.Y + y * stepY + 3;
            using (Pen pen = new Pen(curve.GetColor(), 3))
            {
              int tmp = (int)(yTop + textSize.Height / 2 - 1);
              g.DrawLine(pen, xLeft, tmp, xLeft + 10, tmp);
            }

            g.DrawString(curve.GetLabel(), font, Brushes.Black, xLeft + 15, yTop);

            if (++y == legendRows)
            {
              y = 0;
              ++x;
            }
          }
        }
      } // else: no legend items - no legend
    } // if: no legend
  }

  /// <summary>
  /// Calculates center and radii of the diagram area
  /// </summary>
  /// <param name="g">Graphics object used for measuring</param>
  /// <param name="rectangle">Container where graph will be drawn</param>
  void CalculateArea(Graphics g, RectangleF rectangle)
  {
    // A margin of ten digit widths is reserved for the angle labels around the ring.
    float plotWidth = -(10 * g.MeasureString("0", font).Width);
    if (portrait)
    {
      plotWidth += Math.Min(rectangle.Width, rectangle.Height - legendRect.Height);
      center = new PointF(rectangle.Width / 2, (rectangle.Height - legendRect.Height) / 2);
    }
    else
    {
      plotWidth += Math.Min(rectangle.Width - legendRect.Width, rectangle.Height);
      center = new PointF((rectangle.Width - legendRect.Width) / 2, rectangle.Height / 2);
    }

    maxRadius = plotWidth / 2; // radius of the outer ring
    minRadius = maxRadius - angleParam; // range of radii for values
  }

  /// <summary>
  /// Draws the Area on which the diagram is printed
  /// </summary>
  /// <param name="g">Graphics object target to draw</param>
  void DiagramAreaDraw(Graphics g)
  {
    using (Pen boldPen = new Pen(Color.Black, 2))
    using (Pen grayPen = new Pen(Color.Gray, 1))
    {
      int lines = 12;

      // draw lines through the center (15° steps)
      for (int i = 0; i < lines; i++)
      {
        double angle = i * Math.PI / lines;
        int x1 = (int)Math.Round(center.X + maxRadius * Math.Cos(angle));
        int y1 = (int)Math.Round(center.Y + maxRadius * Math.Sin(angle));
        int x2 = (int)Math.Round(center.X - maxRadius * Math.Cos(angle));
        int y2 = (int)Math.Round(center.Y - maxRadius * Math.Sin(angle));
        if (i % 6 == 0)
          g.DrawLine(boldPen, x1, y1, x2, y2);
        else
          g.DrawLine(grayPen, x1, y1, x2, y2);
      }

      // outer ring
      PointF pt = new PointF((float)(center.X - maxRadius), (float)(center.Y - maxRadius));
      RectangleF r = new RectangleF(pt, new SizeF((float)(2.0 * maxRadius), (float)(2.0 * maxRadius)));
      g.DrawEllipse(boldPen, r);

      // angle labels every 30°
      for (int i = 0; i < 2 * lines; i += 2)
      {
        double gamma = i * Math.PI / lines + Math.PI / 2.0;
        double radius = maxRadius + g.MeasureString(ResourceStrings.GetString(-782345214), font).Width / 2;
        // Labels count down to negative angles in the first half and up from 180 in the second,
        // e.g. i = 4 gives -60 and i = 16 gives 120.
        int deg = i < lines ? -i * 180 / lines : 360 - i * 180 / lines;
        string text = string.Format(ResourceStrings.GetString(-782345207), deg);
        SizeF measureString = g.MeasureString(text, font);
        if (deg == 0 || deg == 180)
        {
          text = string.Format(ResourceStrings.GetString(-782345188), deg);
          measureString = g.MeasureString(text, font);
          text += ResourceStrings.GetString(-782345182);
        }
        int iPointX = (int)Math.Round(center.X + radius * Math.Cos(gamma) - measureString.Width / 2);
        int iPointY = (int)Math.Round(center.Y - radius * Math.Sin(gamma) - measureString.Height / 2);
        g.DrawString(text, font, Brushes.Black, iPointX, iPointY);
      }

      // draw scale only if it is valid
      if (scaleValid)
      {
        // small ticks on the axes
        double v = scaleTop;
        // Ticks are placed every sub-division from the top down to the bottom of the scale.
        while (v > scaleBottom)
        {
          v -= subDivWidth;
          float tick = (float)((v - scaleBottom) * delta + angleParam);
          g.DrawLine(grayPen, center.X - 3, center.Y + tick, center.X + 3, center.Y + tick);
          g.DrawLine(grayPen, center.X - 3, center.Y - tick, center.X + 3, center.Y - tick);
          g.DrawLine(grayPen, center.X + tick, center.Y - 3, center.X + tick, center.Y + 3);
          g.DrawLine(grayPen, center.X - tick, center.Y - 3, center.X - tick, center.Y + 3);
        }

        // label of the outer ring
        string text = GetFormattedValue(scaleTop) + " " + GetTitle();
        SizeF strLength = g.MeasureString(text, font);
        PointF textPt = new PointF((float)(center.X - strLength.Width / 2), (float)(center.Y - maxRadius - strLength.Height / 2));
        g.FillRectangle(Brushes.White, new RectangleF(textPt, strLength));
        g.DrawString(text, font, Brushes.Black, textPt);

        // ring of the average level
        if (GetLevelMode() == AveragingMode.avg)
        {
          float w = (float)((0.0 - scaleBottom) * delta + angleParam);
          pt = new PointF(center.X - w, center.Y - w);
          r = new RectangleF(pt, new SizeF(2 * w, 2 * w));
          g.DrawEllipse(boldPen, r);
        }

        // draw gray circles
        double level = scaleTop;
        // The 1.1 factor stops a ring from being drawn at or just above the inner circle through
        // rounding.
        while (level >= scaleBottom + 1.1 * divWidth)
        {
          level -= divWidth;
          float radius = (float)((level - scaleBottom) * delta + angleParam);
          pt = new PointF(center.X - radius, center.Y - radius);
          r = new RectangleF(pt, new SizeF(2 * radius, 2 * radius));
          g.DrawEllipse(grayPen, r);
          text = GetFormattedValue(level);
          SizeF strSize = g.MeasureString(text, font);
          textPt = new PointF(center.X - strSize.Width / 2, center.Y - radius - strSize.Height / 2);
          g.FillRectangle(Brushes.White, new RectangleF(textPt, strSize));
          g.DrawString(text, font, Brushes.Black, textPt);
        }

        // inner circle
        r = new RectangleF((float)(center.X - angleParam), (float)(center.Y - angleParam), (float)(2.0 * angleParam), (float)(2.0 * angleParam));
        g.FillEllipse(Brushes.White, r);
        g.DrawEllipse(grayPen, r);
      }
    }
  }

  /// <summary>
  /// Builds the string for adjustment of axis format 
  /// </summary>
  /// <param name="val">value to be formatted</param>
  /// <returns>formatted value</returns>
  string GetFormattedValue(double val)
  {
    string ret = ResourceStrings.GetString(-782345166);
    int precision = 0;
    // Decimal places follow the size of a division; for a width of 0.5 the log is about -0.3,
    // giving 2 decimals.
    double rounded = Math.Log10(divWidth);
    if (Math.Abs(rounded) > 2.0)
    {
      ret = ResourceStrings.GetString(-782345150);
      if (rounded < 0)
      {
        precision = (int)Math.Min(12, Math.Abs(rounded) + 2);
        val = Math.Round(val, precision);
      }
    }
    else
    {
      if (rounded < -1.0) precision = 3;
      else if (rounded < 0) precision = 2;
      else if (rounded < 1.0) precision = 1;
      val = Math.Round(val, precision);
    }

    return string.Format(ret, val);
  }

  /// <summary>
  /// Tries to find maximum from valid float number in all data columns
  /// </summary>
  /// <returns>maximum float value</returns>
  float GetMaximumValue(List<Curve> curves)
  {
    float mx = float.NegativeInfinity;

    foreach (Curve curve in curves)
      if (curve.IsEnabled() && curve.GetMaxLevel() > mx)
        mx = curve.GetMaxLevel();

    return mx;
  }

  /// <summary>
  /// Tries to find minimum from valid float numbers in all data columns
  /// </summary>
  /// <returns>minimum float value</returns>
  float GetMinimumValue(List<Curve> curves)
  {
    float mx = float.PositiveInfinity;

    foreach (Curve curve in curves)
      if (curve.IsEnabled() && curve.GetMinLevel() < mx)
        mx = curve.GetMinLevel();

    return mx;
  }

  /// <summary>
  /// Calculates the maximum distance of a curve to its mean value
  /// </summary>
  /// <returns>maximum distance of a curve to its mean value</returns>
  float GetMaximumCurveDifferenceToPole(List<Curve> curves)
  {
    float mx = 0.0f;

    foreach (Curve curve in curves)
    {
      // The distance is computed for every curve but counts only for enabled ones.
      float distance = Math.Max(Math.Abs(curve.GetMaxLevel() - curve.GetMean()), Math.Abs(curve.GetMean() - curve.GetMinLevel()));
      if (curve.IsEnabled() && (distance > mx))
      {
        mx = distance;
      }
    }
    return mx;
  }

  /// <summary>
  /// Calculates the grid width between all grid lines, depending on max and min values of curves
  /// </summary>
  void CalculateScale()
  {
    // The small floor keeps Log10 finite when all values are equal.
    double diff = Math.Max(Math.Abs(maxV - minV), 0.000001);
    if (GetLevelMode() == AveragingMode.avg)
      diff = Math.Max(Math.Abs(2 * maxDeviation), 0.000001);

    if (!GetAutoScale())
      diff = GetMaxScale() - GetMinScale();

    // The span is normalised to between 1 and 10; e.g. a span of 37 gives pow 10 and picks width
    // 4, so the grid is 40 split into 4 divisions of 10.
    double pow = Math.Pow(10, Math.Floor(Math.Log10(diff)));
    int i = 0;
    while (widths[i] < diff / pow)
    {
      i++;
    }
    gridWidth = widths[i] * pow;

    divWidth = gridWidth / divLines[i];

    subDivWidth = divWidth / subDivLines[i];

    if (GetAutoScale())
    {
      scaleStart = DetermineBOLScaleStart(minV, maxV, divWidth);
      scaleTop = scaleStart;
      // The top is raised in division steps until it reaches the maximum value.
      while (scaleTop < maxV)
        scaleTop += divWidth;
      scaleBottom = scaleTop - gridWidth;
    }
    else
    {
      scaleStart = GetMinScale();
      scaleBottom = GetMinScale();
      scaleTop = GetMaxScale();
    }

    gridWidth = scaleTop - scaleBottom;
    // Pixels per unit are chosen so the full grid fills the radius between the inner circle and
    // the outer ring.
    delta = minRadius / gridWidth;
    refValue = scaleBottom;

    if (GetLevelMode() == AveragingMode.max)
    {
      if (GetAutoScale())
      {
        // In max mode the scale is labelled relative to the maximum, so the top reads 0.
        scaleTop = 0.0;
        scaleBottom = -gridWidth;
        refValue = maxV - gridWidth;
        return;
      }
      refValue = maxV + scaleBottom;
      return;
    }

    if (GetAutoScale() && GetLevelMode() == AveragingMode.avg)
    {
      scaleTop = gridWidth / 2.0;
      scaleBottom = -gridWidth / 2.0;
      // The symmetric scale is shrunk by whole divisions while it still exceeds the largest
      // deviation by more than one division.
      while (scaleTop > maxDeviation + divWidth)
      {
        scaleTop -= divWidth;
        scaleBottom -= divWidth;
      }
    }
  }

  /// <summary>
  /// Calculates the start of the scale
  /// </summary>
  /// <param name="sMin"></param>
  /// <param name="sMax"></param>
  /// <param name="step"></param>
  /// <returns></returns>
  double DetermineBOLScaleStart(double sMin, double sMax, double step)
  {
    double ret = 0.0;
    // If the range spans zero, the start is aligned to a multiple of the step counted down from
    // zero; otherwise it is the first multiple above the minimum.
    if (sMax >= 0.0 && sMin <= 0.0)
    {
      for (; ret >= sMin; ret -= step) ; ret += step;
    }
    else
      ret = (Math.Floor(sMin / step) + 1) * step;

    return ret;
  }

  /// <summary>
  /// Dispose object to free up space after use
  /// </summary>
  /// <param name="disposing">true for free up</param>
  protected void Dispose(bool disposing)
  {
    if (isDisposed == false)
      if (disposing)
        if (font != null)
          font.Dispose();
    isDisposed = true;
  }

  #region IDisposable Members

  public void Dispose()
  {
    this.Dispose(true);
    GC.SuppressFinalize(this);
  }

  #endregion
}
