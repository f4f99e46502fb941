/*
 * Static entry points that open this plug-in's modal windows over the application's main window.
 * The task, policy, device-group and report entry points share one sequence. First a progress
 * dialog runs InitializeVM's startup authentication. If that did not log in, a login dialog is
 * shown, and a login made there is checked again against the stored server URL. Only then is the
 * feature window opened. Settings opens directly with none of these checks, and the static
 * constructor makes failed assembly loads look in this assembly's own folder.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using IXVEVO.SCCM.Asset;
using IXVEVO.SCCM.HPSMInterface;
using IXVEVO.SCCM.TaskManagement.ViewModel;
using IXVEVO.SCCM.TaskManagement;
using IXVEVO.SCCM.Report;
using IXVEVO.SCCM.DeviceGroup;
using IXVEVO.SCCM.PolicyManagement;
using IXVEVO.SCCM.Setting;
using System.IO;
using System.Reflection;

namespace IXVEVO.SCCM.PluginConnector
{
    public static class Connector
    {
        /// <summary>
        /// A static constructor runs once per AppDomain, so the resolver is added exactly once,
        /// however many entry points are called.
        /// </summary>
        static Connector()
        {
            // From here on, every assembly lookup in this AppDomain that the runtime cannot
            // satisfy reaches LoadFromSameFolder.
            System.AppDomain.CurrentDomain.AssemblyResolve += LoadFromSameFolder;
        }

        //task

        public static void RunTask()
        {
            // Records whether startup initialization already authenticated; it later decides
            // whether the explicit server check can be skipped.
            bool isLoginState = false;

            // A new view model is made on every call, so no login state is kept between calls; the
            // progress dialog's Loaded handler runs the initialization and this object carries the
            // result back.
            InitializeVM initializeVM = new InitializeVM();
            InitializeProgressDialog loadingProgress = new InitializeProgressDialog
                                                     {
                                                         Owner = Application.Current.MainWindow,
                                                         DataContext = initializeVM
                                                     };
            // ShowDialog blocks until the progress dialog closes, so IsLoggedin is read only after
            // initialization has ended.
            loadingProgress.ShowDialog();

            if (initializeVM.IsLoggedin)
            {
                isLoginState = true;
            }

            // Starts from the startup result; only when that is false does the user get a chance
            // to log in by hand.
            bool isAuthorized = isLoginState;
            if (!isAuthorized)
            {
                var ld = new HPSMLoginDialog.LoginDialog
                {
                    Owner = Application.Current.MainWindow
                };
                ld.ShowDialog();

                // The login dialog's DialogResult decides: true continues, false ends the method
                // without opening any window.
                isAuthorized = ld.DialogResult.Value;
            }


            if (isAuthorized)
            {
                // Only a login made through the dialog is checked here; a startup login was
                // already confirmed by InitializeVM.
                if (!isLoginState)
                {
                    Task<bool> IsAuthenticatedTask = HPSMManager.Instance.isAuthenticated(HPSMInfo.Instance.HPSM_URL);
                    // Wait blocks the calling thread until the check completes, so Result below is
                    // read synchronously.
                    IsAuthenticatedTask.Wait();

                    // A failed check shows the warning and returns, so the task window never
                    // opens.
                    if (!IsAuthenticatedTask.Result)
                    {
                        CommonDialog warning = new CommonDialog(CommonDialog.CommonDialogType.Warn, "Error", "The server is not responding.  Check the server name or IP address, and ensure the IXVEVO Printer Security Plug-in service and the database are running on the server.");
                        warning.Owner = Application.Current.MainWindow;
                        warning.ShowDialog();
                        return;
                    }
                }

                // The window gets a fresh TaskListVM. Setting Owner keeps it above the main
                // window.
                var window = new TaskListWindow
                {
                    DataContext = new TaskListVM(),
                    Owner = Application.Current.MainWindow
                };

                window.ShowDialog();
            }
        }

        /// <summary>
        /// Same initialize, login and recheck sequence as RunTask; only the window opened at the
        /// end differs.
        /// </summary>
        public static void RunPolicies()
        {
            bool isLoginState = false;

            InitializeVM initializeVM = new InitializeVM();
            InitializeProgressDialog loadingProgress = new InitializeProgressDialog
            {
                Owner = Application.Current.MainWindow,
                DataContext = initializeVM
            };
            loadingProgress.ShowDialog();

            if (initializeVM.IsLoggedin)
            {
                isLoginState = true;
            }

            bool isAuthorized = isLoginState;
            if (!isAuthorized)
            {
                var ld = new HPSMLoginDialog.LoginDialog
                {
                    Owner = Application.Current.MainWindow
                };
                ld.ShowDialog();

                isAuthorized = ld.DialogResult.Value;
            }

            if (isAuthorized)
            {
                if (!isLoginState)
                {
                    Task<bool> IsAuthenticatedTask = HPSMManager.Instance.isAuthenticated(HPSMInfo.Instance.HPSM_URL);
                    IsAuthenticatedTask.Wait();

                    if (!IsAuthenticatedTask.Result)
                    {
                        CommonDialog warning = new CommonDialog(CommonDialog.CommonDialogType.Warn, "Error", "The server is not responding.  Check the server name or IP address, and ensure the IXVEVO Printer Security Plug-in service and the database are running on the server.");
                        warning.Owner = Application.Current.MainWindow;
                        warning.ShowDialog();
                        return;
                    }
                }

                // Opens the policy list with a new PolicyListViewModel as its data context.
                var policyListWindow = new PolicyListWindow
                {
                    DataContext = new PolicyListViewModel(),
                    Owner = Application.Current.MainWindow
                };

                policyListWindow.ShowDialog();
            }
        }
        
        /// <summary>
        /// Same sequence as RunTask, ending in the device group window.
        /// </summary>
        public static void RunDevices()
        {
            bool isLoginState = false;

            InitializeVM initializeVM = new InitializeVM();
            InitializeProgressDialog loadingProgress = new InitializeProgressDialog
            {
                Owner = Application.Current.MainWindow,
                DataContext = initializeVM
            };
            loadingProgress.ShowDialog();

            if (initializeVM.IsLoggedin)
            {
                isLoginState = true;
            }

            bool isAuthorized = isLoginState;
            if (!isAuthorized)
            {
                var ld = new HPSMLoginDialog.LoginDialog
                {
                    Owner = Application.Current.MainWindow
                };
                ld.ShowDialog();

                isAuthorized = ld.DialogResult.Value;
            }

            if (isAuthorized)
            {
                if (!isLoginState)
                {
                    Task<bool> IsAuthenticatedTask = HPSMManager.Instance.isAuthenticated(HPSMInfo.Instance.HPSM_URL);
                    IsAuthenticatedTask.Wait();

                    if (!IsAuthenticatedTask.Result)
                    {
                        CommonDialog warning = new CommonDialog(CommonDialog.CommonDialogType.Warn, "Error", "The server is not responding.  Check the server name or IP address, and ensure the IXVEVO Printer Security Plug-in service and the database are running on the server.");
                        warning.Owner = Application.Current.MainWindow;
                        warning.ShowDialog();
                        return;
                    }
                }

                // No data context is set here, unlike the task and policy windows.
                var deviceGroupWindow = new DeviceGroupWindow
                {
                    Owner = Application.Current.MainWindow
                };

                deviceGroupWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Same sequence as RunTask, ending in the report list window.
        /// </summary>
        public static void RunReports()
        {
            bool isLoginState = false;

            InitializeVM initializeVM = new InitializeVM();
            InitializeProgressDialog loadingProgress = new InitializeProgressDialog
            {
                Owner = Application.Current.MainWindow,
                DataContext = initializeVM
            };
            loadingProgress.ShowDialog();

            if (initializeVM.IsLoggedin)
            {
                isLoginState = true;
            }

            bool isAuthorized = isLoginState;
            if (!isAuthorized)
            {
                var ld = new HPSMLoginDialog.LoginDialog
                {
                    Owner = Application.Current.MainWindow
                };
                ld.ShowDialog();

                isAuthorized = ld.DialogResult.Value;
            }

            if (isAuthorized)
            {
                if (!isLoginState)
                {
                    Task<bool> IsAuthenticatedTask = HPSMManager.Instance.isAuthenticated(HPSMInfo.Instance.HPSM_URL);
                    IsAuthenticatedTask.Wait();

                    if (!IsAuthenticatedTask.Result)
                    {
                        CommonDialog warning = new CommonDialog(CommonDialog.CommonDialogType.Warn, "Error", "The server is not responding.  Check the server name or IP address, and ensure the IXVEVO Printer Security Plug-in service and the database are running on the server.");
                        warning.Owner = Application.Current.MainWindow;
                        warning.ShowDialog();
                        return;
                    }
                }

                // Like the device group window, this is opened without a data context.
                var win = new ReportListWindow
                {
                    Owner = Application.Current.MainWindow
                };

                win.ShowDialog();
            }
        }

        /// <summary>
        /// Opens settings with no initialization, login or server check, so it is reachable even
        /// when the server cannot be reached.
        /// </summary>
        public static void RunSettings()
        {
            var win = new SettingWindow
            {
                Owner = Application.Current.MainWindow
            };

            win.ShowDialog();
        }

        //common
        private static Assembly LoadFromSameFolder(object sender, ResolveEventArgs args)
        {
            // Takes the folder of the assembly containing this code, not the host application's
            // folder.
            string folderPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string assemblyPath = Path.Combine(folderPath, new AssemblyName(args.Name).Name + ".dll");
            
            if (File.Exists(assemblyPath))
                return Assembly.LoadFrom(assemblyPath);
            
            // Returning null tells the runtime this handler could not resolve the assembly, and
            // the load fails as it would without the handler.
            return null;
        }
    }
}
