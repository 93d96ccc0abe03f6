/*
 * Holds an email subject and body that derived classes persist through the filename-based Load and
 * Save, which store the subject on the first line and the body after it. Static helpers sit
 * alongside: SendEmail builds a System.Web.Mail message with CDO configuration fields and sends
 * it, and ReplaceCaseInsensitive substitutes text regardless of case.
 */
using System;
using System.Net.Sockets;
using System.IO;

namespace JalriVia
{
	public abstract class CustomEmail
	{
		protected string subject;
		protected string body;

		/// <summary>
		/// Fallbacks that Load(filename) copies in when reading fails; null unless a derived class
		/// assigns them.
		/// </summary>
		protected string DEFAULT_SUBJECT;
		protected string DEFAULT_BODY;

		public abstract bool Load();
		public abstract bool Save();

		/// <summary>
		/// Reads back what Save(filename) wrote: ReadLine takes the subject without its line break
		/// and ReadToEnd keeps every later line as the body. Any exception, such as a missing file,
		/// resets both to the defaults and returns false.
		/// </summary>
		public bool Load(string filename)
		{
			try
			{
				StreamReader sr = File.OpenText(filename);
				subject = sr.ReadLine();
				body = sr.ReadToEnd();
				sr.Close();
				return true;
			}
			catch
			{
				subject = DEFAULT_SUBJECT;
				body = DEFAULT_BODY;
				return false;
			}
		}

		public bool Save(string filename)
		{
			try
			{
				// false overwrites rather than appends; no newline follows the body, so subject
				// "Hi" and body "a\nb" become "Hi\na\nb" and load back unchanged.
				StreamWriter sw = new StreamWriter(filename, false);
				sw.WriteLine(subject);
				sw.Write(body);
				sw.Close();
				return true;
			}
			catch
			{
				return false;
			}
		}

		public string Subject
		{
			get { return subject; }
			set { subject = value; }
		}

		public string Body
		{
			get { return body; }
			set { body = value; }
		}

		public string DefaultSubject
		{
			get{ return DEFAULT_SUBJECT; }
		}
		public string DefaultBody
		{
			get{ return DEFAULT_BODY; }
		}

		public static void SendEmail(string to, string from, string subject, string body, string server)
		{
			SendEmail(to, from, subject, body, server, String.Empty, String.Empty, null);
		}

		public static void SendEmail(string to, string from, string subject, string body, string server, string smtpUsername, string smtpPassword)
		{
			SendEmail(to, from, subject, body, server, smtpUsername, smtpPassword, null);
		}

		public static void SendEmail(string to, string from, string subject, string body, string server, string smtpUsername, string smtpPassword, string[] attachments)
		{
			System.Web.Mail.MailMessage smtp = new System.Web.Mail.MailMessage();
			smtp.From = from;
			smtp.Subject = subject;
			smtp.To = to;
			if (attachments != null)
			{
				foreach (string a in attachments)
					smtp.Attachments.Add(new System.Web.Mail.MailAttachment(a));
			}
			smtp.Body = body;

			// Server is either "host" or "host:port", with port 25 when none is given. A port that
			// is not a number throws FormatException from Int32.Parse. The host is also set as
			// SmtpMail.SmtpServer, which Mono's SmtpMail connects to in place of the field.
			string[] srv = server.Split(':');
			System.Web.Mail.SmtpMail.SmtpServer = srv[0];
			smtp.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserver", srv[0]);
			// cdoSendUsingPort (2) tells CDO to deliver over the network to the SMTP port instead
			// of a local pickup directory.
			smtp.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusing", cdoSendUsingPort);
			if (srv.Length >= 2)
				smtp.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserverport", Int32.Parse(srv[1]));
			else
				smtp.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserverport", 25);

			if (smtpUsername != String.Empty || smtpPassword != String.Empty)
			{
				smtp.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", cdoBasic);
				smtp.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", smtpUsername);
				smtp.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", smtpPassword);
			}

			System.Web.Mail.SmtpMail.Send(smtp);
		}

		private static readonly int cdoBasic = 1;
		private static readonly int cdoSendUsingPort = 2;

		/// <returns>the modified string</returns>
		public static string ReplaceCaseInsensitive(string original, string find, string replacement)
		{
			// Matches are found in a lowercased copy whose indices line up with original, while
			// offset records how far earlier replacements have shifted original. Example: original
			// "aXbx", find "x", replacement "YY": the match at 1 gives "aYYbx" and offset 1, then
			// the match at 3 is edited at 4, giving "aYYbYY".
			string s = original.ToLower();				
			find = find.ToLower(); 
			int pos=0; int offset=0;
				
			while((pos = s.IndexOf(find,pos))!= -1)
			{
				original = original.Remove(pos+offset, find.Length).Insert(pos+offset, replacement);  
				offset += replacement.Length - find.Length;
				pos += Math.Max(find.Length, 1);
			}
			
			return original;
		}
	}
}
