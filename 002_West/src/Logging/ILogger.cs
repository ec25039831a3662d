using System;

namespace West.Logging
{
    /// <summary>
    /// Ordered from least to most severe, so a numeric comparison can filter by level.
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Warning,
        Error,
    }

    /// <summary>
    /// Defines a logger instance factory.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// LogInstance writes Context in brackets before each message, and leaves it out when it is
        /// null or empty.
        /// </summary>
        string Context { get; set; }

        /// <summary>
        /// Creates a new <see cref="LogInstance"/> instance using this logger.
        /// </summary>
        /// <param name="subContext">The sub part of the application this <see cref="LogInstance"/> is referring to.</param>
        /// <returns>A new <see cref="LogInstance"/> instance.</returns>
        LogInstance New(string subContext = null);

        /// <summary>Raised when a new <see cref="MessageEventArgs"/> got logged.</summary>
        event EventHandler<MessageEventArgs> Message;

        /// <summary>
        /// Writes a new log <paramref name="message"/> using the given <paramref name="logLevel"/>.
        /// </summary>
        /// <param name="logLevel">The <see cref="LogLevel"/> to use.</param>
        /// <param name="message">The message to log.</param>
        void Write(LogLevel logLevel, string message);
    }
}
