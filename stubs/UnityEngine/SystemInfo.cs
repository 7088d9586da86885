// Stand-in for the Unity engine: SystemInfo; the device id is made once and kept in <persistentDataPath>/deviceid.txt.
using System;
using System.IO;

namespace UnityEngine
{
    public static class SystemInfo
    {
        private static string deviceId;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (deviceId == null)
                {
                    string file = Path.Combine(Application.persistentDataPath, "deviceid.txt");
                    if (File.Exists(file))
                    {
                        deviceId = File.ReadAllText(file).Trim();
                    }
                    if (string.IsNullOrEmpty(deviceId))
                    {
                        // The id here is random and kept in a file, whereas Unity takes it from
                        // the device.
                        deviceId = Guid.NewGuid().ToString("N");
                        File.WriteAllText(file, deviceId);
                    }
                }
                return deviceId;
            }
        }

        internal static void ResetState()
        {
            deviceId = null;
        }
    }
}
