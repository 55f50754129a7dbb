using System;
using System.Drawing;

/// <summary>
///     Represents a Color in hue, saturation, and lightness values.
/// </summary>

internal sealed class HslColor {
    private double hue = 1;
    private double saturation = 1;
    private double brightness = 1;

    /// <summary>
    ///     Constructs a HSL Color using default values (1,1,1).
    /// </summary>
    public HslColor()
    {
    }

    /// <summary>
    ///     Constructs a HSL Color out of a System RGB color.
    /// </summary>
    /// <param name="strBaseColor">RGB Color to convert.</param>
    public HslColor(System.Drawing.Color strBaseColor)
    {
        this.SetFromRgb(strBaseColor.R, strBaseColor.G, strBaseColor.B);
    }

    /// <summary>
    ///     Constructs a HSL Color out of red, green and blue values.
    /// </summary>
    /// <param name="intRed">Red value.</param>
    /// <param name="intGreen">Green value.</param>
    /// <param name="intBlue">Blue value.</param>
    public HslColor(int intRed, int intGreen, int intBlue)
    {
        this.SetFromRgb(intRed, intGreen, intBlue);
    }
    /// <summary>
    ///     Constructor for the HSL class.
    /// </summary>
    /// <param name="strHue">Hue. Integral between 0 and 1.</param>
    /// <param name="strSaturation">Saturation. Integral between 0 and 1.</param>
    /// <param name="strLightness">Lightness. Integral between 0 and 1.</param>
    public HslColor(double strHue, double strSaturation, double strLightness)
    {
        // Each setter clamps into [0, 1], so out-of-range input is stored as 0 or 1 rather than
        // rejected.
        this.SetHue(strHue);
        this.SetSaturation(strSaturation);
        this.SetBrightness(strLightness);
    }

    public double Hue()
    {
        return hue;
    }
    public void SetHue(double dblHue)
    {
        hue = this.Clamp(dblHue / 1);
    }

    public double Saturation()
    {
        return saturation;
    }
    public void SetSaturation(double dblSaturation)
    {
        saturation = this.Clamp(dblSaturation / 1);
    }
    public double Brightness()
    {
        return brightness;
    }
    public void SetBrightness(double dblLightness)
    {
        brightness = this.Clamp(dblLightness / 1);
    }

