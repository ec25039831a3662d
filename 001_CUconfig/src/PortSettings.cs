using System.IO.Ports;

namespace CUconfig
{
	/// <summary>
	/// The line settings that SPort opens a port with and that PP sends to the unit.
	/// </summary>
	public class PortSettings
	{
		public int Baud { get; set; }
		public int DataBits { get; set; }
		public bool HardwareFlowControl { get; set; }
		public Parity Parity { get; set; }
		public StopBits StopBits { get; set; }
	}
}
