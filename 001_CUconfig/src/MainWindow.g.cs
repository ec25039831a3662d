#pragma warning disable 1591

namespace CUconfig {
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        
        #line 97 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock tbInfo;
        
        #line default
        #line hidden
        
        
        #line 253 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBox textBox1;
        
        #line default
        #line hidden
        
        
        #line 306 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button button1;
        
        #line default
        #line hidden
        
        
        #line 313 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button button2;
        
        #line default
        #line hidden
        
        
        #line 320 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button button3;
        
        #line default
        #line hidden
        
        
        #line 350 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBox textBox2;
        
        #line default
        #line hidden
        
        
        #line 382 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textBlock1;
        
        #line default
        #line hidden
        
        
        #line 389 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textBlock2;
        
        #line default
        #line hidden
        
        
        #line 394 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textBlock3;
        
        #line default
        #line hidden
        
        
        #line 406 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBox textBox3;
        
        #line default
        #line hidden
        
        
        #line 414 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBox textBox4;
        
        #line default
        #line hidden
        
        
        #line 422 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.ProgressBar progressBar1;
        
        #line default
        #line hidden
        
        
        #line 425 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button button4;
        
        #line default
        #line hidden
        
        
        #line 431 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock textBlock4;
        
        #line default
        #line hidden
        
        
        #line 520 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button button_test;
        
        #line default
        #line hidden
        
        
        #line 548 "..\..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label label1;
        
        #line default
        #line hidden
        
        
        #line 568 "..\..\..\MainWindow.xaml"
        internal PortSettingsControl portSettings;
        
        #line default
        #line hidden
        
        
        #line 580 "..\..\..\MainWindow.xaml"
        internal PortSettingsControl portSettingsControl1;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Selsatix standard settings;component/mainwindow.xaml", System.UriKind.Relative);            
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.Loaded += new System.Windows.RoutedEventHandler(this.MainWindow_OnLoaded);
            return;
            case 2:
            this.tbInfo = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 3:
            this.textBox1 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 4:
            this.button1 = ((System.Windows.Controls.Button)(target));
            
            #line 311 "..\..\..\MainWindow.xaml"
            this.button1.Click += new System.Windows.RoutedEventHandler(this.button1_Click);
            
            #line default
            #line hidden
            return;
            case 5:
            this.button2 = ((System.Windows.Controls.Button)(target));
            
            #line 317 "..\..\..\MainWindow.xaml"
            this.button2.Click += new System.Windows.RoutedEventHandler(this.button2_Click);
            
            #line default
            #line hidden
            return;
            case 6:
            this.button3 = ((System.Windows.Controls.Button)(target));
            
            #line 324 "..\..\..\MainWindow.xaml"
            this.button3.Click += new System.Windows.RoutedEventHandler(this.button3_Click);
            
            #line default
            #line hidden
            return;
            case 7:
            this.textBox2 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 8:
            this.textBlock1 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 9:
            this.textBlock2 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 10:
            this.textBlock3 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 11:
            this.textBox3 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 12:
            this.textBox4 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 13:
            this.progressBar1 = ((System.Windows.Controls.ProgressBar)(target));
            return;
            case 14:
            this.button4 = ((System.Windows.Controls.Button)(target));
            
            #line 427 "..\..\..\MainWindow.xaml"
            this.button4.Click += new System.Windows.RoutedEventHandler(this.button4_Click);
            
            #line default
            #line hidden
            return;
            case 15:
            this.textBlock4 = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 16:
            this.button_test = ((System.Windows.Controls.Button)(target));
            
            #line 521 "..\..\..\MainWindow.xaml"
            this.button_test.Click += new System.Windows.RoutedEventHandler(this.TestPort);
            
            #line default
            #line hidden
            return;
            case 17:
            
            #line 537 "..\..\..\MainWindow.xaml"
            ((System.Windows.Controls.ComboBox)(target)).SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ComboBox_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 18:
            this.label1 = ((System.Windows.Controls.Label)(target));
            return;
            case 19:
            this.portSettings = ((CUconfig.PortSettingsControl)(target));
            return;
            case 20:
            this.portSettingsControl1 = ((CUconfig.PortSettingsControl)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
