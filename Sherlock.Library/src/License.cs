/*
 * Decodes the Windows product key from the registry's DigitalProductId value and adds it as one
 * dashed "Windows License" row. The 15 encoded bytes are treated as one number with key[14] most
 * significant. It is divided by 24 twenty-five times, and each remainder picks a character from
 * digitMap, filling charKey from the end. InsertDashes then splits the 25 characters into groups
 * of five.
 */
using System;
using System.Data;
using Microsoft.Win32;

namespace Sherlock.Library
{
	/// <summary>
	/// Summary description for License.
	/// </summary>
	public class License
	{
        public void GetLicense(DataTable dt)
        {
            // Open Windows registry
            RegistryKey myKey = Microsoft.Win32.Registry.LocalMachine;
            myKey = myKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion");

            char[] digitMap = new char[] {'B','C','D','F','G','H','J','K','M','P','Q','R','T','V','W','X','Y','2','3','4','6','7','8','9'};
            // The encoded key is the 15 bytes of DigitalProductId from offset 52 on. The value must
            // exist and hold at least 67 bytes.
            byte[] digitalPID = (byte[])myKey.GetValue("DigitalProductId");
            myKey.Close();

            byte[] key = new byte[15];
            Array.Copy(digitalPID, 52, key, 0, key.Length);            
            char[] charKey = new char[25];

            for (int i = charKey.Length - 1; i > -1; --i) 
            {
                int digit = 0;
                for (int x = key.Length - 1; x > -1; --x) 
                {
                    // One long-division step: the running remainder times 256 plus the next byte
                    // is divided by 24. The quotient is written back so the next pass divides what
                    // is left.
                    digit = (digit << 8) + Convert.ToInt32(key[x]);
                    key[x] = Convert.ToByte(digit / 24);
                    digit %= 24;
                }
                charKey[i] = digitMap[digit];
            }

            string keystring = string.Empty;
            for (int i = 0; i < (charKey.Length); i++)
            {
                keystring += Convert.ToString(charKey.GetValue(i));
            }

            DataRow dRow = dt.NewRow();
            dRow["Label"] = "Windows License";
            dRow["Value"] = InsertDashes(keystring);
            dt.Rows.Add(dRow);
        }

        private string InsertDashes(string key)
        {
            int n = key.Length;  
			
            int added = 0;
			
            for (int i = 0; i < n; i++) 
            {
                // The check i + added < n keeps dashes off the end. For 25 characters, dashes go
                // in at 5, 11, 17 and 23, giving a 29-character key.
                if (i != 0 && i % 5 == 0 && i + added < n)
                {
                    key = key.Insert(i + added, "-");
                    added++;
                }
            }
  
            return key;
        }
    }
}
