/*
 * Implements IThreadOps by blocking the current thread with Thread.Sleep. Negative durations other
 * than infinite make Thread.Sleep throw ArgumentOutOfRangeException.
 */
using System;
using System.Threading;
using West.Interfaces;

namespace West.Implementation
{
    internal class ThreadOps : IThreadOps
    {
        public void Sleep(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }

        public void Sleep(TimeSpan time)
        {
            Thread.Sleep(time);
        }
    }
}
