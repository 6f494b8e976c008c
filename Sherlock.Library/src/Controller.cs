/*
 * Adds a header row labelled "Controllers:" with no value. It is followed by two value-only rows
 * holding the 1394 and IDE controller names from WMI, so their label column stays empty beneath
 * the header.
 */
using System.Data;
using System.Management;

namespace Sherlock.Library
{
	/// <summary>
	/// Summary description for Controller.
	/// </summary>
	public class Controller
	{
        public void GetController(DataTable dt)
        {
            DataRow dRow = dt.NewRow();
            dRow["Label"] = "Controllers:";
            dt.Rows.Add(dRow);

            DataRow dRowColBy1394 = dt.NewRow();
            dRowColBy1394["Value"] = Utilities.GetWMIValue("Name", "Select Name from Win32_1394Controller");
            dt.Rows.Add(dRowColBy1394);

            DataRow dRowColByIDE = dt.NewRow();
            dRowColByIDE["Value"] = Utilities.GetWMIValue("Name", "Select Name from Win32_IDEController");
            dt.Rows.Add(dRowColByIDE);
        }
    }
}
