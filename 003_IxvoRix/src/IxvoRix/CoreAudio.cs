using System;
using System.Collections.Generic;

namespace IxvoRix
{
    public class CoreSupport
    {
        public CoreSupport()
        {
        }
        public static string GetDeviceID(uint device) { throw new NotImplementedException(); }
        public static string GetFriendlyName(uint device) { throw new NotImplementedException(); }
        public static string AudioAdapterNameFromEndpoint(int device) { throw new NotImplementedException(); }
        public static AudioFile.FormatType GetDeviceFormat(uint device, AudioFile.FormatType defaultFormat) { throw new NotImplementedException(); }
    }

    public partial class CoreAudio
    {
        public CoreAudio()
		{
		}

		/// <summary>
		/// Returns the endpoint id of the system default recording device.
		/// </summary>
		public static string GetDefaultCaptureId()
		{
			return GetDefaultEndpointId(__MIDL___MIDL_itf_mmdeviceapi_0000_0000_0001.eCapture);
		}

		public static string GetDefaultRenderId()
		{
			return GetDefaultEndpointId(__MIDL___MIDL_itf_mmdeviceapi_0000_0000_0001.eRender);
		}

		/// <summary>
		/// Returns Id when both name and id match a listed device, otherwise the id of the first
		/// device with that name. Returns an empty string when no device has the name.
		/// </summary>
		public static string GetDeviceId(string Name, string Id)
		{
			List<Tuple<string, string>> list = GetDeviceList();
			foreach (var item in list)
			{
				if (item.Item1 == Name && item.Item2 == Id)
				{
					return Id;
				}
			}
			foreach (var item in list)
			{
				if (item.Item1 == Name)
				{
					return item.Item2;
				}
			}
			return "";
		}

		public static bool IsValidInputDeviceName(string Name)
		{
			return IsValidDeviceName(__MIDL___MIDL_itf_mmdeviceapi_0000_0000_0001.eCapture, Name);
		}

		public static bool IsValidOutputDeviceName(string Name)
		{
			return IsValidDeviceName(__MIDL___MIDL_itf_mmdeviceapi_0000_0000_0001.eRender, Name);
		}
        public static unsafe CoreRender* GetRender(string id) { throw new NotImplementedException(); }
        public static unsafe CoreCapture* GetCapture(string id) { throw new NotImplementedException(); }
        public static string GetDefaultEndpointId(__MIDL___MIDL_itf_mmdeviceapi_0000_0000_0001 flow) { throw new NotImplementedException(); }
        public static List<Tuple<string, string>> GetDeviceList() { throw new NotImplementedException(); }
        public static bool IsValidDeviceName(__MIDL___MIDL_itf_mmdeviceapi_0000_0000_0001 flow, string name) { throw new NotImplementedException(); }
    }
}
