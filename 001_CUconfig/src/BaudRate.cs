/*
 * Wraps one selectable baud rate; ToString shows the bare number in lists, and All offers five
 * rates from 115200 down to 9600, in an order the settings panel's default index relies on.
 */
namespace CUconfig
{
	public class BaudRate
	{
		private int _rate;
		public int Rate
		{
			get { return _rate; }
			set { _rate = value; }
		}

		public BaudRate(int rate)
		{
			Rate = rate;
		}

		public override string ToString()
		{
			return Rate.ToString();
		}

		public static BaudRate[] All = new BaudRate[]
		                               	{
											new BaudRate(115200),
											new BaudRate(57600),
											new BaudRate(38400),
											new BaudRate(19200),
											new BaudRate(9600)
		                               	};
	}
}
