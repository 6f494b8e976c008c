/*
 * Adds two rows to the caller's Label/Value table: the sound device name and its description. Each
 * value comes from its own Win32_SoundDevice query through Utilities.GetWMIValue.
 */
using System.Data;
using System.Management;

namespace Sherlock.Library
{
	/// <summary>
	/// Summary description for Audio.
	/// </summary>
	public class Audio
	{
		public void GetAudio(DataTable dt)
		{
			DataRow dRow = dt.NewRow();
			dRow["Label"] = "Multimedia Device Name";
			dRow["Value"] = Utilities.GetWMIValue("Name", "Select Name from Win32_SoundDevice");
			dt.Rows.Add(dRow);

			DataRow dRow2 = dt.NewRow();
			dRow2["Label"] = "Description";
			dRow2["Value"] = Utilities.GetWMIValue("Description", "Select Description from Win32_SoundDevice");
			dt.Rows.Add(dRow2);
		}
	}
}
