/*
 * Appends network identity rows to a caller's Label/Value table: the host name, one row per
 * address DNS resolves for it, and the first MAC address found among adapter configurations.
 * GetAdapters separately adds one row per network adapter name.
 */
using System.Data;
using System.Net;
using System.Management;

namespace Sherlock.Library
{
	/// <summary>
	/// Summary description for Communication.
	/// </summary>
	public class Communication
	{
        public void GetCommunication(DataTable dt)
        {
            string hostName = Dns.GetHostName();

            DataRow dRow = dt.NewRow();
            dRow["Label"] = "Host Name";
            dRow["Value"] = hostName;
            dt.Rows.Add(dRow);

            IPHostEntry addrList = Dns.GetHostByName(hostName);

            int i = 0;
            foreach (IPAddress addr in addrList.AddressList)
            {
                DataRow dRowIP = dt.NewRow();
                // The pre-increment numbers labels from 1 with no space, so two addresses give "IP
                // Address1" and "IP Address2".
                dRowIP["Label"] = "IP Address" + (i += 1);
                dRowIP["Value"] = addr.ToString();

                dt.Rows.Add(dRowIP);
            }

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_NetworkAdapterConfiguration");

            string mac = null;
            foreach (ManagementObject share in searcher.Get())
            {
                // Only the first non-null MACAddress is kept and later configurations are ignored.
                // If none is found, the row's value is null.
                if (mac == null)
                    mac = (string)share.GetPropertyValue("MACAddress");
            }

            DataRow dRowMAC = dt.NewRow();
            dRowMAC["Label"] = "Network Card MAC Address";
            dRowMAC["Value"] = mac;
            dt.Rows.Add(dRowMAC);           
        }

        public void GetAdapters(DataTable dt)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_NetworkAdapter");
            int count = searcher.Get().Count;
            foreach (ManagementObject share in searcher.Get())
            {
                DataRow dRow = dt.NewRow();
                dRow["Label"] = "Network Adapters";
                // Every name but the last gets a trailing comma, so three adapters read "A, ", "B,
                // ", "C". count comes from an earlier run of the same query.
                if (count > 1)
                    dRow["Value"] = (string)share.GetPropertyValue("Name") + ", ";
                else
                    dRow["Value"] = (string)share.GetPropertyValue("Name");

                dt.Rows.Add(dRow);
                count -= 1;
            }
        }       
    }
}
