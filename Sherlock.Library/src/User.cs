/*
 * Adds a "User:" row holding the account name for each Win32_UserAccount whose LocalAccount flag
 * is true. Accounts that are not local are skipped.
 */
using System.Management;
using System.Data;

namespace Sherlock.Library
{
    public class User
    {
        public void GetUserList(DataTable dt)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_UserAccount");
            foreach (ManagementObject result in searcher.Get())
            {
                if ((bool)result.GetPropertyValue("LocalAccount"))
                {
                    DataRow dr = dt.NewRow();
                    dr["Label"] = "User:";
                    // The WMI value is stored as returned, without converting it to a string.
                    dr["Value"] = result.GetPropertyValue("Name");
                    dt.Rows.Add(dr);
                }
            }
        }
    }
}
