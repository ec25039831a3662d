using System;
using log4net;
using log4net.Config;

namespace West.Logging
{
    public class Log4NetLogger : ILogger
    {
        private readonly ILog _logger;

        public string Context { get; set; }

        public Log4NetLogger()
            : this("Default")
        {
        }

        /// <summary>
        /// XmlConfigurator.Configure reads log4net settings from the application configuration. It
        /// runs on every construction, and its configuration is global to log4net, not per logger.
        /// </summary>
        public Log4NetLogger(string name)
        {
            _logger = LogManager.GetLogger(name);
            XmlConfigurator.Configure();
        }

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
            // Subscribers are notified before log4net writes. For an unmapped level Message is
            // still raised, and then the switch throws.
            OnMessage(logLevel, message);
            switch (logLevel)
            {
                case LogLevel.Debug:
                    _logger.Debug(message);
                    break;

                case LogLevel.Info:
                    _logger.Info(message);
                    break;

                case LogLevel.Warning:
                    _logger.Warn(message);
                    break;

                case LogLevel.Error:
                    _logger.Error(message);
                    break;

                // Only Debug, Info, Warning and Error are mapped.
                default:
                    throw new ArgumentOutOfRangeException("logLevel");
            }
        }
    }
}
