/*
 * Lists printers from two registry trees. Network printers under the LanMan print provider's
 * Servers key are labelled by driver, with the UNC name as the value. Local printers under
 * Print\Printers are labelled by driver, with the port as the value. Both walks recurse into every
 * subkey, so nested printer keys are reached as well.
 */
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
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Print\Providers\LanMan Print Services\Servers");

            GetNetworkPrinters(key, dt);
            if (key != null)
                key.Close();

            RegistryKey localKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers");

            GetLocalPrinters(localKey, dt);
            localKey.Close();
        }

        private void GetNetworkPrinters(RegistryKey SubKey, DataTable dt)
        {
            // With the provider key absent, no network rows are added.
            if (SubKey == null)
                return;

            foreach (string subKeyName in SubKey.GetSubKeyNames())
            {
                // add is set when either value exists, so a row may carry only a label or only a
                // value. A key with neither adds no row but is still searched below.
                bool add = false;
                DataRow dRow = dt.NewRow();
                RegistryKey printerKey = SubKey.OpenSubKey(subKeyName);

                if (printerKey.GetValue("Printer Driver") != null)
                {
                    add = true;
                    // A colon is appended, so driver X gives the label "X:".
                    dRow["Label"] = printerKey.GetValue("Printer Driver").ToString() + ":";
                }
                
                if (printerKey.GetValue("uNCName") != null)
                {
                    add = true;
                    dRow["Value"] = printerKey.GetValue("uNCName").ToString();
                }

                if (add)
                {
                    dt.Rows.Add(dRow);
                }

                // Recursion reaches printers nested under each server key. The child key is closed
                // only after its whole subtree is done.
                GetNetworkPrinters(printerKey, dt);
                printerKey.Close();
            }
        }

        /// <summary>
        /// Follows the same rules as GetNetworkPrinters, but takes the Port value in place of uNCName.
        /// </summary>
        private void GetLocalPrinters(RegistryKey SubKey, DataTable dt)
        {
            foreach (string subKeyName in SubKey.GetSubKeyNames())
            {
                DataRow dRow = dt.NewRow();
                bool add = false;
                RegistryKey printerKey = SubKey.OpenSubKey(subKeyName);

                if (printerKey.GetValue("Printer Driver") != null)
                {
                    add = true;
                    // The driver object is concatenated directly, giving the same "driver:" label
                    // form as the network walk.
                    dRow["Label"] = printerKey.GetValue("Printer Driver") + ":";
                }   
             
                if (printerKey.GetValue("Port") != null)
                {
                    add = true;
                    dRow["Value"] = printerKey.GetValue("Port").ToString();
                }

                if (add)
                {
                    dt.Rows.Add(dRow);
                }

                GetLocalPrinters(printerKey, dt);
                printerKey.Close();
            }
        }
    }
}
