/*
 * Holds two fixed sets of four float values as static tuple fields that code in the assembly can
 * read.
 */
using System;

   /// <summary>
   /// Constant curve values
   /// </summary>
   static class WeightingCurves
   {
      internal static Tuple<float, float, float, float> FirstCurve = new Tuple<float, float, float, float>(0.50f, 5.18f, 2.22f, -0.20f);

      /// <summary>
      /// Same first and last items as FirstCurve; only the second and third items differ.
      /// </summary>
      internal static Tuple<float, float, float, float> SecondCurve = new Tuple<float, float, float, float>(0.50f, 3.85f, 1.65f, -0.20f);
   }
