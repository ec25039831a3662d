/*
 * Lets the user pick line settings from fixed lists and turns the picks into a PortSettings. The
 * control is its own DataContext, so its lists and Selected properties are the binding sources,
 * and defaults are set before InitializeComponent so the lists show them on load. The Selected
 * properties raise no change notice, so values set from code after load do not reach the view.
 */
using System.Windows.Controls;
using CUconfig.Helpers;

namespace CUconfig
{
	public partial class PortSettingsControl : UserControl
	{
		public BaudRate[] BaudRates
		{
			get { return BaudRate.All; }
		}

		public Parity[] Parities
		{
			get { return Parity.All; }
		}

		public StopBit[] StopBits
		{
			get { return StopBit.All; }
		}

		public DataBitlength[] DataBits
		{
			get { return DataBitlength.All; }
		}

		public FlowControl[] FlowControls
		{
			get { return FlowControl.All; }
		}


		private FlowControl _selectedFlowControl;
		public FlowControl SelectedFlowControl
		{
			get { return _selectedFlowControl; }
			set { _selectedFlowControl = value; }
		}

		private BaudRate _selectedBaudRate;
		public BaudRate SelectedBaudRate
		{
			get { return _selectedBaudRate; }
			set { _selectedBaudRate = value; }
		}

		private Parity _selectedParity;
		public Parity SelectedParity
		{
			get { return _selectedParity; }
			set { _selectedParity = value; }
		}

		private StopBit _selectedStopBit;
		public StopBit SelectedStopBit
		{
			get { return _selectedStopBit; }
			set { _selectedStopBit = value; }
		}

		private DataBitlength _selectedDataBit;
		public DataBitlength SelectedDataBit
		{
			get { return _selectedDataBit; }
			set { _selectedDataBit = value; }
		}


		public PortSettingsControl()
		{
            this.DataContext = this;
			SelectedBaudRate = BaudRate.All[1]; // 57600
			SelectedParity = Parity.All[0];
			SelectedStopBit = StopBit.All[0];
			SelectedDataBit = DataBitlength.All[0];
			SelectedFlowControl = FlowControl.All[0];

			InitializeComponent();
		}

		public PortSettings GetSettings()
		{
			// Every selection must be non-null, since reading a value from an empty one throws.
			return new PortSettings {
				Baud = SelectedBaudRate.Rate,
				DataBits = SelectedDataBit.NativeValue,
				HardwareFlowControl = SelectedFlowControl.Value,
				Parity = SelectedParity.NativeValue,
				StopBits = SelectedStopBit.NativeValue,
			};
		}
	}
}
