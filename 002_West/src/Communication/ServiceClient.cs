/*
 * Holds one WCF channel made by a channel factory for a fixed address, and runs caller actions on
 * it with retries. The constructor opens the channel at once. Call runs the action and retries
 * after any exception, waiting one second between attempts. When the channel raises Faulted, the
 * handler aborts it and creates a replacement, so a later attempt uses the new channel. Each error
 * is logged through a log instance named after T.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using West.Logging;

namespace West.Communication
{
    public class ServiceClient<T> where T : class
    {
        private readonly ILogger _logger;
        private readonly IChannelFactory<T> _factory;
        private readonly EndpointAddress _address;

        private T _channel;

        public int NumberOfRetries { get; set; }

        public ServiceClient(ILogger logger, IChannelFactory<T> factory, EndpointAddress address)
        {
            _logger = logger;
            _factory = factory;
            _address = address;
            // This counts total attempts, not extra ones. With 3, the action runs at most three
            // times with two one-second pauses.
            NumberOfRetries = 3;
            OpenChannel();
        }

        public void Call(Action<T> fn)
        {
            Call(fn, NumberOfRetries);
        }

        /// <summary>
        /// The counter is incremented after each failure and the exception is rethrown once the
        /// counter reaches the limit. So a limit of 0 or 1 gives a single attempt with no pause.
        /// </summary>
        public void Call(Action<T> fn, int maxNumberOfRetries)
        {
            int numberOfRetries = 0;
            while (true)
            {
                // This is null when CreateChannel failed. That case throws at once and is not
                // retried.
                if (_channel == null)
                    throw new Exception("Communication channel is null");
                try
                {
                    fn(_channel);
                }
                catch (Exception exception)
                {
                    GetLog().WriteError("Client call failed.", exception);
                    if (++numberOfRetries >= maxNumberOfRetries)
                        throw;
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Any existing channel is aborted before it is replaced. If CreateChannel throws, the
        /// error is only logged and _channel stays null, so the next Call throws.
        /// </summary>
        private void OpenChannel()
        {
            if (_channel != null)
            {
                ((ICommunicationObject)_channel).Abort();
                _channel = default(T);
            }
            try
            {
                _channel = _factory.CreateChannel(_address);
                ((ICommunicationObject) _channel).Faulted += OnChannelFaulted;
            }
            catch (Exception exception)
            {
                GetLog().WriteError("Unable to open communication channel", exception);
            }
        }

        /// <summary>
        /// _channel is cleared before OpenChannel runs, so OpenChannel does not abort the faulted
        /// channel a second time.
        /// </summary>
        private void OnChannelFaulted(object sender, EventArgs args)
        {
            GetLog().WriteError("Client proxy entered the Faulted state.");
            var c = (ICommunicationObject)sender;
            c.Abort();
            _channel = default(T);
            OpenChannel();
        }

        /// <summary>
        /// A new log instance is made on every call, named for example "ServiceClient of " followed
        /// by the contract type name.
        /// </summary>
        private LogInstance GetLog()
        {
            return _logger.New("ServiceClient of " + typeof(T).Name);
        }
    }
}