    /// <summary>
    /// Keeps every stored component within [0, 1]; values below 0 become 0 and values above 1
    /// become 1.
    /// </summary>
    private double Clamp(double strValue)
    {
        if (strValue < 0) {
            strValue = 0;
        } else {
            if (strValue > 1) {
                strValue = 1;
            }
        }
        return strValue;
    }
    /// <summary>
    ///     Returns HSL values in one string.
    /// </summary>
    public override string ToString()
    {
        return string.Format(ResourceStrings.GetString(-782244032), this.Hue(), this.Saturation(), this.Brightness());
    }
    /// <summary>
    ///     Returns the RGB values of this color in one string.
    /// </summary>
    public string ToRgbString()
    {

        // Goes through the implicit HSL to RGB operator, so the printed values are rounded 0-255
        // channels.
        System.Drawing.Color xClrResult = (System.Drawing.Color)this;

        return string.Format(ResourceStrings.GetString(-782243979), xClrResult.R, xClrResult.G, xClrResult.B);
    }
    /// <summary>
    ///     HSL to RGB Color Converter.
    /// </summary>
    /// <param name="hslColor">HSL Color.</param>
    /// <returns>Color structure, RGB representation of HSL Color.</returns>
    public static implicit operator System.Drawing.Color(HslColor hslColor)
    {
        double dblRed = 0;
        double dblGreen = 0;
        double dblBlue = 0;

        // Zero lightness is black whatever the hue and saturation, so the channels stay 0.
        if (hslColor.brightness != 0) {
            // With no saturation the colour is a grey whose three channels all equal the
            // lightness.
            if (hslColor.saturation == 0) {
                dblRed = hslColor.brightness;
                dblGreen = hslColor.brightness;
                dblBlue = hslColor.brightness;
            } else {
                double dblTemp1 = CalculateTemp1(hslColor);
                double dblTemp2 = (2 * hslColor.brightness) - dblTemp1;

                // Red, green and blue sample the hue offset by +1/3, 0 and -1/3 of a turn, so an
                // offset may leave [0, 1] before NormalizeHue wraps it.
                dblRed = HueToRgb(dblTemp2, dblTemp1, hslColor.hue + (1d / 3d));
                dblGreen = HueToRgb(dblTemp2, dblTemp1, hslColor.hue);
                dblBlue = HueToRgb(dblTemp2, dblTemp1, hslColor.hue - (1d / 3d));
            }
        }

        // Convert.ToInt32 rounds half to even, so 0.5 lightness gives 127.5, which becomes 128.
        return System.Drawing.Color.FromArgb((System.Convert.ToInt32(255 * dblRed)), (System.Convert.ToInt32(255 * dblGreen)), (System.Convert.ToInt32(255 * dblBlue)));
    }
    /// <summary>
    ///     Calculates RGB values for each HSL value used in the HSL -> RGB conversion.
    /// </summary>
    private static double HueToRgb(double dblValue1, double dblValue2, double dblHue)
    {
        dblHue = NormalizeHue(dblHue);

        // Piecewise ramp over sixths of the hue circle: rising below 1/6, flat at dblValue2 up to
        // 1/2, falling until 2/3, then flat at dblValue1.
        if ((dblHue * 6) < 1) {
            return (dblValue1 + ((dblValue2 - dblValue1) * 6 * dblHue));
        }
        if ((dblHue * 2) < 1) {
            return dblValue2;
        }
        if ((dblHue * 3) < 2) {
            return (dblValue1 + ((dblValue2 - dblValue1) * ((2d / 3d) - dblHue) * 6));
        }

        return dblValue1;
    }
    /// <summary>
    ///     Brings a hue value back into the range used in the HSL -> RGB conversion.
    /// </summary>
    private static double NormalizeHue(double dblValue)
    {
        // One wrap is enough because hue is clamped to [0, 1] and offset by at most 1/3; for
        // example -0.2 becomes 0.8.
        if (dblValue < 0) {
            dblValue++;
        } else {
            if (dblValue > 1) {
                dblValue--;
            }
        }
        return dblValue;
    }
    /// <summary>
    ///     Calculates RGB values for each HSL value used in the HSL -> RGB conversion.
    /// </summary>
    private static double CalculateTemp1(HslColor hslColor)
    {
        double dblTemp1;
        // This is the upper channel level; for lightness 0.25 and saturation 1 it is 0.25 * 2 =
        // 0.5.
        if (hslColor.brightness < 0.5) {
            dblTemp1 = hslColor.brightness * (1 + hslColor.saturation);
        } else {
            dblTemp1 = (hslColor.brightness + hslColor.saturation) - (hslColor.brightness * hslColor.saturation);
        }

        return dblTemp1;
    }

    /// <summary>
    ///     RGB to HSL Color Converter.
    /// </summary>
    /// <param name="rgbColor"> RGB Color. </param>
    /// <returns> HSLColor structure, HSL representation of RGB Color.</returns>
    public static implicit operator HslColor(System.Drawing.Color rgbColor)
    {
        HslColor hslColor = new HslColor();
        // GetHue returns degrees from 0 to 360, so it is divided by 360 to match the 0 to 1 hue
        // scale.
        hslColor.hue = rgbColor.GetHue() / 360d; // h
        // GetBrightness returns the HSL lightness, which is stored in the brightness field.
        hslColor.brightness = rgbColor.GetBrightness();    // l
        hslColor.saturation = rgbColor.GetSaturation();    // s
        return hslColor;
    }
    /// <summary>
    ///     Sets this HSL Color from red, green and blue values.
    /// </summary>
    /// <param name="intRed">Red value.</param>
    /// <param name="intGreen">Green value.</param>
    /// <param name="intBlue">Blue value.</param>
    public void SetFromRgb(int intRed, int intGreen, int intBlue)
    {
        // Color.FromArgb throws for a channel outside 0-255, so bad input fails here before any
        // field is changed.
        HslColor hslColorValue = System.Drawing.Color.FromArgb(intRed, intGreen, intBlue);
        hue = hslColorValue.hue;
        saturation = hslColorValue.saturation;
        brightness = hslColorValue.brightness;
    }
}
