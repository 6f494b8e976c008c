/*
 * Runs a WMI query and joins one named property from every result, placing a newline after each
 * value. A failing property read puts "None" in that value's place, while an exception anywhere
 * else in the query makes the whole call return an empty string.
 */
using System;
using System.Management;
using System.Net.NetworkInformation;

namespace Sherlock.Library
{
    public class Utilities
    {
        public static string GetWMIValue(string pstrPropertyName, string pstrWMIQuery)
        {
            try
            {
                string strResult = string.Empty;
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(pstrWMIQuery))
                using (ManagementObjectCollection results = searcher.Get())
                {
                    foreach (ManagementObject result in results)
                    {
                        // With two results whose values are "A" and "B", the result is "A",
                        // newline, "B", newline.
                        strResult = strResult + GetPropertyValue(result, pstrPropertyName, "None") + Environment.NewLine;
                    }
                }
                return strResult;
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static string GetPropertyValue(ManagementObject pobjMO, string pstrPropertyname, string pstrDefaultValue)
        {
            try
            {
                // A null property casts to null, and the caller's concatenation treats it as
                // empty, so that result contributes only a newline.
                return (string)pobjMO.GetPropertyValue(pstrPropertyname);
            }
            catch (Exception)
            {
                return pstrDefaultValue;
            }
        }
    }
}
