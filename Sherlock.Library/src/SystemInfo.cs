/*
 * Appends a fixed sequence of system rows: inspection date, operating system with version, user
 * name, domain name (only for two specific OS names), system directory and computer name.
 * GetSystem also stores the cleaned OS name in the field that OperatingSystem exposes, so the
 * property reads null until GetSystem has run or a value has been set.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Management;
using System.Text.RegularExpressions;

namespace Sherlock.Library
{
    public class SystemInfo
    {
        private const string OS_XP_PRO = "Microsoft Windows XP Professional";
        private const string OS_2K_PRO = "Microsoft Windows 2000 Professional";
        private string _operatingSystem;
        public string OperatingSystem
        {
            get
            {
                return _operatingSystem;
            }
            set
            {
                if (_operatingSystem != value)
                {
                    _operatingSystem = value;
                }
            }
        }

        public void GetSystem(DataTable dt)
        {
            DataRow drDate = dt.NewRow();
            drDate["Label"] = "Inspected on";
            // Only the date is shown, in the long format of the current culture.
            drDate["Value"] = DateTime.Today.ToLongDateString();
            dt.Rows.Add(drDate);

            using (ManagementObjectSearcher systemSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
            using (ManagementObjectCollection results = systemSearcher.Get())
            {
                foreach (ManagementObject result in results)
                {
                    // Removes everything from the first "|" onward in the WMI Name, so "A|B|C"
                    // becomes "A". The domain check below compares against this cleaned string.
                    _operatingSystem = Regex.Replace(result["name"].ToString(), "\\|.*", string.Empty);

                    DataRow drName = dt.NewRow();
                    drName["Label"] = "Operating System";
                    drName["Value"] = _operatingSystem + " (" + result["version"].ToString() + ")";
                    dt.Rows.Add(drName);
                }
            }

            DataRow drUser = dt.NewRow();
            drUser["Label"] = "User Name";
            drUser["Value"] = Environment.UserName;
            dt.Rows.Add(drUser);

            // This is an exact, case-sensitive comparison. If WMI returns several OS instances,
            // the last one decides.
            if (OS_XP_PRO == _operatingSystem || OS_2K_PRO == _operatingSystem)
            {
                DataRow drDomain = dt.NewRow();
                drDomain["Label"] = "Domain Name";
                drDomain["Value"] = Environment.UserDomainName;
                dt.Rows.Add(drDomain);
            }

            DataRow drDir = dt.NewRow();
            drDir["Label"] = "System Directory";
            drDir["Value"] = Environment.SystemDirectory;
            dt.Rows.Add(drDir);

            DataRow drCompName = dt.NewRow();
            drCompName["Label"] = "Computer Name";
            // GetWMIValue appends a newline after each result, so this value ends in a newline. If
            // the query fails, the value is an empty string.
            drCompName["Value"] = Utilities.GetWMIValue("Name", "Select Name from Win32_ComputerSystem");
            dt.Rows.Add(drCompName);
        }
    }
}
