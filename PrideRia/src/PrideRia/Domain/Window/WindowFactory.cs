/*
 * Maps a WindowType to a concrete Window subclass and passes size and sample rate through
 * unchanged. When size is positive, the Window base constructor precomputes the weights along with
 * NENBW and ENBW; at the default of zero, Apply computes each weight as it goes.
 */
namespace PrideRia.Domain.Window
{
    public static class WindowFactory
    {
        public static Window MakeWindow(WindowType window, int size=0, int fs=0)
        {
            Window w = null;

            switch (window)
            {
                case WindowType.rectangular:
                    w = new RectangularWindow(size, fs);
                    break;
                case WindowType.hanning:
                    w = new HannWindow(size, fs);
                    break;
                case WindowType.hamming:
                    w = new HammingWindow(size, fs);
                    break;
                case WindowType.blackman:
                    w = new BlackmanWindow(size, fs);
                    break;
                case WindowType.blackmanHarris:
                    w = new BlackmanHarrisWindow(size, fs);
                    break;
                case WindowType.hft116d:
                    w = new FlatTopWindow(size, fs);
                    break;
                // Values not listed above fall back to a rectangular window, so this method never
                // returns null.
                default:
                    w = new RectangularWindow(size, fs);
                    break;
            }
            return w;
        }
    }
}
