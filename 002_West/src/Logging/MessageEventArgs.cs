using System;

namespace West.Logging
{
    /// <summary>
    /// Encapsulates all informations of a log message event.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the <see cref="LogLevel"/> of the log message.
        /// </summary>
        /// <value>The <see cref="LogLevel"/> of the log message.</value>
        public LogLevel LogLevel { get; set; }

        /// <summary>
        /// Gets or sets the text of the log message.
        /// </summary>
        /// <value>The text of th log message.</value>
        public string Message { get; set; }
    }
}
