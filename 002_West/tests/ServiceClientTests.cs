/*
 * Hosts a one-operation WCF service on a free loopback port and drives it through ServiceClient,
 * checking that a successful call passes its result back once and that a failing call is attempted
 * again, logged and finally rethrown. The shared Counter instance lets the test count how many
 * calls actually reached the service.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using West.Communication;
using West.Logging;
using Xunit;

namespace West.Tests
{
	[ServiceContract]
	public interface ICounter
	{
		[OperationContract]
		int Next(bool fail);
	}

	/// <summary>
	/// Single mode makes the host dispatch every call to the Counter object handed to ServiceHost,
	/// so the test can read its Calls afterwards.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
	public class Counter : ICounter
	{
		public int Calls;

		public int Next(bool fail)
		{
			Calls++;
			if (fail)
				throw new InvalidOperationException("refused");
			return Calls;
		}
	}

	public class ServiceClientTests
	{
		[Fact]
		public void Call_succeeds_or_retries_NumberOfRetries_times_then_rethrows()
		{
			// Port 0 lets the OS pick a free port; the listener is stopped again so the service
			// host can bind it.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();

			var address = new EndpointAddress(string.Format("http://127.0.0.1:{0}/counter", port));
			var counter = new Counter();
			var host = new ServiceHost(counter);
			host.AddServiceEndpoint(typeof(ICounter), new BasicHttpBinding(), address.Uri);
			host.Open();
			var factory = new ChannelFactory<ICounter>(new BasicHttpBinding());
			try
			{
				var logger = new DebugLogger();
				var errors = 0;
				// Each logged message is counted here, and the failing call is expected to produce
				// two.
				logger.Message += (s, e) => errors++;
				var client = new ServiceClient<ICounter>(logger, factory, address) { NumberOfRetries = 2 };

				var result = 0;
				client.Call(c => result = c.Next(false));
				Assert.Equal(1, result);

				Assert.ThrowsAny<Exception>(() => client.Call(c => c.Next(true)));
				// One successful call plus two failed attempts: 1 + 2 = 3 calls reached the
				// service.
				Assert.Equal(3, counter.Calls);
				Assert.Equal(2, errors);
			}
			finally
			{
				// Aborting in finally frees the port and channels even when an assertion fails.
				factory.Abort();
				host.Abort();
			}
		}
	}
}
