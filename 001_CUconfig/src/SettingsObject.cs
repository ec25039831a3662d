/*
 * Defines the named choices offered in the port settings lists. Grej gives each choice a Name that
 * ToString returns, so list controls show it as text; each subclass adds the value GetSettings
 * copies into PortSettings, and StopBit and DataBitlength also keep an EtaxValue string. The
 * static All arrays are the full option sets, and the settings control selects index 0 of each as
 * its default.
 */
using System;
using System.IO.Ports;

namespace CUconfig
{
	[Serializable]
	public abstract class Grej
	{
		private string _name;
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public override string ToString()
		{
			return Name;
		}
	}

	public class FlowControl : Grej
	{
		private bool _value;
		public bool Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public FlowControl(string name, bool value)
		{
			Name = name;
			Value = value;
		}

		/// <summary>
		/// Value true becomes RTS handshaking in SPort.Open and HARD in the change command.
		/// </summary>
		public static FlowControl[] All = new FlowControl[]
		                                	{
		                                	   new FlowControl("No flow control", false),
                                               new FlowControl("Hardware flow control", true)
		                                	};
	}


	public class StopBit : Grej
	{
		private StopBits _value;

		public StopBits NativeValue
		{
			get { return _value; }
			set { _value = value; }
		}

		private string _etaxValue;

		public string EtaxValue
		{
			get { return _etaxValue; }
			set { _etaxValue = value; }
		}

		public StopBit(string name, string etax, StopBits value)
		{
			Name = name;
			EtaxValue = etax;
			NativeValue = value;
		}

		public static StopBit[] All = new StopBit[]
		                              	{
		                              		new StopBit("1 stopbit", "1", StopBits.One),
                                            new StopBit("2 stopbits", "2", StopBits.Two)
		                              	};

	}
	
	public class DataBitlength : Grej
	{
		private int _value;

		public int NativeValue
		{
			get { return _value; }
			set { _value = value; }
		}

		private string _etaxValue;

		public string EtaxValue
		{
			get { return _etaxValue; }
			set { _etaxValue = value; }
		}

		/// <summary>
		/// The name and the Etax text are derived from the length, for example 7 gives "7 bits" and
		/// "7".
		/// </summary>
		public DataBitlength(int length)
		{
			Name = length + " bits";
			EtaxValue = length.ToString();
			NativeValue = length;
		}

		public static DataBitlength[] All = new DataBitlength[]
		                                    	{
		                                    		new DataBitlength(8),
		                                    		new DataBitlength(7)
		                                    	};
	}
}
