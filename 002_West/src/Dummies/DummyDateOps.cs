/*
 * Provides a settable fake clock for code that reads time through IDateOps. Reads return a stored
 * DateTime that starts as default(DateTime) until Set is called. The Add methods move the stored
 * value forward or back.
 */
using System;
using West.Interfaces;

namespace West.Dummies
{
    public class DummyDateOps : IDateOps
    {
        private DateTime _value;

        public DateTime Now { get { return _value; } }
        /// <summary>
        /// ToUniversalTime converts Local and Unspecified values as local time and leaves Utc
        /// values as they are.
        /// </summary>
        public DateTime UtcNow { get { return _value.ToUniversalTime(); } }
        /// <summary>
        /// The time of day is dropped, and the result has Kind Unspecified whatever the stored
        /// value's Kind was.
        /// </summary>
        public DateTime Today { get { return new DateTime(_value.Year,_value.Month,_value.Day); } }
        public DateTime Tomorrow { get { return Today.AddDays(1); } }

        public void Set(DateTime value) { _value = value; }
        public void Add(TimeSpan time) { _value += time; }
        public void AddSeconds(double value) { _value = _value.AddSeconds(value); }
        public void AddMinutes(double value) { _value = _value.AddMinutes(value); }
        public void AddHours(double value) { _value = _value.AddHours(value); }
        public void AddDays(double value) { _value = _value.AddDays(value); }
    }
}
