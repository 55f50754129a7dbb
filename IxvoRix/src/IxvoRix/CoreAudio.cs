/*
 * Answers endpoint queries from the list in CoreLoopback.Endpoints. CoreSupport looks endpoints up
 * by a 1-based number, and CoreAudio searches by name, id or flow, classing an endpoint as capture
 * or render by its Capture flag. Render and capture objects themselves are created natively from
 * an endpoint id.
 */
using System;
using System.Collections.Generic;

namespace IxvoRix
{
    public class CoreSupport
    {
        public CoreSupport()
        {
        }
        // device: the endpoint's number on the device (1-based).
        public static string GetDeviceID(uint device) => CoreLoopback.Endpoints[device - 1].Id;
        public static string GetFriendlyName(uint device) => CoreLoopback.Endpoints[device - 1].Name;
        /// <summary>
        /// Any number of 0 or less gives an empty adapter name instead of an index lookup.
        /// </summary>
        public static string AudioAdapterNameFromEndpoint(int device) => device > 0 ? CoreLoopback.Endpoints[device - 1].Adapter : "";
        /// <summary>The endpoint's own (mix) format.</summary>
        public static AudioFile.FormatType GetDeviceFormat(uint device, AudioFile.FormatType defaultFormat) => CoreLoopback.Endpoints[device - 1].Format;
    }

    public partial class CoreAudio
    {
        public CoreAudio()
		{
		}

		/// <summary>
		/// The "default" is the first capture endpoint in list order, as chosen by
		/// GetDefaultEndpointId.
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
		/// Prefers an exact match on both name and id and returns that id. Otherwise it returns the
		/// id of the first endpoint with the same name, and an empty string when no endpoint has
		/// the name. Example: ("Mic", "x") with a single entry ("Mic", "y") returns "y".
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

		/// <summary>
		/// True only when an endpoint with this name is a capture endpoint.
		/// </summary>
		public static bool IsValidInputDeviceName(string Name)
		{
			return IsValidDeviceName(__MIDL___MIDL_itf_mmdeviceapi_0000_0000_0001.eCapture, Name);
		}

		public static bool IsValidOutputDeviceName(string Name)
		{
			return IsValidDeviceName(__MIDL___MIDL_itf_mmdeviceapi_0000_0000_0001.eRender, Name);
		}
        /// <summary>
        /// A render object for the endpoint with the id; one without a device (endpoint 0) when no
        /// render endpoint has it.
        /// </summary>
        public static unsafe CoreRender* GetRender(string id) => Module1.CoreRenderConstruct(id);
        /// <summary>
        /// Builds a native capture object for the endpoint id.
        /// </summary>
        public static unsafe CoreCapture* GetCapture(string id) => Module1.CoreCaptureConstruct(id);

        /// <summary>The id of the first endpoint of the flow, or an empty string.</summary>
        public static string GetDefaultEndpointId(__MIDL___MIDL_itf_mmdeviceapi_0000_0000_0001 flow)
        {
            // An endpoint matches when its Capture flag equals "flow is eCapture", so any flow
            // other than eCapture selects render endpoints.
            foreach (var endpoint in CoreLoopback.Endpoints)
            {
                if (endpoint.Capture == (flow == __MIDL___MIDL_itf_mmdeviceapi_0000_0000_0001.eCapture))
                    return endpoint.Id;
            }
            return "";
        }

        /// <summary>(name, id) of every endpoint.</summary>
        public static List<Tuple<string, string>> GetDeviceList()
        {
            // Entries keep the list order of the endpoints, with the name as Item1 and the id as
            // Item2.
            var list = new List<Tuple<string, string>>();
            foreach (var endpoint in CoreLoopback.Endpoints)
                list.Add(Tuple.Create(endpoint.Name, endpoint.Id));
            return list;
        }

        /// <summary>
        /// The name must match exactly, and the endpoint's direction must match the flow in the
        /// same way as in GetDefaultEndpointId.
        /// </summary>
        public static bool IsValidDeviceName(__MIDL___MIDL_itf_mmdeviceapi_0000_0000_0001 flow, string name)
        {
            foreach (var endpoint in CoreLoopback.Endpoints)
            {
                if (endpoint.Name == name && endpoint.Capture == (flow == __MIDL___MIDL_itf_mmdeviceapi_0000_0000_0001.eCapture))
                    return true;
            }
            return false;
        }
    }
}
