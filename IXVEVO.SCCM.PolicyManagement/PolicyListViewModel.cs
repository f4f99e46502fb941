/*
 * Empty view model that only inherits PropertyChanged from ViewModelBase.
 */
using IXVEVO.SCCM.Asset.ViewModel;

namespace IXVEVO.SCCM.PolicyManagement
{
    public class PolicyListViewModel : ViewModelBase
    {
    }
}
