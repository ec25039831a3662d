using System;
using System.Windows;
using System.Windows.Threading;

using System.Reflection;

#pragma warning disable 1591

namespace CUconfig {
    public partial class App {

        // Manage assembly resolves in the App class:
        protected override void OnStartup(StartupEventArgs e) {
                // We have embedded some DLLs as resources in this project.
                // Here is where we unpack known library DLLs and plug previously unknown
                // library DLLs (stored in the resource) when required.
            AppDomain.CurrentDomain.AssemblyResolve +=
                    new ResolveEventHandler((s, args) => { // Unnamed function: first argument is the listener and the second the resolved name
                        // Embedded libraries are looked up under the "JournalReader." prefix plus
                        // the simple assembly name; version and culture are ignored.
                        String resourceName = "JournalReader." + new AssemblyName(args.Name).Name + ".dll";
                        using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                        {
                            if(stream != null) {
                                Byte [] assemblyData = new Byte [stream.Length];
                                stream.Read(assemblyData, 0, assemblyData.Length);
                                return Assembly.Load(assemblyData);
                            }
                        }
                        // Returning null leaves the load to fail normally when no matching
                        // resource exists.
                        return null;
                    });

            // Registered before base.OnStartup, which opens the main window from StartupUri, so
            // both handlers are in place before any window code runs.
            MoreStartup();

            base.OnStartup(e);
        }

        private void MoreStartup() {
                // Catch all unhandled exceptions
            DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(this.OnDispatcherUnhandledException);
        }

        /// <summary>
        /// Only exceptions raised on the UI dispatcher thread arrive here.
        /// </summary>
        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs args) {
            MessageBox.Show(West.MiscHelpers.ToFormattedString(args.Exception),
                "Fel", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
