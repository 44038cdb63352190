/*
 * Runs registered cleanup handlers when the application domain unloads or the process exits, and
 * declares the enums, result classes and callback delegates used to report test events.
 * ModuleUninitializer is a stack-backed singleton: AddHandler pushes handlers under a static lock,
 * and the unload callback takes the same lock and invokes every stored handler, latest-added first
 * because Stack enumerates from its top. The osv_interlib types are plain data: an
 * interlib_osv_event carries an object type, a state and a result object.
 */
using System;
using System.Collections;
using System.Runtime.ConstrainedExecution;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Security;



namespace CrtImplementationDetails
{
    /// <summary>
    /// Derives from the non-generic Stack, so handlers are stored as objects and cast back to
    /// EventHandler when enumerated.
    /// </summary>
    internal class ModuleUninitializer : Stack
    {
        /// <summary>
        /// Shared by AddHandler and SingletonDomainUnload so a push and the unload pass do not run
        /// at the same time on different threads.
        /// </summary>
        private static object @lock;
        internal static ModuleUninitializer _ModuleUninitializer;

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            // Passing lockTaken by ref to Monitor.Enter records whether the lock was really taken,
            // so the finally block only exits a lock this thread holds, even if entry is
            // interrupted.
            bool lockTaken = false;
            // Marks the following try as a constrained execution region so the finally that
            // releases the lock is prepared before the try body runs.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                // Prepares the handler ahead of time so it can be invoked later inside the
                // constrained region of the unload path.
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }

        /// <summary>
        /// The static constructor runs before any static member is first used, so the lock exists
        /// before the singleton is built and before AddHandler can be reached through it.
        /// </summary>
        [SecurityCritical]
        static ModuleUninitializer()
        {
            @lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            // One delegate is subscribed to both events, so either domain unload or process exit
            // triggers the same handler pass.
            EventHandler handler = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        [SecurityCritical]
        [PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                // Stack enumeration starts at the top: if handler A was added and then handler B,
                // B runs before A.
                foreach (EventHandler handler in this)
                {
                    handler(source, arguments);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }
    }
}
namespace osv_interlib {
	/// <summary>
	/// Only NOT_STARTED is explicit at 255; the rest count up from STARTED = 0, giving PASSED 1,
	/// FAILED 2, IN_PROGRESS 3, CANCELLED 4, EXCLUDED 5 and REQUIRESINPUT 6.
	/// </summary>
	public enum INTERLIB_OSV_EVENTS_STATE
	{
		OSV_EVENT_TEST_NOT_STARTED = 255,

		OSV_EVENT_TEST_STARTED = 0,

		OSV_EVENT_TEST_PASSED,

		OSV_EVENT_TEST_FAILED,

		OSV_EVENT_TEST_IN_PROGRESS,

		OSV_EVENT_TEST_CANCELLED,

		OSV_EVENT_TEST_EXCLUDED,

        OSV_EVENT_TEST_REQUIRESINPUT

    }

	public enum INTERLIB_OSV_TEST_RESULT_TYPES
	{
		OSV_TEST_RESULT_TYPE_EVENT_LOG_SEARCH = 0,

		OSV_TEST_RESULT_TYPE_COMMON = 1,

		/// <summary>
		/// Declared out of numeric order: FAILURE_WRV is 3 and PROGRESS_WRV is 2.
		/// </summary>
		OSV_TEST_RESULT_TYPE_FAILURE_WRV = 3,

		OSV_TEST_RESULT_TYPE_PROGRESS_WRV = 2,


	}



	public enum INTERLIB_OSV_LIB_STATUS
	{
		OSV_LIB_STATUS_NOT_APPLICABLE = -260,

		OSV_LIB_STATUS_NOT_SUPPORTED = -259,

		/// <summary>
		/// This is the same value as the NOT_STARTED status in the solsalio status enum.
		/// </summary>
		OSV_LIB_STATUS_NOT_OPERATION_NOT_STARTED = -261




	}







	public enum INTERLIB_OSV_EVENT_OBJECT_TYPES
	{
		OSV_EVENT_OBJECT_TYPE_TEST = 0,

		OSV_EVENT_OBJECT_TYPE_TEST_GROUP,

		OSV_EVENT_OBJECT_TYPE_TEST_SEQUENCE




	};

	public enum Interlib_ConditionType
	{
		Equals = 0,
		NotEquals = 1,
		Greater = 2,
		Lesser = 3,
		Contains = 4,
		NotContains = 5,
		None = 6
	}

	public enum Interlib_ConditionValueType
	{
		Number = 0,
		Text = 1,
		TrueOrFalse = 2,
		Enum = 3
	}

	public enum Interlib_ConditionalOperator
	{
		AND = 0,
		OR = 1
	}

	public enum Interlib_ParamListType
	{
		Exclusions = 0,
		Inclusions = 1
	}

	public enum Interlib_ParameterName
	{
		SearchString = 0,
		TestDuration = 1,
		DefaultBehaviour = 2,
		ThreadCPUAffinity = 4,
		AccessRange = 5,
		XferSize = 6,
		IOPattern = 7,
		DataPattern = 8,
		DataVerification = 9,
		TransferLengthInBytes = 10,
		PercentOfLBACoverage = 11,
		BlockSize = 12,
		DiffType = 13,
		MaxLBA = 14,
		EraseMode = 15,
		SelfTestMode = 16,
		FirmwarePath = 17,
		StopExecutionOnFailure = 18,
		ReadWriteTestMode = 19,
		ExclusionItem = 20,
		ThresholdLifeUsed = 21,
		ExclusionFileName = 22,
		InclusionItem = 23,
		Default = 255
	}

