using System.Data;
using Microsoft.Win32;

namespace Sherlock.Library
{
	/// <summary>
	/// Summary description for Printer.
	/// </summary>
	public class Printer
	{
        public void GetPrinter(DataTable dt)
        {
            RegistryKey key = Registry.LocalMachine;
            key = key.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Print\Providers\LanMan Print Services\Servers");

            // Network printer connections are listed first, then local printers.
            GetSubKeys1(key, dt);
            if (key != null)
                key.Close();

            RegistryKey key3 = Registry.LocalMachine;
            key3 = key3.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers");

            GetSubKeys3(key3, dt);
            key3.Close();
        }

        /// <summary>
        /// A missing Servers key adds nothing. A subkey at any depth adds one row when it has a
        /// Printer Driver, a uNCName, or both. The driver name becomes the Label, with a trailing
        /// colon.
        /// </summary>
        private void GetSubKeys1(RegistryKey SubKey, DataTable dt)
        {
            if (SubKey == null)
                return;

            foreach (string key1 in SubKey.GetSubKeyNames())
            {
                bool add = false;
                // A row is created on every pass but added only when add is set. Rows that are not
                // added never join the table.
                DataRow dRow = dt.NewRow();
                RegistryKey key2 = Registry.LocalMachine;
                key2 = SubKey.OpenSubKey(key1);

                if (key2.GetValue("Printer Driver") != null)
                {
                    add = true;
                    dRow["Label"] = key2.GetValue("Printer Driver").ToString() + ":";
                }
                
                if (key2.GetValue("uNCName") != null)
                {
                    add = true;
                    dRow["Value"] = key2.GetValue("uNCName").ToString();
                }

                if (add)
                {
                    dt.Rows.Add(dRow);
                }

                GetSubKeys1(key2, dt);
                key2.Close();
            }
        }

        /// <summary>
        /// Follows the same rules as GetSubKeys1, but takes the Port value in place of uNCName.
        /// </summary>
        private void GetSubKeys3(RegistryKey SubKey, DataTable dt)
        {
            foreach (string key1 in SubKey.GetSubKeyNames())
            {
                DataRow dRow = dt.NewRow();
                bool add = false;
                RegistryKey key2 = Registry.LocalMachine;
                key2 = SubKey.OpenSubKey(key1);

                if (key2.GetValue("Printer Driver") != null)
                {
                    add = true;
                    dRow["Label"] = key2.GetValue("Printer Driver") + ":";
                }   
             
                if (key2.GetValue("Port") != null)
                {
                    add = true;
                    dRow["Value"] = key2.GetValue("Port").ToString();
                }

                if (add)
                {
                    dt.Rows.Add(dRow);
                }

                GetSubKeys3(key2, dt);
                key2.Close();
            }
        }
    }
}
