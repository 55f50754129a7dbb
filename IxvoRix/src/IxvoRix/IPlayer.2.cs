using System;
using System.IO;
using System.Runtime.InteropServices;
using AsioBuffersHandle = System.IntPtr;
using System.Collections.Concurrent;

namespace IxvoRix
{
    /// <summary>
	///This interface is used my MaxPlayer and CMPPlayer to provide a way to considerd them both as players for different AudioSources.
	///Each single player will have one soundcard, and each single soundcard will have one player.
	///However, MaxPlayer can have many BufferSources if he has enough outputs.
	///CMPPlayer will only have one output.
	/// <seealso cref="MaxPlayer"/>
	/// <seealso cref="CMPPlayer"/>
	///</summary>
	public interface IPlayer
    {
        /// <summary>
        ///The close method is used to close the player
        ///File handles are closed and memory is freed
        /// </summary>
        void Close();
        /// <summary>
        ///The id is used in MaxID and CmpID
        ///</summary>
        string Id { get; set; }
        /// <summary>
        ///Name of the sound card(adapter name)
        ///</summary>
        string Adapter { get; }
        /// <summary>
        ///Returns the number of output channels on the sound card
        ///</summary>
        short MaxChannels { get; }
        /// <summary>
        /// Software gain applied by the player.
        /// </summary>
        float SoftwareVolume { get; set; }

        /// <summary>
        /// U1 marshals the result as a one-byte bool for the native side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool Test(short channels, int rate, AudioFile.FormatType format);
        /// <summary>
        ///Calls the MaxPlayer equivalent of Test to find a suitable format in the following order:
        ///-The specified format
        ///-A float format (prefering double)
        ///-An integer format (prefering <=24 bit)
        /// </summary>
        AudioFile.FormatType GetDefaultFormat(AudioFile.FormatType defaultFormat);
        /// <summary>
        ///Calls the MaxPlayer equivalent of Test to find a suitable format in the following order:
        ///-A float format (prefering double)
        ///-An integer format (prefering >24 bit)
        /// </summary>
        AudioFile.FormatType GetBestFormat(int sampleRate, short channels);
        /// <summary>
        ///call LoopPlayStart, by default not active
        ///</summary>
        short LoopPlayStart(Sequence pSeq, Sequence fader);
        /// <summary>
        ///Call LoopPlayStop
        /// </summary>
        short LoopPlayStop();
        /// <summary>
        ///void to get time
        /// </summary>
        void MeasurePlaybackPosition(ulong deviceTime);
    };
}
