using System;

namespace West.Logging {
	/// <summary>
	/// Ordered from least to most severe, so a numeric comparison can filter by level.
	/// </summary>
	public enum LogLevel {
		Debug,
		Info,
		Warning,
		Error,
	}

	public interface ILogger {
		/// <summary>
		/// Default context for all log entries.
		/// </summary>
		string Context { get; set; }
		/// <summary>
		/// Creates a now logger with given subcontext and it's own message event.
		/// </summary>
		LogInstance New(string subContext = null);

		/// <summary>
		/// Triggered for all messages.
		/// </summary>
		event EventHandler<MessageEventArgs> Message;
		
		/// <summary>
		/// Log a message.
		/// </summary>
		/// <param name="logLevel"></param>
		/// <param name="message"></param>
		void Write(LogLevel logLevel, string message);
	}
}
