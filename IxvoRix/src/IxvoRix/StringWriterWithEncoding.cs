/*
 * A StringWriter whose Encoding property reports the encoding given to the constructor instead of
 * its own.
 */
using System.IO;
using System.Text;

namespace IxvoRix
{
	internal class StringWriterWithEncoding : StringWriter
	{
		private Encoding _encoding;

		public StringWriterWithEncoding(Encoding encoding) {
			_encoding = encoding;
		}

		public override Encoding Encoding {
			get { return _encoding; }
		}
	}
}
