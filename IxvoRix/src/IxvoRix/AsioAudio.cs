using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace IxvoRix
{
    /// <summary>
    /// ASIO Audio Interface
    /// </summary>
    public class AsioAudio
    {
        /// <summary>
        /// List of ASIO interfaces available
        /// </summary>
        static List<AsioDriver> _driverList = null;

        /// <summary>
        /// Static class constructor
        /// </summary>
        static AsioAudio() {
            // Fills the shared list once per process before any static member is used.
            _driverList = null;
            AsioAudio.GetDriverList();
        }

        /// <summary>
        /// Get a master list of all available ASIO devices
        /// </summary>
        /// <returns>List of Devvces with Name and ClassId as strings</returns>
        public static List<Tuple<string, string>> GetDriverIDs()
        {
            List<Tuple<string, string>> id = new List<Tuple<string, string>>();
            // Each subkey under this machine-wide registry key is one installed driver; no key
            // gives an empty list.
            RegistryKey asio = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ASIO");

            if (asio != null)
            {
                var keys = asio.GetSubKeyNames();
                for (int i = 0; i < keys.Length; i++)
                {
                    var subkey = asio.OpenSubKey(keys[i]);
                    // The description is optional; without it the key name stands in as the
                    // display name. CLSID may be null.
                    String name=(String)subkey.GetValue("Description");
                    String s = (String)subkey.GetValue("CLSID");
                    if (name==null) name = keys[i];

                    // Item1 is the display name and Item2 the class id; the rest of the code
                    // matches on Item2.
                    subkey.Close();
                    id.Add(new Tuple<string, string>(name, s));

                }

            }
            return id;
        }

        /// <summary>
        /// Get a list of all ASIO drivers available on the machine
        /// </summary>
        /// <returns>List of all available drivers</returns>
        public static List<AsioDriver> GetDriverList()
        {
            var sidlist = GetDriverIDs();
            // Keeps existing driver objects; only ids not yet in the list are opened, so repeated
            // calls add new drivers without duplicating old ones.
            if (_driverList == null)
                _driverList = new List<AsioDriver>();

            foreach (var sid in sidlist)
            {
                var asio = GetDriver(sid.Item2);
                if (asio == null)
                {
                    var d = new AsioDriver(sid.Item1, sid.Item2);
                    // Drivers that fail to start are dropped and will be tried again on the next
                    // call.
                    if (d.Valid){
                        _driverList.Add(d);
                    }
                }
            }
            return _driverList;
        }

        /// <summary>
        /// Get a named driver from the driver list
        /// </summary>
        /// <param name="clsId">Class ID for the driver</param>
        /// <returns>Driver for the given class id, or null if none found</returns>
        public static AsioDriver GetDriver(String clsId)
        {
            // Compares by string equality, so class id case and formatting must match the registry
            // value exactly.
            foreach (AsioDriver a in _driverList) {
                if (a.ClsId == clsId)
                    return a;
            }

            return null;
        }

        /// <summary>
        /// Get the class Id of the first valid driver
        /// </summary>
        /// <returns>Class Id (Reg Key)</returns>
        public static String GetDefaultDriverId()
        {
            string defDriver = null;
            var driverStr = GetDriverIDs();
            // Takes the first registry entry, whether or not that driver opened successfully.
            if (driverStr.Count > 0) {
                defDriver = driverStr[0].Item2;
            }

            return defDriver;
        }

        /// <summary>
        /// Check class Id for a valid device
        /// </summary>
        /// <returns>True if a driver with the class Id is installed</returns>
        public static bool IsValidDevice(String clsId)
        {
            bool result = false;
            var driverStr = GetDriverIDs();

            if (driverStr != null) {
                foreach (var str in driverStr) {
                    // Keeps scanning after a match; the result only turns true, never back to
                    // false.
                    result = (str.Item2 == clsId) ? true : result;
                }
            }

            return result;
        }
    }
}
