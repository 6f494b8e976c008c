/*
 * Appends label/value rows describing the machine's processors and memory caches to a
 * caller-supplied DataTable, which must already have "Label" and "Value" columns. Each
 * Win32_Processor instance adds up to three rows (Manufacturer, Version, Name), and any property
 * that comes back null gets no row. The Win32_CacheMemory query then adds one "Cache" row per
 * cache instance.
 */
using System;
using System.Management;
using System.Data;

namespace Sherlock.Library
{
    public class Processor
    {
        public void GetProcessor(DataTable dt)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_Processor");
            
            foreach (ManagementObject result in searcher.Get())
            {
                if ((string)result.GetPropertyValue("Manufacturer") != null)
                {
                    DataRow drMan = dt.NewRow();
                    drMan["Label"] = "Manufacturer";
                    drMan["Value"] = (string)result.GetPropertyValue("Manufacturer");
                    dt.Rows.Add(drMan);
                }

                if ((string)result.GetPropertyValue("Version") != null)
                {
                    DataRow drVer = dt.NewRow();
                    drVer["Label"] = "Version";
                    drVer["Value"] = (string)result.GetPropertyValue("Version");
                    dt.Rows.Add(drVer);
                }

                if ((string)result.GetPropertyValue("Name") != null)
                {
                    DataRow drName = dt.NewRow();
                    drName["Label"] = "Name";
                    drName["Value"] = (string)result.GetPropertyValue("Name");
                    dt.Rows.Add(drName);
                }
            }

            // The cache query runs once, after every processor's rows, so each cache appears once.
            ManagementObjectSearcher cacheSearcher = new ManagementObjectSearcher("Select * from Win32_CacheMemory");

            foreach (ManagementObject cache in cacheSearcher.Get())
            {
                int intCache = Convert.ToInt32(cache.GetPropertyValue("InstalledSize"));
                string cacheMemory = string.Empty;
                // Sizes are in kilobytes. For example, 64 gives "64  kilobyte primary memory
                // cache", and 512 gives "512  kilobytes secondary memory cache" followed by two
                // newlines. A size of exactly 100 matches neither test, so the row is added with
                // an empty value.
                if (intCache < 100)
                {
                    cacheMemory = cache.GetPropertyValue("InstalledSize").ToString() + "  kilobyte primary memory cache";
                }
                if (intCache > 100)
                {
                    cacheMemory = cache.GetPropertyValue("InstalledSize").ToString() + "  kilobytes secondary memory cache" + Environment.NewLine + Environment.NewLine;
                }
                DataRow dr = dt.NewRow();
                dr["Label"] = "Cache";
                dr["Value"] = cacheMemory;
                dt.Rows.Add(dr);
            }
        }
    }
}
