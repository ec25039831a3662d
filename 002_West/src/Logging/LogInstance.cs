/*
 * Builds log text from a message, optional context tags and a list of key/value items, then hands
 * it to an ILogger at a given level. Each Write method formats through FormatMessage or
 * FormatError, then calls the logger's Write. Items set through the indexer stay on the instance
 * and are printed with every later message and error.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace West.Logging
{
    public class LogInstance
    {
        private readonly ILogger _logFactory;
        /// <summary>
        /// A list rather than a dictionary, so items print in the order their keys were first set.
        /// </summary>
        private readonly List<Tuple<string, object>> _items = new List<Tuple<string, object>>();

        public string SubSystemName { get; set; }

        public LogInstance(ILogger logFactory, string subSystem)
        {
            _logFactory = logFactory;
            SubSystemName = subSystem;
        }

        public object this[string key]
        {
            // Write-only: a key that is already present is replaced in its original position, and
            // a new key is added at the end. Keys are compared with ordinal ==.
            set
            {
                for (int i = 0; i < _items.Count; i++)
                {
                    if (_items[i].Item1 == key)
                    {
                        _items[i] = new Tuple<string, object>(key, value);
                        return;
                    }
                }
                _items.Add(new Tuple<string, object>(key, value));
            }
        }

        /// <summary>
        /// With Context "App", SubSystemName "Db" and one item user = 5, "Connected" becomes "[App]
        /// [Db] Connected", a newline, then "user = 5" and a newline; empty or null tags are left
        /// out.
        /// </summary>
        public string FormatMessage(string message)
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(_logFactory.Context))
            {
                sb.Append('[').Append(_logFactory.Context).Append("] ");
            }
            if (!string.IsNullOrEmpty(SubSystemName))
            {
                sb.Append('[').Append(SubSystemName).Append("] ");
            }
            sb.AppendLine(message);
            WriteItems(sb);

            return sb.ToString();
        }

        public string FormatError(string message, Exception e)
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(_logFactory.Context))
            {
                sb.Append('[').Append(_logFactory.Context).Append("] ");
            }
            if (!string.IsNullOrEmpty(SubSystemName))
            {
                sb.Append('[').Append(SubSystemName).Append("] ");
            }
            sb.AppendLine(message);
            WriteItems(sb);
            // Walks the exception chain from outermost to innermost and prints the stack trace
            // only for the innermost one, for example "Exception: outer", "IOException: inner",
            // then the trace.
            while (e != null)
            {
                sb.Append(e.GetType().Name).Append(": ").AppendLine(e.Message);
                if (e.InnerException == null)
                {
                    sb.AppendLine(e.StackTrace);
                }
                e = e.InnerException;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Wraps the given exception and message.
        /// </summary>
        /// <param name="e">The exception to wrap with an additional message.</param>
        /// <param name="message">The message to 'wrap' around the given excepion.</param>
        /// <returns>An exception object containing both the supplied message and exception.</returns>
        public Exception Wrap(Exception e, string message)
        {
            // The wrapper's message holds the tags, the items and the trailing newline that
            // FormatMessage adds.
            return new Exception(FormatMessage(message), e);
        }

        public void WriteDebug(string message)
        {
            _logFactory.Write(LogLevel.Debug, FormatMessage(message));
        }

        public void WriteError(string message, Exception e)
        {
            _logFactory.Write(LogLevel.Error, FormatError(message, e));
        }

        public void WriteError(string message)
        {
            _logFactory.Write(LogLevel.Error, FormatMessage(message));
        }

        public void WriteInfo(string message)
        {
            _logFactory.Write(LogLevel.Info, FormatMessage(message));
        }

        private void WriteItems(StringBuilder sb)
        {
            foreach (var item in _items)
            {
                // A null value prints as "null"; any other value prints through its ToString.
                sb.Append(item.Item1).Append(" = ").AppendLine(item.Item2 != null ? item.Item2.ToString() : "null");
            }
        }
    }
}
