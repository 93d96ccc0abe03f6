/*
 * Declares the Task Scheduler 1.0 COM interfaces for work items, their enumeration and triggers by
 * IID. As IUnknown-based interfaces, calls go through the vtable in declaration order, so methods
 * must stay in MSTask.h order and none may be removed or inserted. Each method returns void, so a
 * failing HRESULT is raised as a COMException rather than returned.
 */
using System;
using System.Runtime.InteropServices;

namespace TaskSchedulerInterop
{
	#region COM interfaces

	// IScheduledWorkItem interface - based on definition in MSTask.h.
	[Guid("a6b952f0-a4b1-11d0-997d-00aa006887ec"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IScheduledWorkItem
	{
		/// <summary>
		/// Adds a trigger and returns both its index, which DeleteTrigger and GetTrigger take, and
		/// the trigger interface.
		/// </summary>
		void CreateTrigger
			([Out] out ushort NewTriggerIndex,
			[MarshalAs(UnmanagedType.Interface), Out] 
			out ITaskTrigger Trigger);

		void DeleteTrigger
			([In] ushort TriggerIndex);

		void GetTriggerCount
			(out ushort Count);

		void GetTrigger
			([In] ushort TriggerIndex,
			[MarshalAs(UnmanagedType.Interface), Out] 
			out ITaskTrigger Trigger);

		void GetTriggerString
			([In] ushort TriggerIndex,
			[MarshalAs(UnmanagedType.LPWStr), Out] 
			out string TriggerString);

		void GetRunTimes
			([MarshalAs(UnmanagedType.Struct), In] SystemTime Begin,
			[MarshalAs(UnmanagedType.Struct), In] SystemTime End, 
			ref ushort Count,
			out IntPtr TaskTimes); // array of pointers to SystemTime objects that we would then have to reconstruct manually

		void GetNextRunTime
			([MarshalAs(UnmanagedType.Struct), In, Out] 
			ref SystemTime NextRun);

		void SetIdleWait
			([In] ushort IdleMinutes,
			[In] ushort DeadlineMinutes);

		void GetIdleWait
			(out ushort IdleMinutes,
			out ushort DeadlineMinutes);

		void Run();

		void Terminate();

		void EditWorkItem
			([In] uint hParent, 
			[In] uint dwReserved);

		void GetMostRecentRunTime
			([MarshalAs(UnmanagedType.Struct), In, Out] 
			ref SystemTime LastRun);
		
		/// <summary>
		/// Receives the status code as an int; the successful values correspond to TaskStatus.
		/// </summary>
		void GetStatus
			([MarshalAs(UnmanagedType.Error)] 
			out int Status);

		void GetExitCode
			(out uint ExitCode);

		void SetComment
			([MarshalAs(UnmanagedType.LPWStr), In] 
			string Comment);

		void GetComment
			([MarshalAs(UnmanagedType.LPWStr), Out] 
			out string Comment);

		void SetCreator
			([MarshalAs(UnmanagedType.LPWStr), In] 
			string Creator);

		void GetCreator
			([MarshalAs(UnmanagedType.LPWStr), Out] 
			out string Creator);

		/// <summary>
		/// SizeParamIndex = 0 ties the array length to DataLen, so callers pass Data.Length there.
		/// </summary>
		void SetWorkItemData
			([In] ushort DataLen,
			[MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0), In] 
			byte[] Data);

		void GetWorkItemData
			(out ushort DataLen,
			out IntPtr Data); // same problem as GetRunTimes

		void SetErrorRetryCount
			([In] ushort RetryCount);

		void GetErrorRetryCount
			(out ushort RetryCount);

		void SetErrorRetryInterval
			([In] ushort RetryInterval);

		void GetErrorRetryInterval
			(out ushort RetryInterval);

		/// <summary>
		/// The bits match TaskFlags, which must be cast to uint.
		/// </summary>
		void SetFlags
			([In] uint Flags);

		void GetFlags
			(out uint Flags);

		void SetAccountInformation
			([MarshalAs(UnmanagedType.LPWStr), In] 
			string AccountName,
			[MarshalAs(UnmanagedType.LPWStr), In] 
			string Password);

		/// <summary>
		/// Only the account name comes back; the password set by SetAccountInformation is not
		/// readable.
		/// </summary>
		void GetAccountInformation
			([MarshalAs(UnmanagedType.LPWStr), Out] 
			out string AccountName);
	}

	// IEnumWorkItems interface - based on definition in MSTask.h
	[Guid("148BD528-A2AB-11CE-B11F-00AA00530503"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface IEnumWorkItems
	{
		/// <summary>
		/// Names receives a pointer to an array of Fetched string pointers, which must be read and
		/// freed manually; Fetched can be below RequestCount when the enumeration ends.
		/// </summary>
		void Next 
			([In] uint RequestCount, 
			out IntPtr Names, 
			out uint Fetched);

		void Skip 
			([In] uint Count);

		void Reset();

		/// <summary>
		/// Clone yields a separate enumerator at the same position.
		/// </summary>
		void Clone
			([MarshalAs(UnmanagedType.Interface), Out] 
			out IEnumWorkItems EnumWorkItems);
	}

	// ITaskTrigger interface - based on definition in MSTask.h. Nothing calls its methods here.
	[Guid("148BD52B-A2AB-11CE-B11F-00AA00530503"),
	InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface ITaskTrigger
	{
	}
	#endregion // COM interfaces
}
