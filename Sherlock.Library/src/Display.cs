/*
 * Appends display rows: the desktop monitor name and video controller name from WMI, the primary
 * monitor size from Windows Forms, and one Manufacturer row for each Win32_DesktopMonitor
 * instance.
 */
using System.Data;
using System.Management;
using System.Windows.Forms;
using Sherlock.Library;

namespace Sherlock.Library
{
	/// <summary>
	/// Summary description for Display.
	/// </summary>
	public class Display
	{
        public void GetDisplay(DataTable dt)
        {
            // Get Desktop Monitor Name
            DataRow dRow = dt.NewRow();
            dRow["Label"] = "Name";
            dRow["Value"] = Utilities.GetWMIValue("Name", "Select Name from Win32_DesktopMonitor");            
            dt.Rows.Add(dRow);

            // Get Desktop Monitor Size
            DataRow dRowSize = dt.NewRow();
            dRowSize["Label"] = "Monitor Size";
            // Size.ToString gives the form {Width=1920, Height=1080}, not a bare pair of numbers.
            dRowSize["Value"] = SystemInformation.PrimaryMonitorSize.ToString();
            dt.Rows.Add(dRowSize);

            // Get Desktop Video Controller Modelname
            DataRow dRowModel = dt.NewRow();
            dRowModel["Label"] = "Video Controller";
            dRowModel["Value"] = Utilities.GetWMIValue("Name", "Select Name from Win32_VideoController");
            dt.Rows.Add(dRowModel);

            // Get Monitor Manufacturer
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_DesktopMonitor");

            // Unlike the single name row above, this loop adds one row per monitor instance. When
            // WMI reports no monitor, no Manufacturer row appears, and two monitors give two rows.
            foreach (ManagementObject managementObject in searcher.Get())
            {
                DataRow dRowMake = dt.NewRow();
                dRowMake["Label"] = "Manufacturer";
                dRowMake["Value"] = managementObject.GetPropertyValue("MonitorManufacturer");
                dt.Rows.Add(dRowMake);
            }
        }
    }
}
