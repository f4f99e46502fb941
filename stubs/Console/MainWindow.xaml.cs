using System;
using System.Windows;
using System.Windows.Controls;

namespace IXVEVO.SCCM.Stubs.Console
{
    /// <summary>
    /// One button for each of Connector's entry points; a button's caption is the method's name.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly Type connector;

        public MainWindow(Type connector)
        {
            this.InitializeComponent();
            this.connector = connector;
        }

        private void Run_Click(object sender, RoutedEventArgs e)
        {
            this.connector.GetMethod((string)((Button)e.OriginalSource).Content).Invoke(null, null);
        }
    }
}
