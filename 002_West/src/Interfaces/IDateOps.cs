/*
 * Clock readings behind an interface; Sys.Date holds the instance callers read.
 */
using System;

namespace West.Interfaces {
	public interface IDateOps {
		DateTime Now { get; }
		DateTime UtcNow { get; }
		DateTime Today { get; }
		DateTime Tomorrow { get; }
	}
}
