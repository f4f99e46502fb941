/*
 * Window whose code only loads the layout defined in its markup.
 */
using System.Windows;

namespace IXVEVO.SCCM.TaskManagement
{
    public partial class TaskListWindow : Window
    {
        public TaskListWindow()
        {
            this.InitializeComponent();
        }
    }
}
