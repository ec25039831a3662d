/*
 * Drives a serial-connected unit from one window: the user picks a port, tests the link, then can
 * send new line settings or clear and restore the journal. Every action follows the same path:
 * check that a port is selected, call OpenPort with the accepted or first-panel settings, run one
 * PP command, show the outcome and call ClosePort, so no port stays open between clicks. Port
 * selection writes both PortName, which most checks read, and PortName2, which OpenPort uses. A
 * successful TestPort enables the second settings panel and the change button, and a successful
 * change stores _acceptedSettings for every later open.
 */
using System.IO;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Input;
using CUconfig.Helpers;
using Label = System.Windows.Controls.Label;


namespace CUconfig
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{

		/// <summary>
		/// Registered as a dependency property so XAML bindings see changes; it is the value the
		/// Test, clear and undo handlers check before opening.
		/// </summary>
		public static readonly DependencyProperty PortNameProperty = DependencyProperty.Register("PortName", typeof(string), typeof(MainWindow));
		public string PortName
		{
			get { return (string) GetValue(PortNameProperty); }
			set { SetValue(PortNameProperty, value); }
		}
        public SPort _port;

        public string PortName2;
        /// <summary>
        /// Asks the system for the current port names on each read, so a rebind picks up ports
        /// added or removed since the last one.
        /// </summary>
        public string[] PortNames
        {
            get { return SPort.GetPortNames(); }
        }

        public string info;
        public string logdir;
        public int read_result;
        // The line settings the unit accepted through button1_Click; null until a change succeeds.
        private PortSettings _acceptedSettings;

        public MainWindow()
        {
            // Set before InitializeComponent so bindings created while the XAML loads resolve
            // against this window's properties such as PortNames and PortName.
            this.DataContext = this;
            InitializeComponent();
            // Escape anywhere in the window ends the whole application.
            this.KeyDown += delegate (object sender, KeyEventArgs args)
            {
                if (args.Key == Key.Escape)
                    System.Windows.Application.Current.Shutdown();
            };
        }

        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Starts with no port chosen, so the handlers that check PortName refuse to run until
            // the user picks one.
            PortName = "";
        }

        private void PortClicked(object sender, RoutedEventArgs e)
        {
            // The clicked button's content is cast to string as the port name, so a button whose
            // content is not a string throws here.
            var btn = (System.Windows.Controls.Primitives.ButtonBase)sender;
            var portname = (string) btn.Content;
            PortName = portname;
            PortName2 = portname;
        }

        /// <summary>
        /// Opens the port with the first panel's line settings and asks for the version. On success
        /// it unlocks the change panel and locks the first panel and the Test button, which freezes
        /// the settings later opens use until the unit accepts new ones.
        /// </summary>
        private void TestPort(object sender, RoutedEventArgs args)
        {
            if (string.IsNullOrEmpty(PortName))
            {
                MessageBox.Show("Select a COM port!");
            }
            else
            {
                try
                {
                    OpenPort();
                    // Any failure here, including a silent unit whose read times out, drops into
                    // the catch below, which still closes the port.
                    info = (string)PP.GetInfo(_port);
                    tbInfo.Text = info; //Write result.
                    MessageBox.Show("Connected!");

                    portSettingsControl1.IsEnabled = true;
                    button1.IsEnabled = true;

                    portSettings.IsEnabled = false;
                    button_test.IsEnabled = false;

                    ClosePort();
                }
                catch
                {
                    MessageBox.Show("Could not connect to the device");
                    ClosePort();
                }
            }
        }

        public void OpenPort()
        {
            // Releases the SerialPort from an earlier call before the same port name is opened
            // again.
            ClosePort();
            // Uses the first panel's settings until the unit accepts the second panel's values,
            // then those, so each open speaks the line the unit currently uses.
            _port = SPort.Open(PortName2, _acceptedSettings ?? portSettings.GetSettings());
        }

        public void ClosePort()
        {
            // The field is cleared before Dispose so a repeat call, or one after a failing
            // Dispose, finds null and does nothing.
            var port = _port;
            _port = null;
            if (port != null)
                port.Dispose();
        }


        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Checks PortName2 rather than PortName; both are set together by the selection
            // handlers.
            if (string.IsNullOrEmpty(PortName2))
            {
                MessageBox.Show("Select a COM port!");
            }
            else {
                try
                {
                    OpenPort();
                    // The new parameters come from the second panel and are sent over the link
                    // with the settings the unit uses now.
                    var settings = portSettingsControl1.GetSettings();
                    info = (string)PP.ChangeCOM(_port, settings);
                    tbInfo.Text = info;

                    // ChangeCOM returns the reply line without its CR LF, and only the exact text
                    // "0" counts as acceptance; for example "0\r\n" from the unit becomes "0" and
                    // the settings are stored.
                    if (info == "0")
                    {
                        // From here on OpenPort uses these values, so later actions talk at the
                        // new speed and framing.
                        _acceptedSettings = settings;
                        MessageBox.Show("COM parameters changed!");
                    }
                    else
                        MessageBox.Show("Failed!");

                    ClosePort();

                }
                catch {
                    MessageBox.Show("Could not connect to the device");
                    ClosePort();
                }
            }
        }


        private void button2_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(PortName))
            {
                MessageBox.Show("Select a COM port!");
            }
            else {
                try
                {
                    OpenPort();
                    // ClearJournal returns ReadResponse's result; only the ACK case counts as
                    // success, while a NACK or a data frame reports failure.
                    var result = PP.ClearJournal(_port);
                    if (result == Response.ACK)
                    {
                        MessageBox.Show("Journal cleared!");
                    }
                    else
                    {
                        MessageBox.Show("Failed to clear Journal!");
                    }

                    ClosePort();

                }
                catch {
                    MessageBox.Show("Could not connect to the device");
                    ClosePort();
                }
            }
        }


        private void button3_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(PortName))
            {
                MessageBox.Show("Select a COM port!");
            }
            else {
                try
                {
                    OpenPort();

                    // Same frame layout as clearing, with W as the command letter, and the reply
                    // is judged the same way.
                    var result = PP.UndoClearJournal(_port);
                    if (result == Response.ACK)
                    {
                        MessageBox.Show("Undo succeded!");
                    }
                    else
                    {
                        MessageBox.Show("Failed to undo!");
                    }

                    ClosePort();
                }
                catch {
                    MessageBox.Show("Could not connect to the device");
                    ClosePort();
                }
            }
        }



        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = (ComboBox)sender;
            // SelectedValue is cast straight to string; a cleared selection gives null, which the
            // IsNullOrEmpty checks treat as no port chosen.
            var portname = (string)comboBox.SelectedValue;
            PortName = portname;
            PortName2 = portname;
        }



        private void button4_Click(object sender, RoutedEventArgs e)
        {
            // The file dialog only picks a folder: CheckFileExists is off, so a typed name that
            // does not exist is accepted, and just its directory goes into textBox2.
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.InitialDirectory = "c:\\";
            dialog.CheckFileExists = false;
            dialog.FileName = "01.bin";

            // ShowDialog returns a nullable bool, so comparing with true also rejects a null
            // result.
            if (dialog.ShowDialog() == true)
            {
                var dir = System.IO.Path.GetDirectoryName(dialog.FileName);
                textBox2.Text = dir;
            }
        }

        private void portSettings_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
