/*
 * Pausing behind an interface, so that Sys.Thread can replace real sleeps.
 */
using System;

namespace West.Interfaces {
	public interface IThreadOps {
		void Sleep(int milliseconds);
		void Sleep(TimeSpan time);
	}
}
