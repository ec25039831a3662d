/*
 * Checks the process-wide Sys switches for guids, time and the date source, which Timeout reads,
 * along with PathOps combining and character checks. The tests share the "Process-wide" collection
 * so other tests that set Sys do not run alongside them.
 */
using System;
using West.Dummies;
using West.Implementation;
using Xunit;

namespace West.Tests
{
	/// <summary>Sys is process-wide, so these run in one collection with the other tests that set it.</summary>
	[Collection("Process-wide")]
	public class SysTests
	{
#pragma warning disable 612
		[Fact]
		public void Overridden_guid_and_time_hold_until_reset_with_null()
		{
			var guid = Guid.NewGuid();
			Sys.OverrideGuid(guid);
			Assert.Equal(guid, Sys.NewGuid());
			Sys.OverrideGuid(null);
			Assert.NotEqual(guid, Sys.NewGuid());

			var then = new DateTime(2000, 1, 1);
			Sys.OverrideNow(then);
			Assert.Equal(then, Sys.Now);
			Sys.OverrideNow(null);
			Assert.NotEqual(then, Sys.Now);
		}
#pragma warning restore 612

		/// <summary>
		/// With the clock at 12:00:00 and a 10-second timeout, the timeout has not expired at
		/// 12:00:10 but has at 12:00:11. Reset restarts the count from the current clock time, and
		/// Timeout.None never expires, even after 10000 days.
		/// </summary>
		[Fact]
		public void Timeout_follows_Sys_Date_and_a_null_Date_falls_back_to_the_clock()
		{
			var clock = new DummyDateOps();
			clock.Set(new DateTime(2020, 1, 1, 12, 0, 0));
			Sys.Date = clock;
			try
			{
				var timeout = Timeout.FromSeconds(10);
				clock.AddSeconds(10);
				Assert.False(timeout.Peek());
				timeout.Check();

				clock.AddSeconds(1);
				Assert.True(timeout.Peek());
				Assert.Throws<TimeoutException>(() => timeout.Check());

				timeout.Reset();
				Assert.False(timeout.Peek());

				var none = Timeout.None;
				clock.AddDays(10000);
				Assert.False(none.Peek());
			}
			finally
			{
				// A null Date puts back a real clock, which the checks below confirm is within a
				// minute of UtcNow.
				Sys.Date = null;
			}
			Assert.NotSame(clock, Sys.Date);
			Assert.True(DateTime.UtcNow - Sys.Date.UtcNow < TimeSpan.FromMinutes(1));
		}

		[Fact]
		public void PathOps_combines_from_the_last_rooted_part_and_finds_invalid_characters()
		{
			// "/x" is rooted, so the parts before it are dropped, giving "/x/c".
			Assert.Equal("/x/c", PathOps.Instance.Combine("a", "b", "/x", "c"));
			Assert.Equal("a", PathOps.Instance.Combine("a"));
			Assert.True(PathOps.Instance.ContainsInvalidChars("a\0b"));
			Assert.False(PathOps.Instance.ContainsInvalidChars("ab"));
			Assert.False(PathOps.Instance.ContainsInvalidChars(null));
		}
	}
}
