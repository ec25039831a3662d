namespace CUconfig.Helpers
{
	public class Parity : Grej
	{
		private System.IO.Ports.Parity _value;

		public System.IO.Ports.Parity NativeValue
		{
			get { return _value; }
			set { _value = value; }
		}

		public Parity(string name, System.IO.Ports.Parity value)
		{
			Name = name;
			NativeValue = value;
		}

		/// <summary>
		/// Index 0, no parity, is the default chosen by PortSettingsControl. Only the parities that
		/// PP encodes are offered.
		/// </summary>
		public static Parity[] All = new Parity[]
		                             	{
		                             		new Parity("No parity", System.IO.Ports.Parity.None),
		                             		new Parity("Even parity", System.IO.Ports.Parity.Even),
		                             		new Parity("Odd parity", System.IO.Ports.Parity.Odd)
		                             	};
	}
}
