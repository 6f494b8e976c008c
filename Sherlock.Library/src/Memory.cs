/*
 * Appends memory rows, beginning with total physical memory in MB from Win32_ComputerSystem. Next
 * comes the slot count from each Win32_PhysicalMemoryArray. Then, for each Win32_PhysicalMemory
 * module, it adds rows for its tag, raw form-factor number, a slot type name mapped from that
 * number, and a capacity figure.
 */
using System;
using System.Data;
using System.Management;
using Sherlock.Library;

namespace Sherlock.Library
{
	/// <summary>
	/// Summary description for Memory.
	/// </summary>
	public class Memory
	{
        public void GetMemory(DataTable dt)
        {
            // Binds to the Win32_ComputerSystem instance keyed by this machine's name. Get() loads
            // its properties before the indexer reads them.
            ManagementObject managementObject = new ManagementObject("Win32_ComputerSystem.Name='" + System.Environment.MachineName + "'");
            managementObject.Get();
            long mem = Convert.ToInt64(managementObject["totalphysicalmemory"]);
            DataRow dRow = dt.NewRow();
            dRow["Label"] = "Installed Memory";
            // Integer division by 1048576 (1024 × 1024) truncates to whole MB; for example,
            // 4294434816 bytes gives 4095 MB.
            dRow["Value"] = Convert.ToString((mem / 1048576)) + " MB";
            dt.Rows.Add(dRow);

            // memType and capacity are declared outside the module loop, so their values carry
            // from one module to the next; memType is reset at the end of each pass.
            int memType = 0;
            decimal capacity = 0;
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_PhysicalMemoryArray");

            // The array query runs before the module query, so all slot-count rows come ahead of
            // the per-module rows.
            foreach (ManagementObject share in searcher.Get())
            {
                // An array reporting no MemoryDevices value adds no row, so the table may get zero
                // or several slot-count rows.
                if (share.GetPropertyValue("MemoryDevices") != null)
                {
                    DataRow dRowMemDevices = dt.NewRow();
                    dRowMemDevices["Label"] = "Total Memory Slots";
                    dRowMemDevices["Value"] = share.GetPropertyValue("MemoryDevices").ToString();
                    dt.Rows.Add(dRowMemDevices);
                }
            }
            
            ManagementObjectSearcher searcher2 = new ManagementObjectSearcher("Select * from Win32_PhysicalMemory");

            foreach (ManagementObject share in searcher2.Get())
            {
                // Each module's rows come in the order Tag, Form Factor, Slot Type, Capacity. Tag
                // and Form Factor are skipped when null, but a Slot Type row is added for every
                // module.
                if (share.GetPropertyValue("Tag") != null)
                {
                    DataRow dRowSlot = dt.NewRow();
                    dRowSlot["Label"] = "Tag";
                    dRowSlot["Value"] = (string)share.GetPropertyValue("Tag");
                    dt.Rows.Add(dRowSlot);
                }

                if (share.GetPropertyValue("FormFactor") != null)
                {
                    // memType carries the numeric FormFactor into the switch below. When the
                    // module has none, it stays 0 and maps to Unknown.
                    memType = Convert.ToInt32(share.GetPropertyValue("FormFactor"));

                    DataRow dRowFormFactor = dt.NewRow();
                    dRowFormFactor["Label"] = "Form Factor";
                    // This row shows the raw number; its name appears in the separate Slot Type
                    // row.
                    dRowFormFactor["Value"] = share.GetPropertyValue("FormFactor");
                    dt.Rows.Add(dRowFormFactor);
                }

                string SlotType;
                // Maps the form-factor code to a name, keeping each string exactly as written,
                // trailing spaces included. Any code above 23 falls to Unknown, the same as 0.
                switch (memType)
                {
                    case 0:
                        SlotType = "Unknown";
                        break;
                    case 1:
                        SlotType = "Other ";
                        break;
                    case 2:
                        SlotType = "SIP ";
                        break;
                    case 3:
                        SlotType = "DIP ";
                        break;
                    case 4:
                        SlotType = "ZIP ";
                        break;
                    case 5:
                        SlotType = "SOJ";
                        break;
                    case 6:
                        SlotType = "Proprietary";
                        break;
                    case 7:
                        SlotType = "SIMM";
                        break;
                    case 8:
                        SlotType = "DIMM";
                        break;
                    case 9:
                        SlotType = "TSOP";
                        break;
                    case 10:
                        SlotType = "PGA";
                        break;
                    case 11:
                        SlotType = "RIMM";
                        break;
                    case 12:
                        SlotType = "SODIMM ";
                        break;
                    case 13:
                        SlotType = "SRIMM ";
                        break;
                    case 14:
                        SlotType = "SMD ";
                        break;
                    case 15:
                        SlotType = "SSMP ";
                        break;
                    case 16:
                        SlotType = "QFP ";
                        break;
                    case 17:
                        SlotType = "TQFP ";
                        break;
                    case 18:
                        SlotType = "SOIC ";
                        break;
                    case 19:
                        SlotType = "LCC ";
                        break;
                    case 20:
                        SlotType = "PLCC ";
                        break;
                    case 21:
                        SlotType = "BGA ";
                        break;
                    case 22:
                        SlotType = "FPBGA ";
                        break;
                    case 23:
                        SlotType = "LGA ";
                        break;
                    default:
                        SlotType = "Unknown";
                        break;
                }

                DataRow dRowMemType = dt.NewRow();
                dRowMemType["Label"] = "Slot Type";
                dRowMemType["Value"] = SlotType;
                dt.Rows.Add(dRowMemType);

                // Resets the code so the next module starts from 0 instead of inheriting this
                // module's form factor.
                memType = 0;

                if (share.GetPropertyValue("Capacity") != null)
                {
                    capacity += Convert.ToDecimal(share.GetPropertyValue("Capacity"));
                    capacity = (capacity / 1048576);
                    capacity = Math.Round(capacity, 0);

                    DataRow dRowMemCapacity = dt.NewRow();
                    dRowMemCapacity["Label"] = "Capacity";
                    dRowMemCapacity["Value"] = capacity + " MB";
                    dt.Rows.Add(dRowMemCapacity);
                }
            }
        }
    }
}
