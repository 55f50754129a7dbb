/*
 * Chooses degree-friendly tick steps for the phase y-axis, and falls back to the base layout for
 * spans below 45 or above 720 degrees.
 */
using System;
using System.Linq;

namespace IxvoRix
{
    public class YAxisPhase : YAxis
    {
        public YAxisPhase()
        {

        }


        public override void Calculate()
        {
            double delta;

            // A tiny floor keeps the span positive when Ymax equals Ymin.
            delta = Math.Max(Math.Abs(Ymax - Ymin), 1E-21);
            if ((delta < 45.0) || (delta > 720.0))
            {
                base.Calculate();
            }
            else
            {
                double majorStepMult;
                // Spans above 450 get 45/15 steps, spans above 225 get 30/10, and the rest get
                // 15/5; limits of plus and minus 187 span 374, which gives 30/10.
                majorStepMult = delta / 15.0;
                if (majorStepMult > 30.0)
                {
                    _majorStepSize = 45.0;
                    _minorStepSize = 15.0;
                }
                else
                {
                    if (majorStepMult > 15.0)
                    {
                        _majorStepSize = 30.0;
                        _minorStepSize = 10.0;
                    }
                    else
                    {
                        _majorStepSize = 15.0;
                        _minorStepSize = 5.0;
                    }
                }
                _anchor = FindAnchor(_majorStepSize);
            }
        }
    }
}
