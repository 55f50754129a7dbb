using System;
using System.Linq;

namespace PrideRia.App.Amplify
{
   /// <summary>
   /// Stores amplification data for one channel
   /// </summary>
   public class Amplification
   {
      #region ThisData

      // Amplify mode
      private bool mLinear;

      // Amplification start and end value
      private float mStart;
      private float mEnd;

      // Flag to use end volume
      private bool mUseEnd;
      #endregion


      #region Constructors

      /// <summary>
      /// Constructor
      /// </summary>
      public Amplification()
      {
      }

      #endregion

      #region Methods

      /// <summary>
      /// Property for start volume
      /// </summary>
      public float StartVolume
      {
         get
         {
            return mStart;
         }
         set
         {
            mStart = value;
         }
      }

      /// <summary>
      /// Property for end volume
      /// </summary>
      public float EndVolume
      {
         get
         {
            return mEnd;
         }
         set
         {
            mEnd = value;
         }
      }

      /// <summary>
      /// Property for end volume flag
      /// </summary>
      public bool UseEndVolume
      {
         get
         {
            return mUseEnd;
         }
         set
         {
            mUseEnd = value;
         }
      }


      /// <summary>
      /// Property for linear flag
      /// </summary>
      public bool IsLinear
      {
         get
         {
            return mLinear;
         }
         set
         {
            // Switching mode converts the stored volumes so that the gain stays the same; setting
            // the same mode again changes nothing.
            if (value != mLinear)
            {
               if (value)
               {
                  // now linear
                  StartVolume = (float)Math.Pow(10.0, StartVolume / 20.0);
                  EndVolume = (float)Math.Pow(10.0, EndVolume / 20.0);
               }
               else
               {
                  // now logarithmic
                  StartVolume = (float)(20.0f * Math.Log10(Math.Max(Math.Abs(StartVolume), float.MinValue)) );
                  EndVolume = (float)(20.0f * Math.Log10(Math.Max( Math.Abs(EndVolume), float.MinValue)) );
               }

               mLinear = value; 
            }
         }
      }



      #endregion



   }// end class
}
