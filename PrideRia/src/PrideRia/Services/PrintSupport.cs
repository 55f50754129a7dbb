/*
 * Draws text aligned against an x coordinate on a GDI+ Graphics surface and pads strings with
 * spaces to a fixed length. PrintAlign gets the width it offsets by from MeasureStringWidth, which
 * measures through a character-range region; the fill helpers return the input unchanged when it
 * is already at least MaxLen long.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace PrideRia.Services
{
    public static class PrintSupport
    {
        public static void PrintAlign(Graphics g, Font f, Brush b, string text, float x, float y, AlignType align)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            //Use String Measure Instead
            float size = g.MeasureString(text, f, new PointF(0, 0), StringFormat.GenericTypographic).Width;
            // The alignment offset uses this character-range width, replacing the MeasureString
            // result from the line above.
            size = MeasureStringWidth(g, f, text);
            switch (align)
            {
                case AlignType.Right:
                    // Right alignment ends the text at x: with x = 200 and a width of 50 the
                    // string starts at 150.
                    g.DrawString(text, f, b, x - size, y);
                    break;
                case AlignType.Left:
                    g.DrawString(text, f, b, x, y);
                    break;
                case AlignType.Middle:
                    // Middle alignment centers the text on x: a width of 50 at x = 200 starts at
                    // 175. Any other AlignType value draws nothing.
                    g.DrawString(text, f, b, x - size / 2, y);
                    break;
            }
        }
        public static float MeasureStringHeight(Graphics g, Font f, string text)
        {
            StringFormat stringFormat = new StringFormat();
            RectangleF layoutRect = new RectangleF(0.0F, 0.0F, 1000.0F, 1000.0F);
            CharacterRange[] characterRanges = { new CharacterRange(0, text.Length) };
            stringFormat.SetMeasurableCharacterRanges(characterRanges);
            // A single range spanning the whole text yields a single region, so index 0 holds the
            // bounds of all of it.
            Region[] stringRegions = g.MeasureCharacterRanges(text, f, layoutRect, stringFormat);
            layoutRect = stringRegions[0].GetBounds(g);
            return layoutRect.Height;
        }

        public static float MeasureStringWidth(Graphics g, Font f, string text)
        {
            StringFormat stringFormat = new StringFormat();
            RectangleF layoutRect = new RectangleF(0.0F, 0.0F, 1000.0F, 1000.0F);
            CharacterRange[] characterRanges = { new CharacterRange(0, text.Length) };
            stringFormat.SetMeasurableCharacterRanges(characterRanges);
            Region[] stringRegions = g.MeasureCharacterRanges(text, f, layoutRect, stringFormat);
            layoutRect = stringRegions[0].GetBounds(g);
            return layoutRect.Width;
        }

        public static string RFill(string MyStr, short MaxLen)
        {
            string ret = MyStr;
            try
            {
                // Padding only happens when MyStr is shorter than MaxLen: "ab" with MaxLen 5
                // becomes "ab   ". A null MyStr throws here, goes to the handler, and null is
                // returned.
                if (MaxLen - MyStr.Length > 0)
                    ret = MyStr + new string(' ', MaxLen - MyStr.Length);
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return ret;
        }

        public static string LFill(string MyStr, short MaxLen)
        {
            string ret = MyStr;
            try
            {
                // Same rule with the spaces in front: "ab" with MaxLen 5 becomes "   ab".
                if (MaxLen - MyStr.Length > 0)
                    ret = new string(' ', MaxLen - MyStr.Length) + MyStr;
            }
            catch (Exception e)
            {
                ExceptionHandler.HandleException(e);
            }
            return ret;
        }
    }
}
