/*
 * Enumerations and structs mirroring the Windows Task Scheduler 1.0 definitions in MSTask.h, so
 * managed code can pass trigger days, months, weeks, task flags, status codes and trigger types
 * with the values the service expects.
 */
using System;

namespace JalriVia
{
	#region enumerations

	[Flags]
	public enum DaysOfTheWeek : short
	{
		/// <summary>
		/// Bit flags that combine by OR: Monday | Wednesday is 0x000A.
		/// </summary>
		Sunday = 0x0001,
		Monday = 0x0002,
		Tuesday = 0x0004,
		Wednesday = 0x0008,
		Thursday = 0x0010,
		Friday = 0x0020,
		Saturday = 0x0040
	}

	[Flags]
	public enum MonthsOfTheYear : short
	{
		/// <summary>
		/// One bit per month; all twelve together give 0x0FFF.
		/// </summary>
		January = 0x0001,
		February = 0x0002,
		March = 0x0004,
		April = 0x0008,
		May = 0x0010,
		June = 0x0020,
		July = 0x0040,
		August = 0x0080,
		September = 0x0100,
		October = 0x0200,
		November = 0x0400,
		December = 0x0800
	}

	public enum WhichWeek : short
	{
		/// <summary>
		/// A single week value, not flags, so weeks cannot be combined.
		/// </summary>
		FirstWeek = 1,
		SecondWeek = 2,
		ThirdWeek = 3,
		FourthWeek = 4,
		LastWeek = 5
	}

	[Flags]
	public enum TaskFlags
	{
		Interactive = 0x00000001,
		DeleteWhenDone = 0x00000002,
		Disabled = 0x00000004,
		StartOnlyIfIdle = 0x00000010,
		KillOnIdleEnd = 0x00000020,
		DontStartIfOnBatteries = 0x00000040,
		KillIfGoingOnBatteries = 0x00000080,
		RunOnlyIfDocked = 0x00000100,
		Hidden = 0x00000200,
		RunIfConnectedToInternet = 0x00000400,
		RestartOnIdleResume = 0x00000800,
		SystemRequired = 0x00001000,
		RunOnlyIfLoggedOn = 0x00002000
	}

	// data returned from the GetStatus method on an IScheduledWorkItem.
	public enum TaskStatus
	{
		/// <summary>
		/// In hex these are 0x41300, 0x41301 and 0x41305, the status codes GetStatus reports.
		/// </summary>
		Ready = 267008,
		Running = 267009,
		NotScheduled = 267013
	}

	// enum for the trigger type of a task. Values defined in MSTask.h.
	public enum TriggerType
	{
		RunOnce = 0x00000000,
		RunDaily = 0x00000001,
		RunWeekly = 0x00000002,
		RunMonthly = 0x00000003,
		RunMonthlyDOW = 0x00000004,
		OnIdle = 0x00000005,
		OnSystemStart = 0x00000006,
		OnLogon = 0x00000007
	}

	#endregion 
}

namespace TaskSchedulerInterop
{
	#region assorted structures corresponding to unmanaged structs

	// used with a daily trigger
	internal struct Daily
	{
		/* days between runs */
		public ushort DaysInterval;
	}

	// the SYSTEMTIME struct of the Win32 API
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
	internal struct SystemTime
	{
		/// <summary>
		/// Sequential layout maps these eight ushorts in order onto SYSTEMTIME's WORD fields, so
		/// the order, including DayOfWeek before Day, must not change.
		/// </summary>
		public ushort Year;
		public ushort Month;
		public ushort DayOfWeek;
		public ushort Day;
		public ushort Hour;
		public ushort Minute;
		public ushort Second;
		public ushort Milliseconds;
	}

	#endregion // assorted structures corresponding to unmanaged structs
}
