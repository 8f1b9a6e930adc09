/*
 * Queries Windows Terminal Services through wtsapi32 P/Invoke about the current session, and lists
 * the processes on the local server with each owner SID resolved to account, domain and SID type
 * through LookupAccountSidW. GetAllAccountProcesses builds that list, returns it as an array and
 * caches it in the static ProcessList, then sets Initialised. The RetrieveProcessInfo overloads
 * build the cache only while Initialised is false, then search it with List.Find. Each search key
 * goes through the static FilterProcessName or FilterProcessId field, which the predicates read,
 * so the filter must be set just before its Find. GetNumberOfInstances counts distinct
 * user-and-session pairs running the current executable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace DorveTo
{
	public static class IsTerminalServer
	{
		private const int CurrentServerHandle = 0;
		private static bool Initialised;
		/// <summary>
		/// Sequential layout mirrors the native WTS_PROCESS_INFO record so PtrToStructure can read
		/// each array element, so the field order must stay as it is.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct WtsProcessInfo
		{
			public Int32 SessionId;
			public Int32 ProcessId;
			public IntPtr ProcessNamePointer;
			public IntPtr UserSidPointer;
		}

		/// <summary>
		/// Member position is the native WTS_INFO_CLASS number passed to
		/// WTSQuerySessionInformation, so order matters: SessionId is 4, ClientName 10 and
		/// ClientProtocolType 16.
		/// </summary>
		internal enum WtsInfoClass
		{
			InitialProgram,
			ApplicationName,
			WorkingDirectory,
			OemId,
			SessionId,
			UserName,
			WinStationName,
			DomainName,
			ConnectState,
			ClientBuildNumber,
			ClientName,
			ClientDirectory,
			ClientProductId,
			ClientHardwareId,
			ClientAddress,
			ClientDisplay,
			ClientProtocolType,
			IdleTime,
			LogonTime,
			IncomingBytes,
			OutgoingBytes,
			IncomingFrames,
			OutgoingFrames,
			ClientInfo,
			SessionInfo
		}


		[DllImport("wtsapi32.dll", EntryPoint = "WTSEnumerateProcessesW", SetLastError = true, CharSet = CharSet.Unicode)]
		private static extern bool WTSEnumerateProcesses(
			System.IntPtr hServer,
			int Reserved,
			int Version,
			ref IntPtr ppProcessInfo,
			ref int pCount
			);
		[DllImport("wtsapi32.dll", SetLastError = true)]
		private static extern void WTSFreeMemory(IntPtr pMemory);

		[DllImport("advapi32.dll", EntryPoint = "LookupAccountSidW", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern bool LookupAccountSidW(
			[MarshalAs(UnmanagedType.LPWStr)] string lpSystemName,
			IntPtr lpSid,
			StringBuilder lpName,
						ref int cchName,
			StringBuilder lpReferencedDomainName,
						ref int cchReferencedDomainName,
			out SID_NAME_USE p6);

		/// <summary>
		/// Starts at 1 and the rest follow in sequence, so SidTypeGroup is 2 and SidTypeComputer is
		/// 9.
		/// </summary>
		internal enum SID_NAME_USE
		{
			SidTypeUser = 1,
			SidTypeGroup,
			SidTypeDomain,
			SidTypeAlias,
			SidTypeWellKnownGroup,
			SidTypeDeletedAccount,
			SidTypeInvalid,
			SidTypeUnknown,
			SidTypeComputer
		}

		[DllImport("Wtsapi32.dll", EntryPoint = "WTSQuerySessionInformation", SetLastError = true)]
		static extern bool WTSQuerySessionInformation(System.IntPtr hServer,
													  int sessionId,
													  WtsInfoClass wtsInfoClass,
													  out System.IntPtr ppBuffer,
													  out uint pBytesReturned);

		public static bool IsRunningOnTerminalServer()
		{
			System.IntPtr ppBuffer = System.IntPtr.Zero;
			int protocolType = 0;
			uint pB = 0;
			try
			{
				// IntPtr.Zero selects the local server and -1 the caller's own session; if the
				// query fails the method returns false without reading the buffer.
				if (WTSQuerySessionInformation(System.IntPtr.Zero, ProcessIdCurrentWTSAPi, WtsInfoClass.ClientProtocolType,
											   out ppBuffer, out pB))
				{
					// The protocol is read as a 16-bit value; 1 or 2 means a remote client
					// protocol, while 0, the console, falls through to the final false.
					protocolType = Marshal.ReadInt16(ppBuffer);
					if (protocolType == 1 || protocolType == 2)
						return true;
				}
				else
				{
					return false;
				}
			}
			finally
			{
				// Freeing in finally releases the WTS buffer on every return path, including the
				// early returns inside the try.
				if (ppBuffer != System.IntPtr.Zero) WTSFreeMemory(ppBuffer);
			}

			return false;
		}
		public static int GetTerminalServerSessionID()
		{
			System.IntPtr ppBuffer = System.IntPtr.Zero;
			uint pC = 0;
			Int32 sID = 0;
			try
			{
				if (WTSQuerySessionInformation(System.IntPtr.Zero, ProcessIdCurrentWTSAPi, WtsInfoClass.SessionId,
											   out ppBuffer, out pC))
				{
					sID = Marshal.ReadInt32(ppBuffer);
				}
				else
				{
					// A failed query returns 0, which callers cannot tell apart from a real
					// session 0.
					return 0;
				}
			}
			finally
			{
				if (ppBuffer != System.IntPtr.Zero) WTSFreeMemory(ppBuffer);
			}
			return sID;
		}


		/// <summary>
		/// -1 is the WTS value for the current session; it is passed as a session id, not a process
		/// id.
		/// </summary>
		private const Int32 ProcessIdCurrentWTSAPi = (int)(-1);



		public static string GetTerminalServerClientNameWTSAPI()
		{
			uint pC;
			IntPtr ppBuffer = IntPtr.Zero;
			string ClientName = "";
			try
			{
				WTSQuerySessionInformation(IntPtr.Zero, ProcessIdCurrentWTSAPi, WtsInfoClass.ClientName,
									 out ppBuffer, out pC);
				// The returned buffer is read as a single-byte string and returned directly.
				ClientName = Marshal.PtrToStringAnsi(ppBuffer);
				return ClientName;
			}
			finally
			{
				ppBuffer = IntPtr.Zero;
			}
		}
		public static int GetNumberOfInstances(out Hashtable appInstances)
		{
			string myProcessName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
			int runningInstances = 0;
			bool shouldAdd;
			string processKey;
			appInstances = new Hashtable();
			// When the current executable's name matches, case-insensitively, the string
			// StringResolver gives for id 58502, the process scan is skipped and the count is
			// fixed at 1.
			if (String.Compare(myProcessName, StringResolver.GetErrorMessage(58502), true) != 0)
			{
				ProcessInfo[] pi = GetAllAccountProcesses();
				foreach (ProcessInfo ps in pi)
				{
					shouldAdd = String.Compare(ps.ProcessName, myProcessName, true) == 0;
					if (shouldAdd)
					{
						// One key per user and session: two copies run by the same user in session
						// 2 add one entry, and a third copy by another user in session 3 makes the
						// count 2.
						processKey = ps.SID + "_" + ps.SessionID;
						if (appInstances.ContainsKey(processKey) == false)
						{
							appInstances.Add(processKey, ps);
						}
					}
				}
				runningInstances = appInstances.Count;
			}
			else
			{
				runningInstances = 1;
			}
			return runningInstances;
		}
		/// <summary>
		/// Gets all account processes.
		/// </summary>
		/// <returns></returns>
		[System.Security.SecuritySafeCritical]
		public static ProcessInfo[] GetAllAccountProcesses()
		{
			List<ProcessInfo> aryProcesses = new List<ProcessInfo>();

			IntPtr ppProcessInfo = IntPtr.Zero;
			int cntProcess = 0;
			try
			{
				// Reserved must be 0 and Version 1; on success ppProcessInfo points at cntProcess
				// contiguous records.
				bool retVal = WTSEnumerateProcesses(IntPtr.Zero, 0, 1, ref ppProcessInfo, ref cntProcess);
				if (retVal != false)
				{
					// A separate cursor walks the array so ppProcessInfo keeps the base address
					// that the finally block frees.
					var intPtr = ppProcessInfo;
					for (int i = 0; i < cntProcess; i++)
					{
						WtsProcessInfo wtspi = (WtsProcessInfo)Marshal.PtrToStructure(intPtr, typeof(WtsProcessInfo));
						var sPName = Marshal.PtrToStringUni(wtspi.ProcessNamePointer);
						var sPPid = wtspi.ProcessId;
						var sWTSSID = wtspi.SessionId;
						string account = "";
						string domain = "";
						SID_NAME_USE type = default(SID_NAME_USE);
						GetNamesFromSid(wtspi.UserSidPointer, ref account, ref domain, ref type);
						aryProcesses.Add(new ProcessInfo(sPPid, sWTSSID, sPName, account, domain, type.ToString()));
						// The cursor advances by one record, which is 24 bytes in a 64-bit process
						// (two 4-byte ints, two 8-byte pointers) and 16 bytes in a 32-bit one.
						intPtr = (IntPtr)(Marshal.SizeOf(typeof(WtsProcessInfo)) + intPtr.ToInt64());
					}
				}
			}
			catch
			{
			}
			finally
			{
				// Runs even after the empty catch swallows an exception, so the cache and
				// Initialised are set with whatever records were read, possibly none; tt is 1 only
				// when a buffer came back, and only then is it freed.
				bool isNull;
				int tt = 1;
				if (ppProcessInfo == System.IntPtr.Zero)
				{
					tt = 0;
				}
				else
				{
					tt = 1;
				}
				isNull = tt == 1;
				if (isNull == true)
				{
					WTSFreeMemory(ppProcessInfo);
				}
				ProcessList = aryProcesses;
				Initialised = true;
			}
			return aryProcesses.ToArray();
		}
		/// <summary>
		/// Gets the process info for the process with the given name.
		/// </summary>
		/// <param name="processname">The processname.</param>
		/// <returns></returns>
		public static ProcessInfo RetrieveProcessInfo(string processname)
		{
			// The cache is filled only on first use; later calls search that snapshot unless
			// GetAllAccountProcesses is called again to refresh it.
			if (Initialised == false)
			{
				GetAllAccountProcesses();
			}
			FilterProcessName = processname;
			// Find returns the first exact, case-sensitive name match, or the default value when
			// none matches.
			return ProcessList.Find(GetProcessInfo);
		}

		public static ProcessInfo RetrieveProcessInfo(int pid)
		{
			if (Initialised == false)
			{
				GetAllAccountProcesses();
			}
			FilterProcessId = pid;
			// Find returns the first record whose ProcessId equals pid, or the default value when
			// none matches.
			return ProcessList.Find(GetInfoFromProcessid);
		}

		private static int FilterProcessId;
		private static string FilterProcessName;
		private static List<ProcessInfo> ProcessList = new List<ProcessInfo>();
		static bool GetProcessInfo(ProcessInfo pi)
		{
			bool retval;
			if (string.Equals(pi.ProcessName, FilterProcessName))
				retval = true;
			else
				retval = false;
			return retval;
		}

		static bool GetInfoFromProcessid(ProcessInfo pi)
		{
			bool retval = false;
			int processid = 0;
			processid = pi.ProcessId;
			if (processid == FilterProcessId)
			{
				retval = true;
				return retval;
			}
			return retval;
		}

		/// <summary>
		/// Gets the names from sid.
		/// </summary>
		/// <param name="SID">The sid.</param>
		/// <param name="account">The account.</param>
		/// <param name="domain">The domain.</param>
		/// <param name="accountType">Type of the account.</param>
		[System.Security.SecuritySafeCritical]
		private static void GetNamesFromSid(IntPtr SID, ref string account, ref string domain, ref SID_NAME_USE accountType)
		{
			StringBuilder sbAccountName = new StringBuilder();
			StringBuilder domainName = new StringBuilder();
			// The sizes start at 0 so the first LookupAccountSidW call only writes back the
			// character counts both buffers need.
			int numAccountCharacters = 0;
			int numDomainCharacters = 0;
			SID_NAME_USE accountType2 = default(SID_NAME_USE);
			// get the buffer sizes
			LookupAccountSidW(null, SID, sbAccountName, ref numAccountCharacters, domainName, ref numDomainCharacters, out accountType2);

			// get the account account and associated type
			sbAccountName = new StringBuilder(numAccountCharacters);
			// The builders are sized from those counts so the second call can fill in the account
			// and domain names.
			domainName = new StringBuilder(numDomainCharacters);
			var bRetVal = LookupAccountSidW(null, SID, sbAccountName, ref numAccountCharacters, domainName, ref numDomainCharacters, out accountType2);

			// assign
			account = sbAccountName.ToString();
			domain = domainName.ToString();
			accountType = accountType2;
		}
	}


}
