// Stand-in for WMI (System.Management), a Windows service: the classes and paths that MachineInfo
// asks for, answered from this Linux machine's own facts (/proc, the network interfaces).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class PropertyData
    {
        public object Value { get; internal set; }
    }

    public class PropertyDataCollection : Dictionary<string, PropertyData>
    {
        public PropertyDataCollection() : base(StringComparer.OrdinalIgnoreCase) { }
    }

    public class ManagementObjectCollection : List<ManagementObject>, IDisposable
    {
        public void Dispose() { }
    }

    public class ManagementObject : IDisposable
    {
        private readonly string m_Path;
        private readonly PropertyDataCollection m_Properties = new PropertyDataCollection();

        internal ManagementObject() { }

        /// <summary>Only the logical disk path, win32_logicaldisk.deviceid="X:", is known.</summary>
        public ManagementObject(string path) { m_Path = path; }

        public PropertyDataCollection Properties { get { return m_Properties; } }

        public object this[string name]
        {
            // An unknown property name throws KeyNotFoundException here, where System.Management
            // throws a ManagementException.
            get { return m_Properties[name].Value; }
            internal set { m_Properties[name] = new PropertyData { Value = value }; }
        }

        /// <summary>Drive C: is the root file system; any other drive is not found, as in WMI.</summary>
        public void Get()
        {
            if (!string.Equals(m_Path, "win32_logicaldisk.deviceid=\"C:\"", StringComparison.OrdinalIgnoreCase))
                throw new ManagementException("Not found");
            // The root mount's device, file system type and source, from /proc/self/mountinfo.
            string[] root = File.ReadAllLines("/proc/self/mountinfo").Select(l => l.Split(' ')).Last(f => f[4] == "/");
            int dash = Array.IndexOf(root, "-");
            // The serial is the first 4 bytes of a SHA-256 over the root mount's device number,
            // file system type and source, as 8 hex digits, not the volume's own serial that WMI
            // reports.
            this["VolumeSerialNumber"] = Hash(root[2] + " " + root[dash + 1] + " " + root[dash + 2], 4);
        }

        internal static string Hash(string text, int bytes)
        {
            byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
            return string.Concat(hash.Take(bytes).Select(b => b.ToString("X2")));
        }

        public void Dispose() { }
    }

    public class ManagementClass : IDisposable
    {
        private readonly string m_ClassName;

        public ManagementClass(string className) { m_ClassName = className; }

        public ManagementObjectCollection GetInstances()
        {
            ManagementObjectCollection instances = new ManagementObjectCollection();
            if (string.Equals(m_ClassName, "Win32_Processor", StringComparison.OrdinalIgnoreCase))
            {
                // The first processor's identifying lines (vendor, family, model, stepping on x86;
                // implementer, architecture, variant, part, revision on Arm), not its clock.
                string[] keys = { "vendor_id", "cpu family", "model", "model name", "stepping", "CPU implementer", "CPU architecture", "CPU variant", "CPU part", "CPU revision" };
                IEnumerable<string> first = File.ReadAllLines("/proc/cpuinfo").SkipWhile(l => l.Trim() == "").TakeWhile(l => l.Trim() != "");
                string identity = string.Join("\n", first.Where(l => keys.Contains(l.Split(':')[0].Trim())));
                ManagementObject processor = new ManagementObject();
                // The ID is 8 bytes of a SHA-256 over these lines, 16 hex digits, not the value
                // WMI takes from the processor.
                processor["ProcessorId"] = ManagementObject.Hash(identity, 8);
                instances.Add(processor);
            }
            else if (string.Equals(m_ClassName, "Win32_NetworkAdapterConfiguration", StringComparison.OrdinalIgnoreCase))
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    ManagementObject adapter = new ManagementObject();
                    adapter["MacAddress"] = string.Join(":", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
                    adapter["IPEnabled"] = nic.OperationalStatus == OperationalStatus.Up
                        && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback
                        && nic.GetIPProperties().UnicastAddresses.Count > 0;
                    instances.Add(adapter);
                }
            }
            else
                throw new ManagementException("Invalid class");
            return instances;
        }

        public void Dispose() { }
    }
}
