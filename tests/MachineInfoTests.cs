/*
 * Checks that MachineInfo returns stable machine identifiers in fixed uppercase hex formats, and
 * that Entries adds up its replacement costs.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace SEERSync.Tests
{
    public class MachineInfoTests
    {
        [Fact]
        public void IdentifiersComeFromThisMachine()
        {
            MachineInfo info = new MachineInfo();
            string cpu = info.GetCPUId();
            // The CPU id is 16 uppercase hex digits and is identical across instances, so it can
            // serve as a fixed key.
            Assert.Matches("^[0-9A-F]{16}$", cpu);
            Assert.Equal(cpu, new MachineInfo().GetCPUId());

            Assert.Matches("^[0-9A-F]{8}$", info.GetVolumeSerial("C"));
            // An empty drive letter gives the same serial as C, and drive Q, expected to be absent
            // here, throws.
            Assert.Equal(info.GetVolumeSerial("C"), info.GetVolumeSerial(""));
            Assert.ThrowsAny<Exception>(() => info.GetVolumeSerial("Q"));

            Assert.Matches("^[0-9A-F]{12}$", info.GetMACAddress());
        }

        [Fact]
        public void ReplacementTotalCostAddsTheFourCosts()
        {
            Entries entry = new Entries { Replacement_Meter_Cost = 120, Replacement_Strainer_Cost = 15, Replacement_Installation_Cost = 40, Replacement_Test_Repair = 25 };
            // The total is 120 + 15 + 40 + 25 = 200.
            Assert.Equal(200m, entry.Replacement_Total_Cost);
        }
    }
}
