using System;
using System.Collections;
using System.Data;
using System.Management;


namespace Sherlock.Library
{
	/// <summary>
	/// Summary description for HardDrive.
	/// </summary>
	public class HardDrive
	{
        const string OS_XP_PRO = "Microsoft Windows XP Professional";
        const string OS_2K_PRO = "Microsoft Windows 2000 Professional";

        /// <summary>
        /// operatingSystem is compared exactly against OS_XP_PRO below. Any other string, including
        /// the 2000 constant, adds no hard drive rows.
        /// </summary>
        public void GetHardDrive(DataTable dt, string operatingSystem )        
        {
            // A null table returns before any WMI query runs.
            if (dt == null)
                return;

            // Get CDROM Driver ID
            string driveid = Utilities.GetWMIValue("Id", "Select Id from Win32_CDROMDrive");
            // Get CDROM MediaType
            string mediaType = Utilities.GetWMIValue("MediaType", "Select MediaType from Win32_CDROMDrive");            

            // Create new row
            // Specify the data
            // Add row to the Drive table
            DataRow dRowDrive = dt.NewRow();
            // The CD-ROM rows come first and are added once, whatever the query finds, before the
            // floppy and disk rows.
            dRowDrive["Label"] = "Disk Drive";
            dRowDrive["Value"] = driveid;            
            dt.Rows.Add(dRowDrive);

            // Create new row
            // Specify the data
            // Add row to the Drive table
            DataRow dRowMediaType = dt.NewRow();
            dRowMediaType["Label"] = "Drive Type";
            dRowMediaType["Value"] = mediaType;            
            dt.Rows.Add(dRowMediaType);

            // Create Floppy Management Object Searcher
            ManagementObjectSearcher searcherFloppy = new ManagementObjectSearcher("SELECT * FROM Win32_FloppyDrive");

            // One row per floppy drive, labelled with its Description.
            foreach (ManagementObject managementObjectFloppy in searcherFloppy.Get())
            {
                // Create new row
                // Specify the Data
                // Add row to the Floppy table                
                if (managementObjectFloppy != null)
                {
                    DataRow dRowFloppy = dt.NewRow();
                    dRowFloppy["Label"] = "Floppy Drive:";
                    dRowFloppy["Value"] = managementObjectFloppy.GetPropertyValue("Description");
                    dt.Rows.Add(dRowFloppy);
                }
            }
            
            // Create an ArrayList to store the Hard Drive information
            ArrayList hardDrives = new ArrayList();
            // Create Management Object Searcher
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");

            // Every disk is collected first, in WMI order, so serial numbers can be attached
            // afterwards by position. Name, Model, InterfaceType and Status must be non-null here,
            // because ToString is called on each.
            foreach (ManagementObject managementObject in searcher.Get())
            {
                // Create Hard Drive Object
                HardDriveInfo hardDrive = new HardDriveInfo();
                // Specify data and add the Hard drive object to the ArrayList
                hardDrive.Name = managementObject["Name"].ToString();
                hardDrive.Model = managementObject["Model"].ToString();
                hardDrive.Type = managementObject["InterfaceType"].ToString();                
                hardDrive.Status = managementObject["Status"].ToString();
                hardDrives.Add(hardDrive);
            }

            // Retrieve the serial number for each hard drive
            // Create Management Object Searcher
            if (OS_XP_PRO == operatingSystem)
            {
                // Serial numbers come from Win32_PhysicalMedia and are matched to disks purely by
                // position.
                searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
                // Counter to iterate through the ArrayList of hard drives
                int i = 0;
                foreach (ManagementObject managementObject in searcher.Get())
                {
                    // Both classes list the drives in the same order, so the first medium goes to
                    // hardDrives[0]. Media past the last disk, such as optical media, are left out.
                    if (i == hardDrives.Count)
                        break;
                    HardDriveInfo hardDrive = (HardDriveInfo)hardDrives[i];
                    // A missing serial number is shown as "None".
                    if (managementObject["SerialNumber"] == null)
                        hardDrive.SerialNo = "None";
                    else
                        hardDrive.SerialNo = managementObject["SerialNumber"].ToString();
                    i++;					
                }

                // Get values and iterate through ArrayList to display each object
                foreach (HardDriveInfo hardDrive in hardDrives)
                {
                    // Adds five rows per disk in a fixed order: name, model, type, serial number,
                    // status.
                    DataRow dRowHardDriveName = dt.NewRow();
                    dRowHardDriveName["Label"] = "Hard Drive Name";
                    dRowHardDriveName["Value"] = hardDrive.Name;                   
                    dt.Rows.Add(dRowHardDriveName);

                    DataRow dRowHardDriveModel = dt.NewRow();
                    dRowHardDriveModel["Label"] = "Model";
                    dRowHardDriveModel["Value"] = hardDrive.Model;                   
                    dt.Rows.Add(dRowHardDriveModel);

                    DataRow dRowHardDriveType = dt.NewRow();
                    dRowHardDriveType["Label"] = "Type";
                    dRowHardDriveType["Value"] = hardDrive.Type;
                    dt.Rows.Add(dRowHardDriveType);

                    DataRow dRowHardDriveSerialNo = dt.NewRow();
                    dRowHardDriveSerialNo["Label"] = "Serial Number";
                    dRowHardDriveSerialNo["Value"] = hardDrive.SerialNo;
                    dt.Rows.Add(dRowHardDriveSerialNo);

                    DataRow dRowHardDriveStatus = dt.NewRow();
                    dRowHardDriveStatus["Label"] = "Status";
                    dRowHardDriveStatus["Value"] = hardDrive.Status;
                    dt.Rows.Add(dRowHardDriveStatus);					
                }
            }
        }

        /// <summary>
        /// Holds one disk's values between the Win32_DiskDrive pass and the serial number pass.
        /// Every field starts null.
        /// </summary>
        private class HardDriveInfo
        {
            // Declare variables
            private string model = null;
            private string type = null;
            private string serialNo = null;
            private string status = null;
            private string name = null;

            // Model Getter and Setter
            public string Model
            {
                set { model = value; }
                get { return model; }
            }

            // Type Getter and Setter
            public string Type
            {
                set { type = value; }
                get { return type; }
            }

            // Serial Number Getter and Setter
            public string SerialNo
            {
                set { serialNo = value; }
                get { return serialNo; }
            }

            // Status Getter and Setter
            public string Status
            {
                set { status = value; }
                get { return status; }
            }

            // Name Getter and Setter
            public string Name
            {
                set { name = value; }
                get { return name; }
            }
        }
    }
}
