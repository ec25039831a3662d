/*
 * Wraps one SerialPort for the protocol code. Open builds and opens the port from a PortSettings,
 * Read hands out received bytes lazily as code page 850 characters, and Write sends strings in
 * order. Because Read iterates over the port itself, each enumeration resumes where the previous
 * one stopped, letting callers read one reply in several passes. Dispose releases the port and can
 * be called more than once.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.Sockets;
using Parity = System.IO.Ports.Parity;

namespace CUconfig
{
    public class SPort : IDisposable
    {
        SerialPort _port;

        public static string[] GetPortNames()
        {
            return SerialPort.GetPortNames();
        }

        public static SPort Open(string portname, PortSettings settings)
        {
            Console.WriteLine("Portname: {0} {1}\n",portname, settings.Baud);

            var port = new SerialPort(portname, settings.Baud, settings.Parity, settings.DataBits, settings.StopBits);

            // Hardware flow control maps to RTS/CTS handshaking, otherwise no handshake is used.
            port.Handshake = settings.HardwareFlowControl ? Handshake.RequestToSend : Handshake.None;
            port.Open();
            Console.WriteLine("Port open OK");
			
            // This is a new port
            return new SPort(port);
        }

        private SPort(SerialPort port)
        {
            _port = port;


        }

        public IEnumerable<char> Read(TimeSpan timeout)
        {
            // Runs only when enumeration starts, since the iterator body is deferred; a byte that
            // does not arrive within the timeout makes ReadByte throw TimeoutException.
            _port.ReadTimeout = (int)timeout.TotalMilliseconds;

            while (true)
            {
                int b = _port.ReadByte();
                if (b < 0)
                    break;
                b &= 255;
                
                yield return System.Text.Encoding.GetEncoding(850).GetChars(new byte[] { (byte)b }, 0, 1)[0];
            }
        }

        public void Write(params string[] data)
        {
            foreach (var piece in data)
            {
                var bytes = System.Text.Encoding.Default.GetBytes(piece);
                _port.Write(bytes, 0, bytes.Length);
            }

            Console.WriteLine("2");
        }

        public void Dispose()
        {
            var port = _port;
            _port = null;

            if (port != null)
                port.Dispose();
        }
    }
}
