/*
 * Implements IDateOps by reading the system clock through DateTime on every access, so separate
 * reads can fall on different days.
 */
using System;

namespace West.Implementation
{
    internal class DateOps : West.Interfaces.IDateOps
    {
        public DateTime Now { get { return DateTime.Now; } }
        public DateTime UtcNow { get { return DateTime.UtcNow; } }
        public DateTime Today { get { return DateTime.Today; } }
        public DateTime Tomorrow { get { return DateTime.Today.AddDays(1); } }
    }
}
