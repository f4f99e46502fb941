using System.Windows;

namespace IXVEVO.SCCM.Asset
{
    /// <summary>
    /// Modal message under a title; its one button closes it.
    /// </summary>
    public partial class CommonDialog : Window
    {
        public enum CommonDialogType
        {
            Warn
        }

        public CommonDialog(CommonDialogType type, string title, string message)
        {
            this.InitializeComponent();
            this.Title = title;
            this.ui_Message.Text = message;
        }
    }
}
