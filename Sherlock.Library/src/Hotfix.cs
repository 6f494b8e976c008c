/*
 * Lists installed updates reported by Win32_QuickFixEngineering, one Hotfix row each. Entries
 * whose Description is null or empty are skipped.
 */
using System.Management;
using System.Data;

namespace Sherlock.Library
{
	/// <summary>
	/// Summary description for Hotfix.
	/// </summary>
	public class Hotfix
	{
        public void GetHotfix(DataTable dt)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_QuickFixEngineering");

            foreach (ManagementObject share in searcher.Get())
            {
                string Description = (string)share.GetPropertyValue("Description");
                if (Description != null && Description.Length > 0)
                {
                    DataRow dRow = dt.NewRow();
                    dRow["Label"] = "Hotfix";
                    // The property is read again instead of reusing the local Description. Both
                    // give the same non-empty text checked above.
                    dRow["Value"] = share.GetPropertyValue("Description");
                    dt.Rows.Add(dRow);
                }
            }
        }		
    }
}
