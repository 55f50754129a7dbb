/// <summary>
/// Produces a triangle wave from -1 to 1 whose period is the sample count divided by the frequency.
/// For example, 48000 at the default 1000 gives n = 48, so index 12 has f = 0.25 and value 0, and
/// index 24 has value 1.
/// </summary>
sealed class TriangleWaveGenerator : ResultSource
{
   int m_period_samples;
   float m_frequency;
   internal TriangleWaveGenerator(int nsamples)
   {
      m_period_samples = nsamples;
      SetFrequency(1000);
   }
   internal float GetFrequency()
   {
      return m_frequency;
   }
   internal void SetFrequency(float value)
   {
      m_frequency = value;
   }
   internal override double[] GetValues(int length)
   {
      double[] buffer1 = new double[length];
      int n = (int)(m_period_samples / GetFrequency());
      for ( int i = 0; i < length; i++ )
      {
         float f = (float)(i % n) / (float)n;
         buffer1[i] = ( f > 0.5 ? 1.0 - f : f ) * 4.0 - 1.0;
      }    
      return buffer1;
   }
}
