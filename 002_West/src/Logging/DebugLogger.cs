using System;

namespace West.Logging
{
    /// <summary>
    /// Produces no output itself. Write only raises Message, so nothing is recorded unless a
    /// handler is attached.
    /// </summary>
    public class DebugLogger : ILogger
    {
        public string Context { get; set; }

        public virtual LogInstance New(string subContext = null)
        {
            return new LogInstance(this, subContext);
        }

        public event EventHandler<MessageEventArgs> Message;

        /// <summary>Raises the <see cref="Message"/> event.</summary>
        /// <param name="logLevel">The <see cref="LogLevel"/> of the log message.</param>
        /// <param name="message">The log message text.</param>
        protected virtual void OnMessage(LogLevel logLevel, string message)
        {
            // Copied to a local so a handler removed on another thread between the check and the
            // call cannot leave a null delegate to invoke.
            var handler = Message;
            if (handler != null)
            {
                handler(this, new MessageEventArgs { LogLevel = logLevel, Message = message });
            }
        }

        /// <summary>Writes a message to the log.</summary>
        /// <param name="logLevel">The level of message this is, Error, Warning, etc.</param>
        /// <param name="message">The message to be written.</param>
        public virtual void Write(LogLevel logLevel, string message)
        {
            OnMessage(logLevel, message);
        }
    }
}
