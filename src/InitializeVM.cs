/*
 * Carries the startup authentication result between the progress dialog and the Connector entry
 * points. InitializeHPSMManager sets up the shared manager with the stored server URL on a
 * background task and records whether it is authenticated. IsClosedWindow records that the dialog
 * was closed.
 */
using System.Threading.Tasks;
using IXVEVO.SCCM.Asset.ViewModel;
using IXVEVO.SCCM.HPSMInterface;

namespace IXVEVO.SCCM.PluginConnector
{
    public class InitializeVM : ViewModelBase
    {
        bool isLoggedin = false;
        bool isClosedWindow = false;

        public bool IsLoggedin
        {
            get
            {
                return this.isLoggedin;
            }

            set
            {
                this.isLoggedin = value;
            }
        }

        public bool IsClosedWindow
        {
            get
            {
                return this.isClosedWindow;
            }

            set
            {
                this.isClosedWindow = value;
            }
        }

        public Task<bool> InitializeHPSMManager()
        {
            // Reset before starting, so a null URL or a thrown exception leaves IsLoggedin false
            // and callers fall back to the login dialog.
            this.isLoggedin = false;
            return Task<bool>.Factory.StartNew(() =>
            {
                // With no stored URL, the manager is neither initialized nor queried, and the task
                // returns false.
                if (HPSMInfo.Instance.HPSM_URL != null)
                {
                    HPSMManager.Instance.Initialize(HPSMInfo.Instance.HPSM_URL);
                    Task<bool> IsAuthenticatedTask = HPSMManager.Instance.isAuthenticated(HPSMInfo.Instance.HPSM_URL);
                    IsAuthenticatedTask.Wait();
                    // Written on the background thread; callers read it after the awaited task has
                    // finished.
                    this.isLoggedin = IsAuthenticatedTask.Result;
                }

                return this.isLoggedin;
            });
        }
    }
}
