using System;
using System.Data;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace Sherlock.Library
{
	/// <summary>
	/// Summary description for Antivirus.
	/// </summary>
	public class Antivirus
	{
        /// <summary>
        /// Get a list of the antivirus software installed.
        /// </summary>
        public void GetAntivirusInfo(DataTable dt)
        {
            DataRow dRow;

            string UninstallPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
			
            // Opens the main key of the uninstaller. This is also where you can get the listing of all installed software
            RegistryKey key = Registry.LocalMachine.OpenSubKey(UninstallPath);
			
            // Using the using let's us automatically call the Disposal method of the registry key when we are done. This ensures we free up the resources cleanly.
            using (key)
            {
                // This returns all the sub keys under the Uninstall key. For all appearances they seem to be GUIDs of the software installed, however - not all guids are software. For most part you can say all the GUIDS returned are installed software.
                // Each guid has all the registry values such as DisplayName, UninstallString, ProductID, etc.. as explained above
                string[] subKeys = key.GetSubKeyNames();
				
                // Iterate through all the subkeys for the key we just opened above
                for (int x = 0; x < subKeys.Length; x++)
                {
                    // Open the sub key. The sub key is the guid
                    string subKeyName = subKeys[x];
                    RegistryKey software = key.OpenSubKey(subKeyName);
					
                    // Automatic disposal
                    using (software)
                    {
                        // Subkeys without a DisplayName are skipped. Only names that begin with
                        // the prefix tested next add a row, one row per matching entry.
                        if (((string)software.GetValue("DisplayName")) != null)
                            if (software.GetValue("DisplayName").ToString().StartsWith("Symantec"))
                            {
                                dRow = dt.NewRow();
                                dRow["Label"] = "Antivirus Software";
                                // Name and version are joined by one space, so the row reads as
                                // the name followed by the version; a missing version leaves the name.
                                dRow["Value"] = software.GetValue("DisplayName").ToString() + " " + (string)software.GetValue("DisplayVersion");
                                dt.Rows.Add(dRow);
                            }                            
                    }
                }
            }

            // This is read outside the uninstall loop, so the definition row is attempted even
            // when no software row was added above. Without the key there is no definition row.
            RegistryKey sharedDefs = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Symantec\SharedDefs");
            if (sharedDefs == null)
                return;

            string LastUpdated = sharedDefs.GetValue("DEFWATCH_10").ToString();
            sharedDefs.Close();
            // The pattern removes the fixed short-path folder prefix, leaving only the file name
            // part. Every occurrence is removed.
            LastUpdated = System.Text.RegularExpressions.Regex.Replace(LastUpdated, @"C:\\PROGRA~1\\COMMON~1\\SYMANT~1\\VIRUSD~1\\", string.Empty);
            // What remains must hold at least 12 characters laid out as yyyymmdd, one separator
            // character, then a three-character revision. It is reordered to mm/dd/yyyy Rev rrr.
            string year = LastUpdated.Substring(0, 4);
            string month = LastUpdated.Substring(4, 2);
            string day = LastUpdated.Substring(6, 2);
            string rev = LastUpdated.Substring(9, 3);
            LastUpdated = month + '/' + day + '/' + year + " Rev " + rev;
            
            dRow = dt.NewRow();
            dRow["Label"] = "Last Virus Definition Update";
            dRow["Value"] = LastUpdated;
            dt.Rows.Add(dRow);
		}
    }
}
