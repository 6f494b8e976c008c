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
            // A heading row with only a Label. The two rows after it carry only a Value, for the
            // 1394 controller and then the IDE controller.
            dRow["Label"] = "Controllers:";
            dt.Rows.Add(dRow);

            DataRow dRowColByUSB = dt.NewRow();
            dRowColByUSB["Value"] = Utilities.GetWMIValue("Name", "Select Name from Win32_1394Controller");
            dt.Rows.Add(dRowColByUSB);

            DataRow dRowColByIDE = dt.NewRow();
            dRowColByIDE["Value"] = Utilities.GetWMIValue("Name", "Select Name from Win32_IDEController");
            dt.Rows.Add(dRowColByIDE);
        }
    }
}
