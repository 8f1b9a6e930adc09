using System;
using System.ComponentModel;
using System.Diagnostics;

namespace DorveTo
{
	/// <summary>
	/// Immutable snapshot of one process: every value is fixed in the constructor and exposed only
	/// through getters, so a grid bound to it cannot edit rows.
	/// </summary>
	public class ProcessInfo
	{
		private int pid;
		private int sessionid;
		private string processname;
		private string account;
		private string domain;
		private string sidtype;

		/// <summary>
		/// Arguments are stored as given; null strings are kept.
		/// </summary>
		public ProcessInfo(int pid, int sessionid, string processname, string account, string domain, string sidtype)
		{
			this.domain = domain;
			this.account = account;
			this.processname = processname;
			this.sessionid = sessionid;
			this.pid = pid;
			this.sidtype = sidtype;
		}

		/// <summary>
		/// Description text is what the viewer grid shows as the column label.
		/// </summary>
		[Description("Processus ID.")]
		public int Pid
		{
			get { return pid; }
		}

		[Description("ID de la session.")]
		public int SessionId
		{
			get { return sessionid; }
		}

		[Description("Nom du processus.")]
		public string ProcessName
		{
			get { return processname; }
		}

		[Description("Compte parent.")]
		public string Account
		{
			get { return account; }
		}

		[Description("Domaine parent.")]
		public string Domain
		{
			get { return domain; }
		}

		[Description("Type du SID.")]
		public string SIDType
		{
			get { return sidtype; }
		}

		/// <summary>
		/// The owner's account as domain\account, the name the process's SID resolves to.
		/// </summary>
		public string SID
		{
			get { return domain + "\\" + account; }
		}

		public int ProcessId
		{
			get { return pid; }
		}

		public int ProcessID
		{
			get { return pid; }
		}

		public int SessionID
		{
			get { return sessionid; }
		}

		/// <summary>
		/// The product name of the process's main module, read when asked; throws when the process
		/// is gone or cannot be read.
		/// </summary>
		public string ProductName
		{
			get { return Process.GetProcessById(pid).MainModule.FileVersionInfo.ProductName; }
		}
	}
}
