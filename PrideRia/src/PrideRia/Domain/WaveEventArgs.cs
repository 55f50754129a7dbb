/*
 * Event arguments that carry a single file name, given in the constructor and still settable
 * afterwards.
 */
using System;
using System.Xml.Serialization;

namespace PrideRia.Domain
{
    public class WaveEventArgs : EventArgs
    {
        public WaveEventArgs(string fileName)
        {
            FileName = fileName;
        }
        public string FileName { get; set; }
    }
}