	public enum Interlib_ProductType
	{
		Teton = 0,
		Kilimanjaro = 1,
		Optimus = 2,
		CloudSpeed = 3,
		XceedIOPS = 4
	}

	/// <summary>
	/// Each code equals an Interlib_TestGroupCode value plus a small offset, for example SMARTTrip
	/// 513 = DriveDiagnostics 512 + 1 and SecureErase 1028 = DriveClean 1024 + 4.
	/// </summary>
	public enum Interlib_TestCode
	{
		NoFormatCorrupt = 256,
		NoCommandTimeOut = 257,
		NoFrameRecoveryFailures = 258,
		NoSataTransferError = 259,
		NoCRITMsg = 260,
		NoWARNMsg = 261,
		HoldupIsGood = 262,
		FTL_in_op_mode = 263,
		KCQList = 264,
		DriveAssert = 265,
		PortSpeedCheck = 266,
		FTLRunLevelCheck = 267,
		FlashIdMistmath = 268,
		MissingPortCheck = 269,
		SlowDrive = 270,
		SMARTTrip = 513,
		GListCount = 514,
		CRCCount = 515,
		SelfTestResult = 516,
		VerifyLinkRate = 517,
		LifeUsed = 518,
		CheckIfDriveReady = 519,
		MergeGListPList = 1024,
		Format = 1025,
		Sanitize = 1026,
		ResetSMART = 1027,
		ClearDriveEventLog = 1030,
		VerifyModePages = 2048,
		VerifyInqPages = 2049,
		VerifyReadCap = 2050,
		UpdateFirmware = 2051,
		VerifyFeatures = 2052,
		FullDriveWriteReadVerify = 4096,
		SelfTestShort = 4097,
		SelfTestExtended = 4098,
		NANDLife = 8192,
		PECycle = 8193,
		SecureErase = 1028,
		Reliability = 16384,
		Performance = 16385
	}

	public enum Interlib_TestGroupCode
	{
		NTF = 256,
		DriveDiagnostics = 512,
		DriveClean = 1024,
		Firmware = 2048,
		DriveReadWriteVerify = 4096,
		Hardware = 8192,
		LifeChecks = 16384
	}

	public enum Interlib_TestModeCode
	{
		/// <summary>
		/// NTF, LITE, DEST and FDF are single bits 1, 2, 4 and 8; NTF_LITE 3 is NTF plus LITE, ALL
		/// 15 is all four, and IVT 16 lies outside ALL.
		/// </summary>
		IVT = 16,
		ALL = 15,
		LITE = 2,
		NTF_LITE = 3,
		NTF = 1,
		DEST = 4,
		FDF = 8
	}

	public enum Interlib_ValueValidationType
	{
		None = 0,
		Hex = 1,
		Range = 2,
		AllowedValues = 3,
		KCQ = 4,
		KCQList = 5,
		FirmwarePath = 6
	}

	public enum Interlib_WRV_Test_Mode
	{
		ReadWriteVerify = 0,
		WriteOnly = 1,
		ReadOnly = 2
	}



	public class interlib_osv_test_result_common
	{
	}

	public class interlib_osv_test_result_search_text
	{
	}

	/// <summary>
	/// One per-test event: what kind of object it is about, its state, and the result it carries.
	/// </summary>
	public class interlib_osv_event
	{
		public INTERLIB_OSV_EVENT_OBJECT_TYPES object_type;

		/// <summary>
		/// Defaults to NOT_STARTED (255) because the zero value of this enum means STARTED.
		/// </summary>
		public INTERLIB_OSV_EVENTS_STATE state = INTERLIB_OSV_EVENTS_STATE.OSV_EVENT_TEST_NOT_STARTED;

		/// <summary>
		/// Typed as the base class, so it can hold an event log search result or a
		/// read-write-verify progress object.
		/// </summary>
		public interlib_osv_test_result_common result;
	}

	public class interlib_osv_drive_verify_failure
	{
		public ushort failing_byte;

		public ulong failing_lba;

		public byte[] actual_data;

		public byte[] expected_data;

		public uint data_len;
	}



	public class interlib_osv_test_result_event_log_search : interlib_osv_test_result_common
	{
		public string search_string;

		public string event_log_path;

		public interlib_osv_test_result_search_text match;

	}

	public class interlib_osv_test_progress_wrv : interlib_osv_test_result_common
	{
		public ulong num_reads;

		public ulong num_read_fails;

		public ulong num_writes;

		public ulong num_write_fails;

		public ulong num_comparison_fails;

		public ulong num_total_write;

	}
	/// <summary>
	/// Callback with no arguments, for signalling that execution has completed.
	/// </summary>
	public delegate void execution_completion_delegate();
	/// <summary>
	/// Callback that receives a single interlib_osv_event as it is reported.
	/// </summary>
	public delegate void osv_event_delegate(interlib_osv_event osv_event);
}
