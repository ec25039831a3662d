/*
 * Runs the PP protocol calls against a simulated control unit over a socat pseudo-terminal pair
 * and checks the exact bytes each call sends. Each test builds a Unit and queues the reply with
 * Answer before calling PP, so the answer is already waiting. It then calls PP through Unit.Port
 * and reads the sent command back with Received, whose count must equal the command's byte length.
 * The framed calls wrap a payload in STX and ETX followed by two hex digits. In the expected
 * values these digits equal the low byte of the sum of STX, payload and ETX, for example 0x02 +
 * 0x44 + 0x03 = 0x49 for "D".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CUconfig.Helpers;
using Xunit;

namespace CUconfig.Tests
{
	/// <summary>
	/// Plays the control unit on the far end of a socat pty pair, while the code under test holds an
	/// SPort on the near end, opened as MainWindow.OpenPort opens it.
	/// </summary>
	public sealed class Unit : IDisposable
	{
		private readonly Process _socat;
		private readonly System.IO.Ports.SerialPort _line;
		public readonly SPort Port;

		public Unit()
		{
			var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			System.IO.Directory.CreateDirectory(dir);
			var near = Path.Combine(dir, "cu");
			var far = Path.Combine(dir, "unit");
			// socat has to be on the PATH. It creates both pty devices and links them at near and
			// far, so whatever is written to one end is read at the other.
			_socat = Process.Start(new ProcessStartInfo("socat",
				string.Format("pty,raw,echo=0,link={0} pty,raw,echo=0,link={1}", near, far)) { UseShellExecute = false });
			// The links appear asynchronously, so this polls up to 100 times 50 ms, about five
			// seconds, and then goes on regardless; a missing link then fails at Open.
			for (var i = 0; i < 100 && !(System.IO.File.Exists(near) && System.IO.File.Exists(far)); i++)
				Thread.Sleep(50);

			try
			{
				// The far end runs at 57600, the rate that BaudRate.All[1] gives the near end, as
				// the com command in the ChangeCOM test shows.
				_line = new System.IO.Ports.SerialPort(far, 57600) { ReadTimeout = 5000 };
				_line.Open();
				Port = SPort.Open(near, Settings(BaudRate.All[1], FlowControl.All[0]));
			}
			catch
			{
				// Without this the socat process would outlive a constructor that throws, because
				// Dispose never runs for an object that was not built.
				_socat.Kill();
				throw;
			}
		}

		/// <summary>The line settings built the way PortSettingsControl.GetSettings builds them.</summary>
		public static PortSettings Settings(BaudRate baud, FlowControl flow)
		{
			return new PortSettings {
				Baud = baud.Rate,
				DataBits = DataBitlength.All[0].NativeValue,
				HardwareFlowControl = flow.Value,
				Parity = Parity.All[0].NativeValue,
				StopBits = StopBit.All[0].NativeValue,
			};
		}

		public void Answer(string text)
		{
			// Code page 850 is used on both sides. The control characters and ASCII used here map
			// one byte per character, so byte counts in Received equal string lengths.
			var bytes = Encoding.GetEncoding(850).GetBytes(text);
			_line.Write(bytes, 0, bytes.Length);
		}

		/// <summary>What the unit has received, read until count bytes have come.</summary>
		public string Received(int count)
		{
			var bytes = new byte[count];
			// SerialPort.Read may return fewer bytes than asked, so this loops. If the bytes never
			// come, ReadTimeout makes Read throw TimeoutException after five seconds instead of
			// blocking.
			for (var read = 0; read < count; )
				read += _line.Read(bytes, read, count - read);
			return Encoding.GetEncoding(850).GetString(bytes);
		}

		public void Dispose()
		{
			// The ports close before socat is killed, and WaitForExit reaps the process so that no
			// socat is left running after a test.
			Port.Dispose();
			_line.Dispose();
			_socat.Kill();
			_socat.WaitForExit();
		}
	}

	public class PPTests
	{
		private const string STX = "\u0002", ETX = "\u0003", ACK = "\u0006", NACK = "\u0015", BUSY = "\u0016";

		[Fact]
		public void GetInfo_sends_the_version_query_and_returns_the_reply_line()
		{
			using (var unit = new Unit())
			{
				unit.Answer("2.14\r\n");
				Assert.Equal("2.14", PP.GetInfo(unit.Port));
				// This is read after the call because the command is only written during GetInfo;
				// "ver 0\r\n" is 7 bytes. The reply's CR LF is not part of the returned value.
				Assert.Equal("ver 0\r\n", unit.Received(7));
			}
		}

		[Fact]
		public void ChangeCOM_sends_the_new_parameters_and_returns_the_reply()
		{
			using (var unit = new Unit())
			{
				unit.Answer("0\r\n");
				Assert.Equal("0", PP.ChangeCOM(unit.Port, Unit.Settings(BaudRate.All[1], FlowControl.All[1])));
				// 25 bytes of space-separated fields. 57600 and HARD come from BaudRate.All[1] and
				// FlowControl.All[1], and the rest come from index 0 of the other lists.
				Assert.Equal("com 57600 HARD NO 1 8 0\r\n", unit.Received(25));
			}
		}

		[Fact]
		public void ClearJournal_sends_D_with_its_checksum_and_reads_ACK_or_NACK_past_BUSY()
		{
			using (var unit = new Unit())
			{
				unit.Answer(ACK);
				Assert.Same(Response.ACK, PP.ClearJournal(unit.Port));
				Assert.Equal(STX + "D" + ETX + "49", unit.Received(5));

				// The two BUSY bytes are skipped, and the NACK that follows is the result, still
				// the same shared instance.
				unit.Answer(BUSY + BUSY + NACK);
				Assert.Same(Response.NACK, PP.ClearJournal(unit.Port));
			}
		}

		[Fact]
		public void UndoClearJournal_sends_W_with_its_checksum()
		{
			using (var unit = new Unit())
			{
				unit.Answer(ACK);
				Assert.Same(Response.ACK, PP.UndoClearJournal(unit.Port));
				// The checksum follows the same sum: 0x02 + 0x57 + 0x03 = 0x5C.
				Assert.Equal(STX + "W" + ETX + "5C", unit.Received(5));
			}
		}

		[Fact]
		public void GetJournal_reads_records_by_index_until_NACK()
		{
			using (var unit = new Unit())
			{
				var progress = new List<int>();
				var worker = new BackgroundWorker { WorkerReportsProgress = true };
				worker.ProgressChanged += (s, e) => { lock (progress) progress.Add(e.ProgressPercentage); };
				// Two records, each framed with a checksum of "00", with a BUSY between them and a
				// NACK answering the third request, which ends the loop.
				unit.Answer(STX + "first;" + ETX + "00" + BUSY + STX + "second;" + ETX + "00" + NACK);

				Assert.Equal("first;second;", PP.GetJournal(unit.Port, worker, "/tmp"));
				// Each request is R plus an eight-digit index, 13 bytes once framed, so three
				// requests make 39. D7, D8 and D9 rise by one with the last digit.
				Assert.Equal(STX + "R00000000" + ETX + "D7" + STX + "R00000001" + ETX + "D8" + STX + "R00000002" + ETX + "D9",
				             unit.Received(39));
				// ProgressChanged runs on a pool thread when no synchronization context exists, so
				// reports can arrive late and out of order. This waits up to two seconds, and the
				// assertion sorts them.
				for (var i = 0; i < 100 && progress.Count < 3; i++)
					Thread.Sleep(20);
				lock (progress)
					Assert.Equal(new[] { 0, 1, 2 }, progress.OrderBy(x => x));
			}
		}

		[Fact]
		public void ChangeComParameters_sends_fixed_width_fields_and_throws_unless_ACK()
		{
			var settings = new PortSettings {
				Baud = 9600, HardwareFlowControl = false, Parity = System.IO.Ports.Parity.Even,
				StopBits = System.IO.Ports.StopBits.Two, DataBits = 8,
			};
			using (var unit = new Unit())
			{
				unit.Answer(ACK);
				PP.ChangeComParameters(unit.Port, settings);
				// Each field is left-aligned in eight characters. C plus 5 × 8 gives a 41-byte
				// payload, and STX, ETX and two checksum digits bring it to 45. With
				// HardwareFlowControl false the flow field is NONE.
				Assert.Equal(STX + "C9600    NONE    EVEN    2       8       " + ETX + "1F", unit.Received(45));

				unit.Answer(NACK);
				// A NACK reply makes ChangeComParameters throw a plain Exception; Assert.Throws
				// requires that exact type.
				Assert.Throws<Exception>(() => PP.ChangeComParameters(unit.Port, settings));
			}
		}

		[Fact]
		public void A_unit_that_never_answers_gives_a_TimeoutException()
		{
			using (var unit = new Unit())
			{
				// No reply is queued, so the result depends on the read timing out rather than on
				// any answer.
				Assert.Throws<TimeoutException>(() => PP.ClearJournal(unit.Port));
			}
		}
	}
}
