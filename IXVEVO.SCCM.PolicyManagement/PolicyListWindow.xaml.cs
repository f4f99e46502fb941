/*
 * Window whose code only loads the layout defined in its markup.
 */
using System.Windows;

namespace IXVEVO.SCCM.PolicyManagement
{
    public partial class PolicyListWindow : Window
    {
        public PolicyListWindow()
        {
            this.InitializeComponent();
        }
    }
}
