/*
 * Empty view model with nothing beyond PropertyChanged inherited from ViewModelBase.
 */
using IXVEVO.SCCM.Asset.ViewModel;

namespace IXVEVO.SCCM.TaskManagement.ViewModel
{
    public class TaskListVM : ViewModelBase
    {
    }
}
