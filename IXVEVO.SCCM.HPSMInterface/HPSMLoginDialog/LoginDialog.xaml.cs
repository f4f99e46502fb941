using IXVEVO.SCCM.HPSMInterface;
using System.Windows;

namespace IXVEVO.SCCM.HPSMLoginDialog
{
    /// <summary>
    /// Asks for the server address and the account. DialogResult is true once the server opened a
    /// session; Cancel, a button with IsCancel, leaves it false.
    /// </summary>
    public partial class LoginDialog : Window
    {
        public LoginDialog()
        {
            this.InitializeComponent();
            this.ui_Url.Text = HPSMInfo.Instance.HPSM_URL;
        }

        private async void Login_Click(object sender, RoutedEventArgs e)
        {
            string url = this.ui_Url.Text.Trim();
            HPSMManager.Instance.Initialize(url);
            if (await HPSMManager.Instance.Login(url, this.ui_User.Text, this.ui_Password.Password))
            {
                HPSMInfo.Instance.HPSM_URL = url;
                this.DialogResult = true;
            }
            else
            {
                this.ui_Message.Text = "The login was refused, or the server did not answer.";
            }
        }
    }
}
