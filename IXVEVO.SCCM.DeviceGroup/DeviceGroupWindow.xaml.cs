/*
 * Window whose code only loads the layout its markup defines.
 */
using System.Windows;

namespace IXVEVO.SCCM.DeviceGroup
{
    public partial class DeviceGroupWindow : Window
    {
        public DeviceGroupWindow()
        {
            this.InitializeComponent();
        }
    }
}
