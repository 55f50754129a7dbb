// Stand-in for the licence key (dongle/BKLicMan) side of BKL, which cannot be had here.
// It answers as a machine with no key attached: no licence text, no hardware id, no lock,
// every licence code refused and the licence never valid. It passes no check.
namespace IxvoRix
{
    public partial class BKL
    {
        /// <summary>Error code returned for every licence code: not registered.</summary>
        private const short E_UNREGISTERED = 2;

        /// <summary>Licence parts from the key; with no key the outputs stay as they are.</summary>
        public static void F3wV75bx(int first, int second, int third, ref int low, ref int high)
        {
        }

        /// <summary>Licence text stored on the key; none without a key.</summary>
        public static string FjBYGZ9d()
        {
            return string.Empty;
        }

        /// <summary>Enters a licence code; always refused.</summary>
        public static short yaJ0hYMz(string code)
        {
            return E_UNREGISTERED;
        }

        /// <summary>Hardware id of the key; 0 without a key.</summary>
        public static int nRF3xXGW()
        {
            return 0;
        }

        /// <summary>Hardware lock for a product id; never locked without a key.</summary>
        public static void KnKcZpG2(int productId, ref bool locked)
        {
            locked = false;
        }

        /// <summary>Whether a valid licence is present; never.</summary>
        public static bool fWNQs7ct()
        {
            return false;
        }
    }
}
