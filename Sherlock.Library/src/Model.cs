/*
 * Collects board, BIOS and bus details from WMI into Label/Value rows. For each Win32_BaseBoard
 * instance it reads the board's manufacturer, serial and product. It also joins the bus types of
 * all Win32_MotherboardDevice instances and the version, manufacturer and serial of all Win32_BIOS
 * instances. It then adds eight rows, so the whole set repeats once per board.
 */
using System;
using System.Data;
using System.Management;

namespace Sherlock.Library
{
	/// <summary>
	/// Summary description for Model.
	/// </summary>
	public class Model
	{
        public void GetModel(DataTable dt)
        {
            // make, serialNum and model are declared outside the board loop. With several boards,
            // each later board's rows hold the text of every board so far, run together with no
            // separator.
            string model = "";
            string make = "";
            string serialNum = "";
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_BaseBoard");

            foreach (ManagementObject share in searcher.Get())
            {
                // Casting a null object to string gives null, so this tests for presence; the cast
                // needs the property to be a string or null.
                if ((string)share.GetPropertyValue("Manufacturer") != null)
                    make += share.GetPropertyValue("Manufacturer").ToString();
                
                if ((string)share.GetPropertyValue("SerialNumber") != null)
                {
                    serialNum += share.GetPropertyValue("SerialNumber").ToString();
                }
                else
                {
                    // A board with no serial gets a "Not Available" row at once, ahead of its
                    // other rows. The later Serial Number row then carries whatever serialNum
                    // holds, which is empty for a single board.
                    DataRow dRowSerialNo = dt.NewRow();
                    dRowSerialNo["Label"] = "Serial Number";
                    dRowSerialNo["Value"] = "Not Available";
                    dt.Rows.Add(dRowSerialNo);
                }

                if ((string)share.GetPropertyValue("Product") != null)
                    model += share.GetPropertyValue("Product").ToString();

                // prim, sec, biosVer, serial and biosMake are reset for each board. The inner
                // loops concatenate values from every instance returned, so two BIOS entries give
                // their versions joined with no separator.
                string prim = "";
                string sec = "";
                ManagementObjectSearcher searcher1 = new ManagementObjectSearcher("Select * from Win32_MotherboardDevice");

                foreach (ManagementObject share1 in searcher1.Get())
                {
                    if (share1.GetPropertyValue("PrimaryBusType") != null)
                        prim += share1.GetPropertyValue("PrimaryBusType").ToString();

                    if (share1.GetPropertyValue("SecondaryBusType") != null)
                        sec += share1.GetPropertyValue("SecondaryBusType").ToString();
                }

                string biosVer = "";
                ManagementObjectSearcher searcher2 = new ManagementObjectSearcher("Select * from Win32_BIOS");

                foreach (ManagementObject share2 in searcher2.Get())
                {
                    if ((string)share2.GetPropertyValue("SMBIOSBIOSVersion") != null)
                        biosVer += share2.GetPropertyValue("SMBIOSBIOSVersion");
                }
               
                string serial = "";
                string biosMake = "";
                // Win32_BIOS is queried a second time, here for manufacturer and serial. That one
                // BIOS serial fills both the Service Tag and Chassis Serial Number rows below.
                ManagementObjectSearcher searcher3 = new ManagementObjectSearcher("Select * from Win32_BIOS");

                foreach (ManagementObject share3 in searcher3.Get())
                {
                    if (share3.GetPropertyValue("Manufacturer") != null)
                        biosMake += share3.GetPropertyValue("Manufacturer").ToString();

                    if (share3.GetPropertyValue("SerialNumber") != null)
                        serial += share3.GetPropertyValue("SerialNumber").ToString();
                }

                DataRow dRowModel = dt.NewRow();
                dRowModel["Label"] = "System Model";
                // The System Model row holds the board manufacturer, not the product. The product
                // goes into the Circuit Board row, after the BIOS manufacturer and a space.
                dRowModel["Value"] = make;
                dt.Rows.Add(dRowModel);

                DataRow dRowServiceTag = dt.NewRow();
                dRowServiceTag["Label"] = "Service Tag";
                dRowServiceTag["Value"] = serial;
                dt.Rows.Add(dRowServiceTag);

                DataRow dRowChassisSN = dt.NewRow();
                dRowChassisSN["Label"] = "Chassis Serial Number";
                dRowChassisSN["Value"] = serial;
                dt.Rows.Add(dRowChassisSN);

                DataRow dRowBoard = dt.NewRow();
                dRowBoard["Label"] = "Circuit Board";
                dRowBoard["Value"] = biosMake + " " + model;
                dt.Rows.Add(dRowBoard);

                DataRow dRowSerial = dt.NewRow();
                dRowSerial["Label"] = "Serial Number";
                dRowSerial["Value"] = serialNum;
                dt.Rows.Add(dRowSerial);

                DataRow dRowBIOSVersion = dt.NewRow();
                dRowBIOSVersion["Label"] = "BIOS Version";
                dRowBIOSVersion["Value"] = biosVer;
                dt.Rows.Add(dRowBIOSVersion);

                DataRow dRowPrimBus = dt.NewRow();
                dRowPrimBus["Label"] = "Primary Bus Type";
                dRowPrimBus["Value"] = prim;
                dt.Rows.Add(dRowPrimBus);

                DataRow dRowSecBus = dt.NewRow();
                dRowSecBus["Label"] = "Secondary Bus Type";
                dRowSecBus["Value"] = sec;
                dt.Rows.Add(dRowSecBus);            
            }
        }
    }
}
