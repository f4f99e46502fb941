/*
 * Window whose code only loads the layout its markup defines.
 */
using System.Windows;

namespace IXVEVO.SCCM.Report
{
    public partial class ReportListWindow : Window
    {
        public ReportListWindow()
        {
            this.InitializeComponent();
        }
    }
}
