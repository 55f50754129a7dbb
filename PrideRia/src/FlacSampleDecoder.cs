/*
 * Turns one stereo FLAC frame into interleaved sample pairs. Because it is an iterator, it reads
 * nothing and throws nothing until enumeration begins, and the final Read runs only after every
 * pair has been consumed.
 */
using FlacBox;
using PrideRia.Services;
using System.Collections.Generic;

sealed class FlacSampleDecoder : FlacSampleSource2
{
   internal override IEnumerable<int> ReadSamples(FlacBox.FlacReader aReader)
   {

         if(aReader.Read() && aReader.RecordType == FlacBox.FlacRecordType.Subframe) {       
            int[] lLeft = aReader.ReadSubframeValues();               
            if(aReader.Read() && aReader.RecordType == FlacBox.FlacRecordType.Subframe) {
               int[] lRight = aReader.ReadSubframeValues();
               
               for(int i = 0; i < lRight.Length; i++) {
                  // Each pair is the first plus the second subframe value, then the second value
                  // alone: 3 and 5 yield 8, then 5.
                  yield return lRight[i] + lLeft[i];
                  yield return lRight[i];
               }
            } else 
               throw new FlacException("No Subframe found in Flac file!");
            
            aReader.Read(); 
         } else 
            throw new FlacException("No Subframe found in Flac file!");
   }
}
