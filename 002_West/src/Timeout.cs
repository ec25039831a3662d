using System;

namespace West {
	/// <summary>
	/// The start time is read from Sys.Date.UtcNow, so a stubbed Sys.Date also controls when the
	/// timeout expires.
	/// </summary>
	public class Timeout {
		private DateTime _start;
		private readonly TimeSpan _length;

		public Timeout(TimeSpan length) {
			_length = length;
			// The clock starts at construction, not at the first Peek or Check.
			Reset();
		}

		public void Reset() {
			_start = West.Sys.Date.UtcNow;
		}

		/// <summary>
		/// <returns>If the timeout time has exceeded.</returns>
		/// </summary>
		public bool Peek() {
			// If `UtcNow` is greater than `_start` quite a "lot" of time has passed.
			return West.Sys.Date.UtcNow - _start > _length;
		}

		/// <summary>
		/// <exception>Throws a TimeoutException if timeout has been exceeded.</exception>
		/// </summary>
		public void Check() {
			// Expiry needs strictly more than the length to pass, so a zero length is still
			// unexpired at the exact start instant.
			if (Peek()) {
				throw new TimeoutException();
			}
		}

		public static Timeout None {
			get {
				// Subtracting a start time from UtcNow gives far less than TimeSpan.MaxValue, so
				// this instance never reports expiry.
				return new Timeout(TimeSpan.MaxValue);
			}
		}

		public static Timeout FromHours(double hours) {
			return new Timeout(TimeSpan.FromHours(hours));
		}

		public static Timeout FromSeconds(double seconds) {
			return new Timeout(TimeSpan.FromSeconds(seconds));
		}

		public static Timeout FromMinutes(double minutes) {
			return new Timeout(TimeSpan.FromMinutes(minutes));
		}

		public static Timeout FromMilliSeconds(double milliseconds) {
			return new Timeout(TimeSpan.FromMilliseconds(milliseconds));
		}
	}
}
