// Plays the part of the drive-test host, which is not part of this project: it raises the per-test
// events of one write-read-verify pass, with the counts taken from the command line.
using System;
using osv_interlib;

ulong reads = 0, writes = 0, comparison_fails = 0;
if (args.Length < 3 || !ulong.TryParse(args[0], out reads) || !ulong.TryParse(args[1], out writes) || !ulong.TryParse(args[2], out comparison_fails))
{
	Console.Error.WriteLine("usage: dotnet run --project example -- <reads> <writes> <comparison failures>");
	return 1;
}

osv_event_delegate handler = osv_event =>
{
	string line = osv_event.object_type + " " + osv_event.state;
	if (osv_event.result is interlib_osv_test_progress_wrv progress)
		line += " reads=" + progress.num_reads + " writes=" + progress.num_writes + " comparison_fails=" + progress.num_comparison_fails;
	Console.WriteLine(line);
};

interlib_osv_event wrv_event = new interlib_osv_event();
handler(wrv_event);
wrv_event.state = INTERLIB_OSV_EVENTS_STATE.OSV_EVENT_TEST_IN_PROGRESS;
wrv_event.result = new interlib_osv_test_progress_wrv { num_reads = reads, num_writes = writes, num_comparison_fails = comparison_fails };
handler(wrv_event);
return 0;
