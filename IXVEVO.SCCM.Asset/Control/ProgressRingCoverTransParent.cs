using System.Windows.Controls;
using System.Windows.Media;

namespace IXVEVO.SCCM.Asset.Control
{
    /// <summary>
    /// Transparent cover over the window's content, holding an indeterminate progress indicator.
    /// </summary>
    public class ProgressRingCoverTransParent : Grid
    {
        public ProgressRingCoverTransParent()
        {
            this.Background = Brushes.Transparent;
            this.Children.Add(new ProgressBar { IsIndeterminate = true, Width = 200, Height = 16 });
        }
    }
}
