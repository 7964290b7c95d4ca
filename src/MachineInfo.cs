using System;
using System.Management;
using Microsoft.Win32;

namespace SEERSync
{
    #region MachineInfo
    /// <summary>
    /// Reads machine identifiers through WMI. Each call queries WMI, so results are not cached and
    /// can throw if the WMI service or the class is unavailable.
    /// </summary>
    public class MachineInfo
    {
        public string GetVolumeSerial(string strDriveLetter)
        {
            // An empty or null letter falls back to drive C. The letter is given without the
            // colon, which is appended below.
            if (strDriveLetter == "" || strDriveLetter == null) strDriveLetter = "C";
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + strDriveLetter + ":\"");
            // Get fetches the instance; a drive letter with no logical disk makes this throw
            // instead of returning null.
            disk.Get();
            // VolumeSerialNumber can be null, for example on a drive with no mounted media, in
            // which case ToString throws.
            return disk["VolumeSerialNumber"].ToString(); 
        }
        public string GetMACAddress()
        {
            //create out management class object using the //Win32_NetworkAdapterConfiguration class to get the attributes//of the network adapter
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            //create our ManagementObjectCollection to get the attributes with
            ManagementObjectCollection moc = mc.GetInstances();
            string MacAddress = string.Empty;
            foreach (ManagementObject mo in moc)
            {
                // The first IP-enabled adapter wins, in whatever order WMI lists them; adapters
                // before it that are not IP-enabled are skipped.
                if (MacAddress == string.Empty)// only return MAC Address from first card
                {
                    if ((bool)mo["IPEnabled"] == true) MacAddress = mo["MacAddress"].ToString();
                }
                mo.Dispose();
            }
            // Colons are stripped, so "00:1A:2B:3C:4D:5E" becomes "001A2B3C4D5E". With no
            // IP-enabled adapter the result is an empty string.
            MacAddress = MacAddress.Replace(":", "");
            return MacAddress;
        }
        public string GetCPUId()
        {
            string cpuInfo = string.Empty;
            ManagementClass mc = new ManagementClass("Win32_Processor");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                // Only the first processor listed is used; on multi-socket machines the order
                // comes from WMI.
                if (cpuInfo == string.Empty)// only return cpuInfo from first CPU
                {
                    cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                }
                mo.Dispose();
            }
            moc.Dispose();
            mc.Dispose();
            return cpuInfo;
        }
    }
    #endregion
}
