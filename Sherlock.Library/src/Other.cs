/*
 * Lists device descriptions found under the USB and HID enumeration keys of ControlSet001 as rows
 * with an empty label. Each subtree is walked recursively by GetSubKeys.
 */
using System;
using System.Collections;
using System.Data;
using Microsoft.Win32;

namespace Sherlock.Library
{
	/// <summary>
	/// Summary description for Other.
	/// </summary>
	public class Other
	{
        public void GetOther(DataTable dt)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\ControlSet001\Enum\USB\");
            // A missing key is skipped, so that branch contributes no rows.
            if (key != null)
            {
                GetSubKeys(key, dt);
                key.Close();
            }

            RegistryKey key1 = Registry.LocalMachine.OpenSubKey(@"SYSTEM\ControlSet001\Enum\HID");
            if (key1 != null)
            {
                GetSubKeys(key1, dt);
                key1.Close();
            }
        }

        /// <summary>
        /// The walk is depth-first: each child's whole subtree is written before this key's own
        /// sorted list. Deeper rows therefore come first, and each level is sorted only among its
        /// direct children.
        /// </summary>
        private void GetSubKeys(RegistryKey SubKey, DataTable dt)
        {
            ArrayList array = new ArrayList();

            foreach (string strKeys in SubKey.GetSubKeyNames())
            {
                if (strKeys != null)
                {
                    RegistryKey key;
                    try
                    {
                        key = SubKey.OpenSubKey(strKeys);
                    }
                    catch (System.Security.SecurityException)
                    {
                        // A key that only the system account may read is left out, with all below it.
                        continue;
                    }

                    if (key.GetValue("DeviceDesc") != null)
                    {
                        // A newline is appended to each description, so every Value ends with
                        // Environment.NewLine. Sort then orders these texts with the default
                        // comparer.
                        array.Add(key.GetValue("DeviceDesc").ToString() + System.Environment.NewLine);
                    }

                    GetSubKeys(key, dt);
                    key.Close();
                }
            }

            array.Sort();

            foreach (string strDevices in array)
            {
                DataRow dRow = dt.NewRow();
                dRow["Label"] = string.Empty;
                dRow["Value"] = strDevices;
                dt.Rows.Add(dRow);
            }
        }
    }
}
