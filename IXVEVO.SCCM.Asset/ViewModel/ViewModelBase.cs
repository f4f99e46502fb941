using System.ComponentModel;

namespace IXVEVO.SCCM.Asset.ViewModel
{
    /// <summary>
    /// Base of the view models that the windows bind to.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
