/*
 * Builds the unit's commands and reads its replies over an SPort. Two command styles are used:
 * text lines such as "ver 0" and "com ...", whose one-line reply GetDataResponse returns, and
 * framed commands of STX, a letter, optional fields and ETX followed by a two-hex-digit checksum,
 * whose reply ReadResponse sorts into ACK, NACK or a data frame. Each command method calls Connect
 * and then writes and reads on the port it is given, so the caller owns opening and closing. Reads
 * wait up to TIMEOUT per byte and throw when the unit stays silent.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.ComponentModel;
using West;

namespace CUconfig
{
	public static class PP
	{
		public static void Connect(SPort port, int round = 0)
		{
        }

		public static object GetInfo(SPort port)
		{
            Connect(port, 0);
            
            // Sent whole as one piece with an empty trailer; the unit answers with one text line.
            string send = "ver 0\r\n";
            string trailer = "";

            Console.WriteLine(send);

            port.Write(send, trailer);
            
            
            Console.WriteLine("Port written OK");

            return GetDataResponse(port);
		}

        public static object ChangeCOM(SPort port, PortSettings settings)
        {
            Connect(port, 0);

            Console.WriteLine(settings.Baud);
            
            
            // Example: 19200 baud, hardware flow, even parity, two stop bits and 7 data bits give
            // "com 19200 HARD EVEN 2 7", and the trailer " 0\r\n" then ends the line.
            string send = "com " + settings.Baud;
            if (settings.HardwareFlowControl)
                send += " HARD";
            else
                send += " NONE";

            // Mark and Space parity add no word here, nor does OnePointFive in the stop bit step
            // below.
            if (settings.Parity == System.IO.Ports.Parity.None)
                send += " NO";
            else if (settings.Parity == System.IO.Ports.Parity.Even)
                send += " EVEN";
            else if (settings.Parity == System.IO.Ports.Parity.Odd)
                send += " ODD";

            if (settings.StopBits == StopBits.One)
                send += " 1";
            else if (settings.StopBits == StopBits.Two)
                send += " 2";
            

            send += " " + settings.DataBits;

            string trailer = " 0\r\n";

            Console.WriteLine(send);
            port.Write(send, trailer);


            Console.WriteLine("Port written OK");

            return GetDataResponse(port);
            
        }


        


        /// <summary>
        /// Holds the lp path given to the latest GetJournal call.
        /// </summary>
        public static string logpath;
		
        //this essentially gets the entire journal into a string.
        public static object GetJournal(SPort port, BackgroundWorker bw, string lp)
		{
            logpath = lp;
		    // index counts journal records from 0 and is both the record number sent and the
		    // progress value reported.
		    int index = 0;
		    string paddedIndex = "";
		    string journal = "";

		    while (true)
		    {
                Connect(port, 0);

                paddedIndex = index.ToString();
                
                // Left-pads the number to eight digits, for example 42 becomes "00000042".
                if (paddedIndex.Length == 1)
                    paddedIndex = "0000000" + paddedIndex;
                else if (paddedIndex.Length == 2)
                    paddedIndex = "000000" + paddedIndex;
                else if (paddedIndex.Length == 3)
                    paddedIndex = "00000" + paddedIndex;
                else if (paddedIndex.Length == 4)
                    paddedIndex = "0000" + paddedIndex;
                else if (paddedIndex.Length == 5)
                    paddedIndex = "000" + paddedIndex;
                else if (paddedIndex.Length == 6)
                    paddedIndex = "00" + paddedIndex;
                else if (paddedIndex.Length == 7)
                    paddedIndex = "0" + paddedIndex;
                else if(paddedIndex.Length == 8)
                {
                    //then the length is ok!                    
                }

                string command = ControlByte.STX + "R" + paddedIndex + ControlByte.ETX;
                string checksum = CalculateChecksum(command);

                // Reported before each request, so the handler sees the index being fetched; the
                // BackgroundWorker must have WorkerReportsProgress set or this call throws.
                bw.ReportProgress(index);

                port.Write(command, checksum);

                // A NACK reply ends the loop and returns the text gathered so far; any data frame
                // is appended and the next index requested.
                var response = ReadResponse(port);

                // No more is returned
                if (response == Response.NACK)
                    return journal;

                journal += response.ParsedData;

                index++;
		    }

		}

        public static object ClearJournal(SPort port)
		{
            Connect(port, 0);

            // The checksum covers the whole frame, STX and ETX included, and is written right
            // after it.
            string command = ControlByte.STX + "D" + ControlByte.ETX;
            string checksum = CalculateChecksum(command);

            port.Write(command, checksum);

            return ReadResponse(port);

		}

        public static object UndoClearJournal(SPort port)
		{
            Connect(port, 0);

            string command = ControlByte.STX + "W" + ControlByte.ETX;
            string checksum = CalculateChecksum(command);

            port.Write(command, checksum);

            return ReadResponse(port);
		}

		public static void ChangeComParameters(SPort port, PortSettings ps)
		{
            Connect(port, 0);

			// Any parity other than None and Even, including Mark and Space, is sent as ODD.
			var parity = ps.Parity == System.IO.Ports.Parity.None ? "NO" : ps.Parity == System.IO.Ports.Parity.Even ? "EVEN" : "ODD";

			var sb = new StringBuilder();
			sb.Append(ControlByte.STX);
			sb.Append("C");
			// Each field is padded to eight characters, for example 9600 becomes "9600" plus four
			// spaces, giving a fixed-width record between the C and ETX.
			sb.Append(ps.Baud.ToString().PadRight(8, ' '));
			sb.Append(ps.HardwareFlowControl ? "HARD    " : "NONE    ");
			sb.Append(parity.PadRight(8, ' '));
			sb.Append(ps.StopBits == StopBits.One ? "1       " : "2       ");
			sb.Append(ps.DataBits.ToString().PadRight(8, ' '));
			sb.Append(ControlByte.ETX);
			var data = sb.ToString();
			var cs = CalculateChecksum(data);

			port.Write(data, cs);

			var res = ReadResponse(port);

			// Unlike the other commands, this one reports a refused change by throwing instead of
			// returning the reply.
			if (res != Response.ACK)
				throw new Exception();
		}

		private static Response ReadResponse(SPort port)
		{
			// Other bytes, such as BUSY, are passed over until ACK, NACK or the STX of a frame.
			var head = port.Read(TIMEOUT).First(c => c == ControlByte.ACK || c == ControlByte.NACK || c == ControlByte.STX);
			if (head == ControlByte.ACK)
				return Response.ACK;
			if (head == ControlByte.NACK)
				return Response.NACK;

			// The frame's text runs up to ETX, and its two checksum characters follow.
			var data = new string(port.Read(TIMEOUT).TakeWhile(c => c != ControlByte.ETX).ToArray());
			// Reads and discards the two checksum characters so they are not taken as the start of
			// the next reply.
			port.Read(TIMEOUT).Take(2).ToArray();

			return new Response { ParsedData = data };
        }



		/// <summary>
		/// Applied as the SerialPort ReadTimeout, so it bounds each single byte wait, not a whole
		/// reply.
		/// </summary>
		private static readonly TimeSpan TIMEOUT = TimeSpan.FromMilliseconds(3000); 
        
        private static string GetDataResponse(SPort port)
		{
            Console.WriteLine("1");

            // The reply is one text line, returned without its CR LF ending. A silent line raises
            // a TimeoutException from ReadByte.
            var line = port.Read(TIMEOUT).TakeWhile(c => c != '\n').ToArray();
            Console.WriteLine("3");


            // TrimEnd drops the CR left before the LF, for example "0\r\n" gives "0".
            return new string(line).TrimEnd('\r');
		}

        
        private static string CalculateChecksum(string data)
		{
			// Sums the code page 850 bytes of the frame into an int and keeps the low byte as two
			// uppercase hex digits: bytes totalling 300 give 300 % 256 = 44, sent as "2C".
			var sum = Encoding.GetEncoding(850).GetBytes(data).Aggregate(0, (current, b) => current + b);
			return (sum % 256).ToString("X2");
		}
	}
}
