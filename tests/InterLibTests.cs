/*
 * Tests three behaviors: a new event reaches a handler in the not-started state, cleanup handlers
 * added to the module uninitializer run newest first when its private unload method is called
 * through reflection, and device codes print as their member names.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CrtImplementationDetails;
using osv_interlib;
using solsalio;
using Xunit;

public class InterLibTests
{
	[Fact]
	public void NewEventArrivesNotStarted()
	{
		interlib_osv_event received = null;
		osv_event_delegate handler = osv_event => received = osv_event;
		handler(new interlib_osv_event());
		Assert.Equal(INTERLIB_OSV_EVENTS_STATE.OSV_EVENT_TEST_NOT_STARTED, received.state);
	}

	[Fact]
	public void CleanupHandlersRunNewestFirst()
	{
		List<int> ran = new List<int>();
		ModuleUninitializer._ModuleUninitializer.AddHandler((source, arguments) => ran.Add(1));
		ModuleUninitializer._ModuleUninitializer.AddHandler((source, arguments) => ran.Add(2));
		// The unload method is non-public, so reflection needs Instance and NonPublic to reach it.
		typeof(ModuleUninitializer).GetMethod("SingletonDomainUnload", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(ModuleUninitializer._ModuleUninitializer, new object[] { null, EventArgs.Empty });
		Assert.Equal(new[] { 2, 1 }, ran);
	}

	[Fact]
	public void DeviceCodesTurnBackIntoTheirOwnNames()
	{
		// An enum's ToString gives the member name only when a member has that value, otherwise
		// the bare number.
		Assert.Equal("FENLAVAN_TOTAL_CORRECTED_WRITE_ERRORS", ((INTERLIB_FENLAVAN_DEVICE_STATISTICS_FIELDS)19).ToString());
		Assert.Equal("FENLAVAN_TOTAL_UNCORRECTED_WRITE_ERRORS", ((INTERLIB_FENLAVAN_DEVICE_STATISTICS_FIELDS)20).ToString());
		Assert.Equal("INTERLIB_FENLAVAN_DIAG_CTRL_VU_LOCK", ((INTERLIB_FENLAVAN_DIAG_CTRL_CODE)0x14).ToString());
		Assert.Equal("INTERLIB_FENLAVAN_DIAG_CTRL_VU_UNLOCK", ((INTERLIB_FENLAVAN_DIAG_CTRL_CODE)0x15).ToString());
	}
}
