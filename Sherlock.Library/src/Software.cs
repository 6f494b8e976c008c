/*
 * Lists installed programs from the machine-wide Uninstall registry key. It collects "DisplayName
 * DisplayVersion" strings from each subkey that has a DisplayName, sorts them, and appends each
 * one as a row with an empty label. Entries containing "Hotfix" are skipped.
 */
using System;
using Microsoft.Win32;
using System.Collections;
using System.Data;

namespace Sherlock.Library
{
    public class Software
    {
        public void GetSoftware(DataTable dt)
        {
            string keyName = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall";
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
            {
                ArrayList keyList = new ArrayList();
                foreach (string subkeyName in key.GetSubKeyNames())
                {
                    using (RegistryKey subkey = key.OpenSubKey(subkeyName))
                    {
                        if ((string)subkey.GetValue("DisplayName") != null)
                        {
                            // If DisplayVersion is absent, the cast yields null and the
                            // concatenation treats it as empty, so the entry ends in the
                            // three-space separator.
                            keyList.Add(subkey.GetValue("DisplayName").ToString() + "   " + (string)subkey.GetValue("DisplayVersion"));
                        }
                    }
                    
                }
                // Because the display name leads each string, this default string sort orders the
                // programs by name.
                keyList.Sort();
                foreach (string str in keyList)
                {
                    // The "Hotfix" test is a case-sensitive substring match, so names with other
                    // casings still get a row.
                    if (str.Length != 0 && str.IndexOf("Hotfix") < 0)
                    {
                        DataRow dr = dt.NewRow();
                        dr["Label"] = string.Empty;
                        dr["Value"] = str;
                        dt.Rows.Add(dr);
                    }
                }
            }
        }
    }
}
