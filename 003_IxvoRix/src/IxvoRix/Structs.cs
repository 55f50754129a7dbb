using System.Runtime.InteropServices.ComTypes;

namespace IxvoRix
{
	/// <summary>
	///ID of built in filters, those starting with Octave is used for octave and fractional octave analysis
	///those starting with Terts are used for energy reduced tertz analysis, and those starting with All
	///are used for multoriband analysis
	///</summary>
	public enum FilterId : int
	{
		/// <summary>
		/// Members after an explicit value continue counting from it. For example, Terts12 is 11,
		/// Terts16 is 12, Terts32 is 15 and AllPass is 44.
		/// </summary>
		Octave16,
		/// <summary>
		/// MinOctave, Demo and MaxOctave are aliases. They equal Octave31, Octave2k and Octave16k
		/// and add no new ids.
		/// </summary>
		MinOctave = 1,
		Octave31 = 1,
		Octave63,
		Octave125,
		Octave250,
		Octave500,
		Octave1k,
		Octave2k,
		Demo = 7,
		Octave4k,
		Octave8k,
		Octave16k,
		MaxOctave = 10,
		MaxSV = 10,
		Terts12,
		Terts16,
		MinTerts = 14,
		Terts32,
		Terts160 = 22,
		Terts500 = 27,
		Terts1k = 30,
		Terts2k = 33,
		Terts8k = 39,
		Terts16k = 42,
		/// <summary>
		/// MaxTerts is one past Terts16k, so it holds a value of its own.
		/// </summary>
		MaxTerts = 43,
		AllPass,
		WideBand,
		AWeighted,
		CWeighted,
		ZWeighted,
		/// <summary>
		/// IdCount is one past the last id, which is 49.
		/// </summary>
		IdCount
	};

	///<summary>
	///This is used as a way to identify the bitformat of the audio data when working with WaveFileDef
	///</summary>
	public enum FormatType : int
	{
		FORMAT_X16, //16 bit integer
		FORMAT_X24, // 24 bit integer total 3 bytes/ 1 sample
		FORMAT_X24B, //24 bit integer total 4bytes/ 1 sample
		FORMAT_X32, //32 bit integer in real life this is 31
		FORMAT_F32, //32 bit float
		FORMAT_F64, //64 bit floats
		FORMAT_UNKNOWN //Unknown format
	};
}
