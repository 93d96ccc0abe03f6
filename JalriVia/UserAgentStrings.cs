/*
 * Keeps a list of named browser identity strings filled once from an embedded resource, and looks
 * entries up by name or by string with a linear, case-sensitive search that returns the first
 * match or an empty string.
 */
using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Collections;

namespace JalriVia
{
	/// <summary>
	/// Preset browser identities, loaded at construction from the embedded resource
	/// "JalriVia.UserAgents.txt", one "name|user-agent" per line.
	/// </summary>
	public class UserAgentStrings
	{
		public static string DefaultUA = "Quavitix";

		private ArrayList uas;

		public UserAgentStrings()
		{
			uas = new ArrayList();
			Load();
		}

		public UserAgent[] UserAgents
		{
			get
			{
				// Each call returns a new array, so changing it does not affect the list.
				return (UserAgent[])uas.ToArray(typeof(UserAgent));
			}
		}

		public string GetUAString(string name)
		{
			foreach (UserAgent ua in uas)
			{
				if (ua.Name == name)
					return ua.UA;
			}

			return string.Empty;
		}

		public string GetName(string uastring)
		{
			foreach (UserAgent ua in uas)
			{
				if (ua.UA == uastring)
					return ua.Name;
			}

			return string.Empty;
		}

		private bool Load()
		{
			try
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				StreamReader uaReader = new StreamReader(assembly.GetManifestResourceStream("JalriVia.UserAgents.txt"));

				string s;
				while ((s = uaReader.ReadLine())!= null)
				{
					// Splitting into at most two parts keeps any later '|' inside the user-agent;
					// lines without '|' are skipped.
					string[] ua = s.Split(new char[] {'|'}, 2);
					if (ua.Length == 2)
					{
						uas.Add(new UserAgent(ua[0], ua[1]));
					}
				}
				uaReader.Close();
				return true;
			}
			catch (Exception)
			{
				// A missing resource or read error leaves the list as loaded so far; the
				// constructor ignores this result.
				return false;
			}
		}
	}

	public class UserAgent
	{
		string name = string.Empty;
		string uaString = string.Empty;

		public UserAgent(string name, string uaString)
		{
			this.name = name;
			this.uaString = uaString;
		}

		public string UA
		{
			get{ return this.uaString;}
		}

		public string Name
		{
			get{ return this.name;}
		}
	}
}
