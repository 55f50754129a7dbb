/*
 * Holds the single BkRecorder and the fixed device id used for both capture and render.
 * GetRecorder disposes any existing recorder and returns a new one, so earlier references end up
 * disposed. DisposeRecorder releases the recorder and clears the field.
 */
using System;

namespace PrideRia.Domain.Audio.BkSlm
{
    public static class BkAudio
    {
        internal static int BufferSize = 65536;

        internal static String DefaultDeviceId = "hw:HB,0";
        private static BkRecorder _recorder = null;

        public static bool IsValidDeviceName(string Name)
        {
            // Only an exact, case-sensitive match with the default id is accepted.
            return Name == DefaultDeviceId;
        }

        public static string GetDeviceId(string Name, string Id)
        {
            // Returns null for any input.
            return null;
        }

        public static string GetDefaultCaptureId()
        {
            return DefaultDeviceId;
        }

        public static string GetDefaultRenderId()
        {
            return DefaultDeviceId;
        }

        public static BkRecorder GetRecorder()
        {
            if (_recorder != null)
            {
                _recorder.Dispose();
            }

            _recorder = new BkRecorder();
            return _recorder;
        }

        public static void DisposeRecorder()
        {
            if (_recorder != null)
            {
                _recorder.Dispose();
                _recorder = null;
            }
        }

    }
}
