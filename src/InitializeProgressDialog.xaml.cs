using System;
using System.Windows;


namespace IXVEVO.SCCM.PluginConnector
{
    /// <summary>
    /// InitializeProgressDialog.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class InitializeProgressDialog : Window
    {

        public InitializeProgressDialog()
        {
            this.InitializeComponent();
            this.Loaded += this.OnLoaded;

            this.Closed += this.InitializeProgressDialog_Closed;
            this.Closing += this.InitializeProgressDialog_Closing;
        }

        /// <summary>
        /// Blocks every close attempt, including the title bar button, while initialization runs.
        /// </summary>
        private void InitializeProgressDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }

        private void InitializeProgressDialog_Closed(object sender, EventArgs e)
        {
            var vm = this.DataContext as InitializeVM;
            if (vm == null)
            {
                return;
            }

            // Records that the window is gone so the load handler does not try to close it again.
            vm.IsClosedWindow = true;
        }

        /// <summary>
        /// async void because it is an event handler, so exceptions from initialization are caught
        /// here: the dialog still closes and IsLoggedin stays false, which leads to the login dialog.
        /// </summary>
        private async void OnLoaded(object sender, RoutedEventArgs e)
        {
            var vm = this.DataContext as InitializeVM;
            if (vm == null)
            {
                return;
            }



            try
            {
                await vm.InitializeHPSMManager();
            }
            catch (Exception)
            {
                // IsLoggedin was reset before the check, so the caller falls back to the login dialog.
            }

            if (vm.IsClosedWindow)
            {
                return;
            }

            // The cancel handler must be detached first, otherwise this Close would be cancelled
            // too.
            this.Closing -= this.InitializeProgressDialog_Closing;
            this.Close();
        }
    }
}
