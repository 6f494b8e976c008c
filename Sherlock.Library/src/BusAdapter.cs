using System;
using System.Data;
using System.Management;

namespace Sherlock.Library
{
	/// <summary>
	/// Summary description for BusAdapter.
	/// </summary>
	public class BusAdapter
	{
        /// <summary>
        /// Adds one Bus Adapter row per USB controller, in the order WMI returns them.
        /// </summary>
        public void GetBus(DataTable dt)
        {
            // Create Management Object Searcher
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select Name from Win32_USBController");
            // Get count of USBControllers
            int count = searcher.Get().Count;
            // Get the collection of Win32_USBControllers
            foreach (ManagementObject managementObject in searcher.Get())
            {
                // Create a new row
                // Add row to the Bus Adapter table
                DataRow dRow = dt.NewRow();
                dRow["Label"] = "Bus Adapter";
                // Check the USB Controllers count
                // If greater than 1, add a comma
                // Else just add the USB Controller name
                if (count > 1)
                    dRow["Value"] = managementObject.GetPropertyValue("Name") + ", ";
                else
                    dRow["Value"] = managementObject.GetPropertyValue("Name");

                dt.Rows.Add(dRow);
                // count counts down, so every row but the last gets a trailing ", ". With three
                // controllers the first two end in ", " and the third has none.
                count -= 1;
              }
        }      
    }
}
