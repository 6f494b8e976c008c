using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Web.Mail;

namespace ExceptionManager
{
	/// <summary>
	/// Reporter class assumes most of the burden for the Exception Manager.
	/// 
	/// Allows the developer to set application name, version, routine, message, etc
	/// </summary>
	public class Reporter
	{
		// private members to store the values of the public variables
		private string mstrAppName  = "";
		/// <summary>
		/// Fields start empty so an unset value writes an empty element rather than failing.
		/// </summary>
		private string mstrAppSerial= "";
		private string mstrVersion  = "";
		private string mstrModule   = "";
		private string mstrRoutine  = "";
		private string mstrMessage  = "";

		public Reporter()
		{

		}
		/// <summary>
		/// then name of the application where the error occured
		/// </summary>
		public string AppName
		{
			get{return mstrAppName;}
			set{mstrAppName = value;}
		} 
		/// <summary>
		/// the Application Registration Key
		/// </summary>
		public string AppSerial
		{
			get{return mstrAppSerial;}
			set{mstrAppSerial = value;}
		}
		/// <summary>
		/// the version of of application that contains the error
		/// </summary>
		public string Version
		{
			get{return mstrVersion;}
			set{mstrVersion = value;}
		}
		/// <summary>
		/// the name of the module where the error ocured
		/// </summary>
		public string Module
		{
			get{return mstrModule;}
			set{mstrModule = value;}
		}
		/// <summary>
		/// the name of the subroutine where the error ocured
		/// </summary>
		public string Routine
		{
			get{return mstrRoutine;}
			set{mstrRoutine = value;}
		}
		/// <summary>
		/// the exception message returned by the 'Catch' statement
		/// </summary>
		public string Message
		{
			get{return mstrMessage;}
			set{mstrMessage=value;}
		}
		/// <summary>
		/// returns the PC Name when the error occurred
		/// </summary>
		public string PCName
		{
			// Machine, user and OS are read when the record is built, not when the Reporter is
			// created.
			get{return Environment.MachineName;}
		}
		/// <summary>
		/// returns the current username
		/// </summary>
		public string UserName
		{
			get{return Environment.UserName;}
		}
		/// <summary>
		/// the operating system of the PC when the error occurred
		/// </summary>
		public string OS
		{
			get{return Environment.OSVersion.ToString();}
		}
		/// <summary>
		/// Writes the XML file on the file system contain all error information
		/// </summary>
		public void WriteException()
		{
			// Any failure while writing the file or showing the prompt is swallowed, so the caller
			// never sees an exception from reporting.
			try
			{
				//Creates the XML Document        
				StringBuilder bldXml = new StringBuilder();
				bldXml.Append("<ExceptionManager>");		
				bldXml.Append("<Exception>");
				// Values go inside CDATA so characters like < and & need no escaping; a value that
				// itself contains "]]>" would end the section early.
				bldXml.Append("<AppName><![CDATA[");
				bldXml.Append(AppName);
				bldXml.Append("]]></AppName>");
				bldXml.Append("<AppSerial><![CDATA[");
				bldXml.Append(AppSerial);
				bldXml.Append("]]></AppSerial>");
				bldXml.Append("<Module><![CDATA[");
				bldXml.Append(Module);
				bldXml.Append("]]></Module>");
				bldXml.Append("<Routine><![CDATA[");
				bldXml.Append(Routine);
				bldXml.Append("]]></Routine>");
				bldXml.Append("<PCName><![CDATA[");
				bldXml.Append(PCName);
				bldXml.Append("]]></PCName>");
				bldXml.Append("<UserName><![CDATA[");
				bldXml.Append(UserName);
				bldXml.Append("]]></UserName>");
				bldXml.Append("<OS><![CDATA[");
				bldXml.Append(OS);
				bldXml.Append("]]></OS>");
				bldXml.Append("<Message><![CDATA[");
				bldXml.Append(Message);
				bldXml.Append("]]></Message>");
				bldXml.Append("<Version><![CDATA[");
				bldXml.Append(Version);
				bldXml.Append("]]></Version>");
				bldXml.Append("</Exception>");
				bldXml.Append("</ExceptionManager>");
	
				StreamWriter writer;
				// Each call appends a complete <ExceptionManager> root, so after a second error
				// the file holds several roots in sequence and is not one well-formed XML
				// document.
				if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\Exception.xml") == true)
				{
					writer = File.AppendText(System.Windows.Forms.Application.StartupPath + "\\Exception.xml");
				} 
				else 
				{
					writer = File.CreateText(System.Windows.Forms.Application.StartupPath + "\\Exception.xml");
				}
				writer.Write(bldXml.ToString());
				writer.Close();

				// The prompt appears only when the log file exists after the write, so the user is
				// asked once per reported error.
				if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\Exception.xml")==true) 
				{
					if(MessageBox.Show(@"An Application Error has occured! Would you like to send information about this error to our Product Support Team?", @"Application Error!", MessageBoxButtons.YesNo, MessageBoxIcon.Error)==DialogResult.Yes)
					{
						// Send Error Message
						SendException();  
					}  
				}  
			}
			catch 
			{
				// do nothing.  This function must suppress all error messages
			}  
		}
		/// <summary>
		/// Sends the Exception.XML file via e-mail for analysis
		/// </summary>
		public void SendException()
		{
			try
			{
				// Any failure in building, attaching or sending is swallowed here and the method
				// returns quietly, leaving the log on disk.
				try
				{
					MailMessage mail = new MailMessage();
					mail.From = "support@errorreports.example";
					mail.To = "developer@errorreports.example";
					// An empty AppName gives a subject of just " Error Log".
					mail.Subject = this.AppName+" Error Log";
					mail.BodyFormat = MailFormat.Html;
					mail.Body = this.AppName+" Error Log";

					MailAttachment attach = new MailAttachment(System.Windows.Forms.Application.StartupPath + "\\Exception.xml");
					mail.Attachments.Add(attach);
					SmtpMail.SmtpServer=System.Configuration.ConfigurationManager.AppSettings["SmtpServer"] ?? "mail.errorreports.example";
					SmtpMail.Send(mail);
					
					// The log is deleted only after Send returns, so a failed send leaves every
					// appended entry in place to go out with the next report.
					File.Delete(System.Windows.Forms.Application.StartupPath + "\\Exception.xml");
				}
				catch 
				{
					// do nothing.  This function must suppress all error messages
					return;
				}  
			}
			catch 
			{
				return;
			}
		}
	}
}
