using System;
using System.Management;
using System.Data;

namespace Sherlock.Library
{
	/// <summary>
	/// Summary description for Drive.
	/// </summary>
	public class Drive
	{
        public void GetDrive(DataTable dt)
        {
            // Create Management Class in the Root\CIMV2 scope
            ManagementClass mc = new ManagementClass("Win32_LogicalDisk");
            // Get all instances of this class
            ManagementObjectCollection moc = mc.GetInstances();
            // Create some decimal values
            decimal freeSpace = 0;
            decimal Size = 0;
            // Iterate through the ManagementObjectCollection (moc) retrieved above
            foreach (ManagementObject mo in moc)
            {
                // Get the Drive letter first
                PropertyData pdDrive = mo.Properties["DeviceID"];
                // Each logical disk adds up to three rows in this order: letter, free space, size.
                if (pdDrive != null)
                {
                    // Assign it to the Drive field
                    DataRow dRow = dt.NewRow();
                    dRow["Label"] = "Drive";
                    dRow["Value"] = pdDrive.Value.ToString();
                    dt.Rows.Add(dRow);
                }

                // Get the FreeSpace property value.
                // We need to convert this to a type we can use.
                // I used a decimal because I needed the precision
                PropertyData pdFreeSpace = mo.Properties["FreeSpace"];
                // A null FreeSpace or Size skips that row, so a drive may show only its letter.
                if (pdFreeSpace.Value != null)
                {
                    freeSpace = Convert.ToDecimal(pdFreeSpace.Value.ToString());

                    // Uses decimal gigabytes (10^9 bytes), not 1024^3. For example, 250059350016
                    // bytes gives 250.059350016, which rounds to 250.06.
                    freeSpace = (freeSpace / 1000000000);
                    // Math.Round with no mode given rounds a midpoint to the even digit.
                    freeSpace = Math.Round(freeSpace, 2);                    
                    
                    DataRow dRow = dt.NewRow();
                    dRow["Label"] = "Freespace";
                    dRow["Value"] = string.Format("{0} GB", freeSpace);
                    dt.Rows.Add(dRow);
                }

                PropertyData pdSize = mo.Properties["Size"];
                if (pdSize.Value != null)
                {
                    Size = Convert.ToDecimal(pdSize.Value.ToString());

                    Size = (Size / 1000000000);
                    Size = Math.Round(Size, 2);
                    
                    DataRow dRow = dt.NewRow();
                    dRow["Label"] = "Size";
                    dRow["Value"] = string.Format("{0} GB", Size);
                    dt.Rows.Add(dRow);
                }
            }
        }
    }
}
