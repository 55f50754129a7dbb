/*
 * Manages microphone response files in the folder that PathUtil names. The input files are text
 * .mic files of frequency/amplitude pairs, and derived .mf32 files are built from them. Transform
 * reads a .mic file into a Shape and samples its spectrum into a one-channel Real32 Sequence. It
 * saves that sequence as a .mf32 file with the same name and returns the path. The static members
 * list, import and remove microphones by name, always treating the .mic and .mf32 files of a name
 * together.
 */
using IxvoRix;
using PrideRia.App.SFD;
using PrideRia.Services;
using System;
using System.Collections.Generic;
using System.IO;

namespace PrideRia.Domain.Audio
{
    public class Microphone
    {
        public Microphone(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Transform(int sampleCount, int sampleRate)
        {
            // Half of sampleCount; for example, 65536 samples give 32768 spectrum values in the
            // saved sequence.
            int count = sampleCount / 2;

            Shape shape = GetShape();
            // A missing .mic file, or one without a single usable line, yields a null path and
            // writes nothing.
            if (shape == null)
                return null;

            using (Sequence seq = new Sequence(FormatType.Real32, 1, count, sampleRate))
            {
                float[] fft = shape.Spectrum(count, sampleRate);
                for( int i = 0; i < count; i++)
                {
                    seq.SetValue(0, i, fft[i]);
                }
                // Folder, name and extension are joined by plain concatenation, the same way
                // GetShape, Add and Delete build their paths.
                string path = PathUtil.GetMicrophoneFolder() + Name + ".mf32";
                seq.Save(path);

                return path;
            }
        }

        Shape GetShape()
        {
            string path = PathUtil.GetMicrophoneFolder() + Name + ".mic";
            if (!File.Exists(path))
                return null;

            Shape shape = new Shape(Name);

            IEnumerable<String> linesReader = File.ReadLines(path);

            foreach (string sline in linesReader)
            {
                // Splits on every single space or tab, so "1000 2.5" gives two fields, but "1000
                // 2.5" with two spaces gives three and is skipped below.
                string[] array = sline.Split(new char[] { ' ', '\t' });

                if (array.Length == 2 && float.TryParse(array[0], out float freq) && float.TryParse(array[1], out float amp))
                {
                    // Only lines with exactly two fields that both parse as float are used, and
                    // the amplitude is stored negated. For example, "1000 2.5" adds (1000, -2.5)
                    // and "50\t-3" adds (50, 3).
                    shape.Add(freq, -amp);
                }
            }
            if (shape.Count == 0)
                return null;

            return shape;
        }

        public static List<string> GetMicrophones()
        {
            List<string> microphones = new List<string>();

            IEnumerable<string> filepaths = Directory.EnumerateFiles(PathUtil.GetMicrophoneFolder(), "*.mic");

            foreach (string filepath in filepaths)
            {
                microphones.Add(Path.GetFileNameWithoutExtension(filepath));
            }

            return microphones;
        }

        /// <summary>
        /// The name is taken from the source file without its extension. Old .mic and .mf32 files
        /// of that name are deleted first, so no stale .mf32 remains. Any exception returns false,
        /// and if the copy fails, the old files are already gone.
        /// </summary>
        public static bool Add(string micpath)
        {
            bool result = true;
            string name = Path.GetFileNameWithoutExtension(micpath);

            string folder = PathUtil.GetMicrophoneFolder();
            try
            {
                System.IO.File.Delete(folder + name + ".mic");
                System.IO.File.Delete(folder + name + ".mf32");
                System.IO.File.Copy(micpath, folder + name + ".mic");
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Removes both files of the name; File.Delete does not throw for a missing file, so false
        /// means some other IO failure.
        /// </summary>
        public static bool Delete(string name)
        {
            bool result = true;

            string folder = PathUtil.GetMicrophoneFolder();
            try
            {
                System.IO.File.Delete(folder + name + ".mic");
                System.IO.File.Delete(folder + name + ".mf32");
            }
            catch
            {
                result = false;
            }
            return result;
        }
    }
}
