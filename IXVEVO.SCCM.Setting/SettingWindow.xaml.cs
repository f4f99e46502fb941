using IXVEVO.SCCM.HPSMInterface;
using System.Windows;

namespace IXVEVO.SCCM.Setting
{
    /// <summary>
    /// Changes the stored server address; needs no login. Cancel, a button with IsCancel, closes it
    /// with nothing changed.
    /// </summary>
    public partial class SettingWindow : Window
    {
        public SettingWindow()
        {
            this.InitializeComponent();
            this.ui_Url.Text = HPSMInfo.Instance.HPSM_URL;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // An empty field stores no address, so the next Run goes to the login dialog.
            string url = this.ui_Url.Text.Trim();
            HPSMInfo.Instance.HPSM_URL = url.Length == 0 ? null : url;
            this.Close();
        }
    }
}
