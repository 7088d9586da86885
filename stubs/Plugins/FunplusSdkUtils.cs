// Stand-in for the FunPlus SDK's device utilities: plain facts about this machine.
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Funplus
{
    public class FunplusSdkUtils
    {
        static FunplusSdkUtils mInstance;

        public static FunplusSdkUtils GetIntance()
        {
            if (mInstance == null)
            {
                mInstance = new FunplusSdkUtils();
            }
            return mInstance;
        }

        /// <summary>Memory the process may use, in MB.</summary>
        public string GetTotalMemory()
        {
            return (GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Memory not yet used by the process, in MB.</summary>
        public string GetAvailableMemory()
        {
            GCMemoryInfo info = GC.GetGCMemoryInfo();
            long free = info.TotalAvailableMemoryBytes - info.MemoryLoadBytes;
            return (Math.Max(free, 0L) / (1024 * 1024)).ToString(CultureInfo.InvariantCulture);
        }

        public string GetDeviceName()
        {
            return Environment.MachineName;
        }

        public string GetOsName()
        {
            return Environment.OSVersion.Platform.ToString();
        }

        public string GetOsVersion()
        {
            return RuntimeInformation.OSDescription;
        }

        public string GetCountry()
        {
            // The invariant culture has no country ("IV").
            string region = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            return region == "IV" ? "" : region;
        }

        /// <summary>A desktop window has one device pixel a screen pixel.</summary>
        public string GetScreenDensity()
        {
            return "1";
        }

        public string GetDisplayWidth()
        {
            return Screen.width.ToString(CultureInfo.InvariantCulture);
        }

        public string GetDisplayHeight()
        {
            return Screen.height.ToString(CultureInfo.InvariantCulture);
        }
    }
}
