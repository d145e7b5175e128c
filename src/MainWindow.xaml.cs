/*
 * The main window of a WPF setup wizard. The constructor turns command-line switches into static
 * flags, hooks exception handlers that append to a report file, and, for a fresh install or a
 * prior-version removal, reads an INI list of earlier product codes and checks them against the
 * registry's uninstall keys. Each INSTALL_STATE value maps to one Frame that hosts a page, and the
 * frames, their URIs and the shared flags are static so that static methods and other classes can
 * reach them. A page move is done by calling TALRETECPageClose for the state being left, then
 * setting InstallState, then calling TALRETECPageChange. Closing the window, pressing Escape or
 * using the title button all go through one handler that exits, asks for confirmation, or runs the
 * finish steps and exits.
 */
using Install_UI.Properties;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using IniParser;

using Install_UI.Frame;

using Microsoft.Win32;


namespace Install_UI
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Static copy of the BI image control, set in the constructor before the first
        /// TALRETECPageChange; each ChangeToImage method replaces its Source, so it must not be
        /// null when a page is shown.
        /// </summary>
        public static System.Windows.Controls.Image Image_BI = null;

        /// <summary>
        /// Set from the /install, /modify and /uninstall switches; each match overwrites the last,
        /// so the switch that comes latest on the command line wins, and NONE remains when none is
        /// given.
        /// </summary>
        public enum OPERATION_TYPE
        {
            NONE = 0,
            INSTALL,
            MODIFY,
            REMOVE
        }

        /// <summary>
        /// Each value names one wizard page; the switch statements below map a value to its Frame,
        /// so a new page needs a case in TALRETECPageEnabled, TALRETECPageClose, TALRETECPageChange
        /// and the title-button handler.
        /// </summary>
        public enum INSTALL_STATE
        {
            TALRETECAgreeToLicense = 0,
            TALRETECCustomize,
            TALRETECFinish,
            TALRETECPrepare,
            TALRETECPrevUninstall,
            TALRETECSelectSetupType,
            TALRETECSetupProgress,
            TALRETECSuspend,
            TALRETECUsingFile,
            TALRETECRemoveConfirm,
            TALRETECConnectFile,
        }

        /// <summary>
        /// Held in ErrorState; this file only gives it its starting value of None.
        /// </summary>
        public enum ERROR_STATE
        {
            None = 0,
            RestartNotice,
            PrevUninstallUserCancel,
            PrevUninstallOccuredError,
            DiskError,
            PidKeyError,
            FileUsingError,
            CloudStorageError,
            UnknownError,
            FailureRollbackError,
            MsiError,
            NetFramework40Error,
        }

        /// <summary>
        /// PrevProductLoad fills these three arrays in parallel, so index n describes the same
        /// earlier product in each; only indexes 0 through PrevProductCnt - 1 are meaningful, and
        /// the capacity is 1000.
        /// </summary>
        public static string[] PrevProductName = new String[1000];
        public static string[] PrevProductCode = new String[1000];
        /// <summary>
        /// False for a code written with the "(unchangeable)" marker in the INI file, true
        /// otherwise.
        /// </summary>
        public static bool[] PrevProductEnabled = new bool[1000];
        /// <summary>
        /// Set by /prevuninstall; it makes the constructor load only the Suspend and PrevUninstall
        /// pages and start in the PrevUninstall state.
        /// </summary>
        public static bool IsPrevUninstall = false;
        /// <summary>
        /// Set by /silent; the window is then hidden, and a failure in AddHotKey ends the process
        /// instead of showing a message box.
        /// </summary>
        public static bool IsSilentInstall = false;
        /// <summary>
        /// True when the INI force value is present and differs from TALRETECPrepare.strNumZero;
        /// false when it equals it or cannot be read.
        /// </summary>
        public static bool IsForceUnInstallPostVersion = false;
        public static OPERATION_TYPE installOperationType = OPERATION_TYPE.NONE;
        /// <summary>
        /// Starts at Prepare, so the first TALRETECPageChange shows the Prepare page unless the
        /// constructor switches to PrevUninstall.
        /// </summary>
        public static INSTALL_STATE InstallState = INSTALL_STATE.TALRETECPrepare;
        public static ERROR_STATE ErrorState = ERROR_STATE.None;
        public static int MsiReturnCode = 0;
        public static string MsiErrorMessage = string.Empty;

        /// <summary>
        /// Each of these flags stays false unless its exact switch appears on the command line;
        /// none is cleared once set.
        /// </summary>
        public static bool IsOneclickInstall = false;
        public static bool IsNoRestart = false;
        public static bool IsPromptRestart = false;
        public static bool IsLogEnable = false;
        public static bool IsUpdateDisable = false;
        public static bool IsPSLDisable = false;
        public static bool IsCultureNameSet = false;

        /// <summary>
        /// Serializes the three exception handlers' writes to the report file so blocks from
        /// different handlers do not interleave.
        /// </summary>
        private object lockObject = new object();

        public static TextBlock title_text = null;

        /// <summary>
        /// Set to this window in the constructor; the static methods use it for focus and for
        /// bringing the window to the front.
        /// </summary>
        public static System.Windows.Window TalretecMainWindow;

        /// <summary>
        /// Static copies of the XAML frames. In the /prevuninstall path only the Suspend and
        /// PrevUninstall frames are assigned; in the normal path every frame except PrevUninstall
        /// is, so a state whose frame is still null must not be reached in that mode.
        /// </summary>
        public static System.Windows.Controls.Frame TALRETECPrepareFrame;
        public static System.Windows.Controls.Frame TALRETECAgreeToLicenseFrame;
        public static System.Windows.Controls.Frame TALRETECSelectSetupTypeFrame;
        public static System.Windows.Controls.Frame TALRETECCustomizeFrame;
        public static System.Windows.Controls.Frame TALRETECSetupProgressFrame;
        public static System.Windows.Controls.Frame TALRETECFinishFrame;
        public static System.Windows.Controls.Frame TALRETECSuspendFrame;
        public static System.Windows.Controls.Frame TALRETECPrevUninstallFrame;
        public static System.Windows.Controls.Frame TALRETECUsingFileFrame;
        public static System.Windows.Controls.Frame TALRETECRemoveConfirmFrame;
        public static System.Windows.Controls.Frame TALRETECConnectFileFrame;

        /// <summary>
        /// Assigned only in the normal path; TALRETECPageChange shows it on SetupProgress and hides
        /// it on RemoveConfirm.
        /// </summary>
        public static System.Windows.Controls.StackPanel TitleButtonPanel;

        /// <summary>
        /// Relative pack URIs of the page XAML inside this assembly; assigning one to a frame's
        /// Source loads that page.
        /// </summary>
        public static Uri TALRETECPrepareFrameUri;
        public static Uri TALRETECAgreeToLicenseFrameUri;
        public static Uri TALRETECSelectSetupTypeFrameUri;
        public static Uri TALRETECCustomizeFrameUri;
        public static Uri TALRETECSetupProgressFrameUri;
        public static Uri TALRETECFinishFrameUri;
        public static Uri TALRETECSuspendFrameUri;
        public static Uri TALRETECPrevUninstallFrameUri;
        public static Uri TALRETECUsingFileFrameUri;
        public static Uri TALRETECRemoveConfirmFrameUri;
        public static Uri TALRETECConnectFileFrameUri;

        /// <summary>
        /// Count of earlier products from the INI list that have an uninstall key with a display
        /// name; UnChangeAbleCnt counts those among them marked unchangeable, and a nonzero value
        /// ends an /install run in the constructor.
        /// </summary>
        public static int PrevProductCnt;
        public static int UnChangeAbleCnt;
        /// <summary>
        /// Raw value read from the INI file, kept as text; IsForceUnInstallPostVersion is derived
        /// from it.
        /// </summary>
        public static string ValueForceUnInstallPostVersion;

        /// <summary>
        /// Each of these takes the argument right after its switch; a switch given as the last
        /// argument is ignored, and a repeated switch keeps the later value.
        /// </summary>
        public static string CLI_CultureName;
        public static string CLI_AWS_Update_Endpoint;
        public static string CLI_AWS_Update_Accesskey;
        public static string CLI_AWS_Update_Secretkey;
        public static string CLI_AWS_Update_Bucket;
        public static string CLI_Serial;
        public static string CLI_AWS_S3_Subdir;

        /// <summary>
        /// A companion window kept directly under this one by Window_LocationChanged and closed
        /// with it in Window_Closed.
        /// </summary>
        public static AdWindow adWindow = null;

        /// <summary>
        /// Whether border_eula is visible decides how Escape and the arrow and page keys behave on
        /// the AgreeToLicense page.
        /// </summary>
        public static Border border_eula = null;
        public static RichTextBox textbox_eula = null;

        /// <summary>
        /// Timestamp in yyyyMMdd_HHmmss form, set once in the constructor; every Logging call
        /// formats it into the log path, so one run appends to one log file.
        /// </summary>
        public static string LogFileNameDatetime;

        public static Border border_image_area = null;

        /// <summary>
        /// Built in the constructor; reportFileDirPath is its folder, which each handler creates on
        /// demand before writing.
        /// </summary>
        public static string exceptionReportFilePath = string.Empty;
        public static string reportFileDirPath = string.Empty;

        #region ### Exception Handling ###
        /// <summary>
        /// Catches exceptions on any thread of the process. ExceptionObject is typed as object, so
        /// it is written with ToString rather than field by field like ExceptionWrite does; the
        /// file is opened in append mode each time.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (!Directory.Exists(reportFileDirPath))
            {
                Directory.CreateDirectory(reportFileDirPath);
            }

            lock (lockObject)
            {
                StreamWriter sw = new StreamWriter(exceptionReportFilePath, true, System.Text.Encoding.UTF8);
                sw.WriteLine("[Unhandled Exception]");
                sw.WriteLine("");
                sw.WriteLine("[Sender]");
                sw.WriteLine(sender.GetType().ToString());
                sw.WriteLine("");
                sw.WriteLine("[UnhandledExceptionEventArgs.ExceptionObject]");
                sw.WriteLine(e.ExceptionObject.ToString());
                sw.WriteLine("");
                sw.WriteLine("");
                sw.Close();
            }
        }

        /// <summary>
        /// Records exceptions raised on this window's dispatcher thread. e.Handled is left
        /// unchanged, so this only writes the report and does not keep the application alive.
        /// </summary>
        private void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            if (!Directory.Exists(reportFileDirPath))
            {
                Directory.CreateDirectory(reportFileDirPath);
            }

            lock (lockObject)
            {
                StreamWriter sw = new StreamWriter(exceptionReportFilePath, true, System.Text.Encoding.UTF8);
                try
                {
                    ExceptionWrite(ref sw, e.Exception);
                }
                finally
                {
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// WPF raises this filter event before UnhandledException for the same exception, and both
        /// handlers write, so one dispatcher exception normally appears twice in the report.
        /// </summary>
        private void Dispatcher_UnhandledExceptionFilter(object sender, System.Windows.Threading.DispatcherUnhandledExceptionFilterEventArgs e)
        {
            if (!Directory.Exists(reportFileDirPath))
            {
                Directory.CreateDirectory(reportFileDirPath);
            }

            lock (lockObject)
            {
                StreamWriter sw = new StreamWriter(exceptionReportFilePath, true, System.Text.Encoding.UTF8);
                try
                {
                    ExceptionWrite(ref sw, e.Exception);
                }
                finally
                {
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Writes one labelled block per exception and then calls itself for InnerException, so a
        /// chain of three exceptions yields three blocks, each inner one preceded by the "&lt;&lt;
        /// Inner exception &gt;&gt;" line.
        /// </summary>
        private void ExceptionWrite(ref StreamWriter writer, Exception e)
        {
            writer.WriteLine("[Unhandled Exception]");
            writer.WriteLine("");
            writer.WriteLine("[e.Message]");
            writer.WriteLine(e.Message);
            writer.WriteLine("");
            writer.WriteLine("[e.Source]");
            writer.WriteLine(e.Source);
            writer.WriteLine("");
            writer.WriteLine("[e.StackTrace]");
            writer.WriteLine(e.StackTrace);
            writer.WriteLine("");
            writer.WriteLine("[e.TargetSite]");
            // TargetSite can be null, for example when the exception was never thrown, hence the
            // null-conditional call.
            writer.WriteLine(e.TargetSite?.ToString());
            writer.WriteLine("");
            writer.WriteLine("[e.HelpLink]");
            writer.WriteLine(e.HelpLink);
            writer.WriteLine("");
            writer.WriteLine("[e.Data]");
            writer.WriteLine(e.Data.ToString());
            writer.WriteLine("");
            if (e.InnerException != null)
            {
                writer.WriteLine("<< Inner exception >>");
                this.ExceptionWrite(ref writer, e.InnerException);
                writer.WriteLine("");
            }
            writer.WriteLine("");
            writer.WriteLine("");
        }

        #endregion ### Exception Handling ###

        /// <summary>
        /// Binds Escape to ESCKeyDown through a RoutedCommand in the window's CommandBindings, so
        /// the key works wherever focus is inside the window.
        /// </summary>
        private void AddHotKey()
        {
            try
            {
                //추가 : Escape Key General 
                System.Windows.Input.RoutedCommand ESCKeyCommand = new System.Windows.Input.RoutedCommand();
                ESCKeyCommand.InputGestures.Add(new System.Windows.Input.KeyGesture(System.Windows.Input.Key.Escape, System.Windows.Input.ModifierKeys.None));
                this.CommandBindings.Add(new System.Windows.Input.CommandBinding(ESCKeyCommand, new System.Windows.Input.ExecutedRoutedEventHandler(ESCKeyDown)));
            }
            catch (Exception ee)
            {
                // In silent mode there is no user to read a message, so a binding failure ends the
                // process instead.
                if (IsSilentInstall)
                {
                    MainWindow.TALRETECSetupClose();
                }
                else
                {
                    MessageBox.Show(ee.ToString(), "HotKeyTest", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// Startup order matters here: the log timestamp and report paths are set before the
        /// handlers and the first Logging call use them, the static control copies are set before
        /// TALRETECPageChange, and the previous-product check runs before the frames are chosen.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            MainWindow.LogFileNameDatetime = DateTime.Now.ToString("yyyyMMdd_HHmmss");

            // The timestamp is formatted into TALRETECPrepare.installUIExceptionReportFilePath and
            // the result is appended to the roaming ApplicationData path with no separator added
            // between them.
            exceptionReportFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                    string.Format(TALRETECPrepare.installUIExceptionReportFilePath, DateTime.Now.ToString("yyyyMMdd_HHmmss"));

            reportFileDirPath = Path.GetDirectoryName(exceptionReportFilePath);

            // Registered only after both report paths exist, because every handler reads them.
            this.Dispatcher.UnhandledException += new DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
            this.Dispatcher.UnhandledExceptionFilter += new DispatcherUnhandledExceptionFilterEventHandler(Dispatcher_UnhandledExceptionFilter);
            AppDomain.CurrentDomain.UnhandledException += new System.UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            // args[0] is the executable path. Matching is exact and case-insensitive, and every
            // switch is tested against every argument, so a value is also tested as a switch:
            // "/LicenseKey /log" sets CLI_Serial to "/log" and also turns logging on.
            string[] args = Environment.GetCommandLineArgs();
            for (int i = 0; i < args.Length; i++)
            {
                if (string.Compare(args[i], "/prevuninstall", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    IsPrevUninstall = true;
                }

                if (string.Compare(args[i], "/silent", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    IsSilentInstall = true;
                }

                // The three operation switches share one field; with "/install /uninstall" the
                // result is REMOVE.
                if (string.Compare(args[i], "/install", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    installOperationType = OPERATION_TYPE.INSTALL;
                }

                if (string.Compare(args[i], "/modify", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    installOperationType = OPERATION_TYPE.MODIFY;
                }

                if (string.Compare(args[i], "/uninstall", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    installOperationType = OPERATION_TYPE.REMOVE;
                }

                if (string.Compare(args[i], "/oneclick", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    IsOneclickInstall = true;
                }

                if (string.Compare(args[i], "/norestart", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    IsNoRestart = true;
                }

                if (string.Compare(args[i], "/promptrestart", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    IsPromptRestart = true;
                }

                if (string.Compare(args[i], "/log", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    IsLogEnable = true;
                }

                if (string.Compare(args[i], "/update-disable", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    IsUpdateDisable = true;
                }

                if (string.Compare(args[i], "/psl-disable", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    IsPSLDisable = true;
                }

                // Needs a following argument; if /LanguageSetting is last, IsCultureNameSet stays
                // false and CLI_CultureName stays null.
                if (string.Compare(args[i], "/LanguageSetting", StringComparison.OrdinalIgnoreCase) == 0 && (i + 1) < args.Length)
                {
                    IsCultureNameSet = true;
                    CLI_CultureName = args[i + 1];
                }

                if (string.Compare(args[i], "/aws-update-endpoint", StringComparison.OrdinalIgnoreCase) == 0 && (i + 1) < args.Length)
                {
                    CLI_AWS_Update_Endpoint = args[i + 1];
                }

                if (string.Compare(args[i], "/aws-update-accesskey", StringComparison.OrdinalIgnoreCase) == 0 && (i + 1) < args.Length)
                {
                    CLI_AWS_Update_Accesskey = args[i + 1];
                }

                if (string.Compare(args[i], "/aws-update-secretkey", StringComparison.OrdinalIgnoreCase) == 0 && (i + 1) < args.Length)
                {
                    CLI_AWS_Update_Secretkey = args[i + 1];
                }

                if (string.Compare(args[i], "/aws-update-bucket", StringComparison.OrdinalIgnoreCase) == 0 && (i + 1) < args.Length)
                {
                    CLI_AWS_Update_Bucket = args[i + 1];
                }

                if (string.Compare(args[i], "/LicenseKey", StringComparison.OrdinalIgnoreCase) == 0 && (i + 1) < args.Length)
                {
                    CLI_Serial = args[i + 1];
                }

                if (string.Compare(args[i], "/aws-update-s3-subdir", StringComparison.OrdinalIgnoreCase) == 0 && (i + 1) < args.Length)
                {
                    CLI_AWS_S3_Subdir = args[i + 1];
                }
            }

            // Written after argument parsing because /log is only known then; the full command
            // line is the first log entry.
            if (IsLogEnable)
            {
                Logging(Environment.CommandLine);
            }

            TalretecMainWindow = this;

            // When the app reports a right-to-left culture, the whole window and its children lay
            // out from the right.
            if (App.is_RTL_culture)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }

            // Silent mode keeps the window hidden for the whole run; the pages are still created
            // and driven.
            if (IsSilentInstall)
            {
                TalretecMainWindow.Visibility = Visibility.Hidden;
                TalretecMainWindow.UpdateLayout();
            }

            AddHotKey();

            // TALRETECSetupClose calls Environment.Exit, so when a matching process is running the
            // constructor never gets past this block.
            if (IsRunningOtherVersionApp() == true)
            {
                MessageBox.Show(Properties.Resources.RunningOtherVersion, Properties.Resources.AppTitle);
                TALRETECSetupClose();
            }

            // Static copies of named controls let the static page methods and the frame pages
            // reach them; they must be set before TALRETECPageChange below, which uses Image_BI.
            Image_BI = BI;
            // These copies must exist before TALRETECPageChange and the static page methods run,
            // since those methods use the static fields, not the named controls.
            border_image_area = Installer_Image_Area;
            border_eula = Border_EULA;
            textbox_eula = EULABox;
            title_text = Title_Text;

            // The previous-uninstall path loads only the two pages it can show and sets
            // InstallState so the TALRETECPageChange below shows PrevUninstall.
            if (IsPrevUninstall == true)
            {
                PrevProductLoad();

                TALRETECSuspendFrame = TALRETECSuspend_Frame;
                TALRETECSuspendFrameUri = new Uri("/Install_UI;component/Frame/TALRETECSuspend.xaml", UriKind.Relative);
                TALRETECSuspendFrame.Source = TALRETECSuspendFrameUri;


                TALRETECPrevUninstallFrame = TALRETECPrevUninstall_Frame;
                TALRETECPrevUninstallFrameUri = new Uri("/Install_UI;component/Frame/TALRETECPrevUninstall.xaml", UriKind.Relative);
                TALRETECPrevUninstallFrame.Source = TALRETECPrevUninstallFrameUri;

                MainWindow.InstallState = INSTALL_STATE.TALRETECPrevUninstall;
            }
            else
            {
                // Only a fresh install checks for earlier products here; if any installed earlier
                // product is marked unchangeable, setup ends at once without a message.
                if (installOperationType == OPERATION_TYPE.INSTALL)
                {
                    PrevProductLoad();

                    if (UnChangeAbleCnt != 0)
                    {
                        TALRETECSetupClose();
                    }
                }

                // Copies the named frames into the static fields used by the page-switching
                // methods.
                TALRETECPrepareFrame = TALRETECPrepare_Frame;
                TALRETECAgreeToLicenseFrame = TALRETECAgreeToLicense_Frame;
                TALRETECSelectSetupTypeFrame = TALRETECSelectSetupType_Frame;
                TALRETECCustomizeFrame = TALRETECCustomize_Frame;
                TALRETECSetupProgressFrame = TALRETECSetupProgress_Frame;
                TALRETECFinishFrame = TALRETECFinish_Frame;
                TALRETECSuspendFrame = TALRETECSuspend_Frame;
                TALRETECUsingFileFrame = TALRETECUsingFile_Frame;
                TALRETECRemoveConfirmFrame = TALRETECRemoveConfirm_Frame;
                TALRETECConnectFileFrame = TALRETECConnectFile_Frame;

                TitleButtonPanel = Title_Button_Panel;

                TALRETECPrepareFrameUri = new Uri("/Install_UI;component/Frame/TALRETECPrepare.xaml", UriKind.Relative);
                TALRETECAgreeToLicenseFrameUri = new Uri("/Install_UI;component/Frame/TALRETECAgreeToLicense.xaml", UriKind.Relative);
                TALRETECSelectSetupTypeFrameUri = new Uri("/Install_UI;component/Frame/TALRETECSelectSetupType.xaml", UriKind.Relative);
                TALRETECCustomizeFrameUri = new Uri("/Install_UI;component/Frame/TALRETECCustomize.xaml", UriKind.Relative);
                TALRETECSetupProgressFrameUri = new Uri("/Install_UI;component/Frame/TALRETECSetupProgress.xaml", UriKind.Relative);
                TALRETECFinishFrameUri = new Uri("/Install_UI;component/Frame/TALRETECFinish.xaml", UriKind.Relative);
                TALRETECSuspendFrameUri = new Uri("/Install_UI;component/Frame/TALRETECSuspend.xaml", UriKind.Relative);
                TALRETECUsingFileFrameUri = new Uri("/Install_UI;component/Frame/TALRETECUsingFile.xaml", UriKind.Relative);
                TALRETECRemoveConfirmFrameUri = new Uri("/Install_UI;component/Frame/TALRETECRemoveConfirm.xaml", UriKind.Relative);
                TALRETECConnectFileFrameUri = new Uri("/Install_UI;component/Frame/TALRETECConnectFile.xaml", UriKind.Relative);

                // Only the Prepare page is loaded now; the other pages get their sources when
                // Prepare is closed in TALRETECPageClose, and Customize and SetupProgress only
                // when they are shown.
                TALRETECPrepareFrame.Source = TALRETECPrepareFrameUri;
            }

            // Shows the page for the current state: Prepare in the normal path, PrevUninstall in
            // the /prevuninstall path.
            TALRETECPageChange();

            // Setting Topmost and then clearing it brings the window to the front once while still
            // letting other windows cover it afterwards.
            TalretecMainWindow.Topmost = true;
            TalretecMainWindow.Activate();
            TalretecMainWindow.UpdateLayout();
            TalretecMainWindow.Topmost = false;
            TalretecMainWindow.Focus();
            TalretecMainWindow.UpdateLayout();
        }

        #region ==== Check Running Apps ====

        /// <summary>
        /// Returns true as soon as any running process name, which has no .exe extension, equals an
        /// entry of TALRETECPrepare.mainAppFeatureList ignoring case; if listing the processes or
        /// any step throws, the result is false.
        /// </summary>
        private bool IsRunningOtherVersionApp()
        {
            try
            {
                Process[] processCollection = Process.GetProcesses();
                foreach (string featureName in TALRETECPrepare.mainAppFeatureList)
                {
                    foreach (Process p in processCollection)
                    {
                        if (p.ProcessName.Equals(featureName, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return false;
        }
        #endregion Check Running Apps ==== 

        /// <summary>
        /// DragMove lets the borderless window be dragged from any point; it throws when the left
        /// button is no longer down, which the empty catch absorbs.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DragMove();
            }
            catch (Exception)
            {

            }
        }

        // TALRETEC Setup 종료
        public static void TALRETECSetupClose()
        {
            // Ends the process with exit code 0 in every case, including error paths such as a
            // missing INI file, and does not go through the window's Closing handler.
            Environment.Exit(0);
        }


        // TALRETEC Page 사용 가능
        public static void TALRETECPageEnabled()
        {
            // Re-enables the current state's frame after the title-button handler disabled it for
            // the cancel dialog; a state whose frame is null in the current mode would throw here.
            switch (InstallState)
            {
                case INSTALL_STATE.TALRETECPrepare:
                    TALRETECPrepareFrame.IsEnabled = true;
                    break;

                case INSTALL_STATE.TALRETECAgreeToLicense:
                    TALRETECAgreeToLicenseFrame.IsEnabled = true;
                    break;

                case INSTALL_STATE.TALRETECPrevUninstall:
                    TALRETECPrevUninstallFrame.IsEnabled = true;
                    break;

                case INSTALL_STATE.TALRETECUsingFile:
                    TALRETECUsingFileFrame.IsEnabled = true;
                    break;

                case INSTALL_STATE.TALRETECSelectSetupType:
                    TALRETECSelectSetupTypeFrame.IsEnabled = true;
                    break;

                case INSTALL_STATE.TALRETECCustomize:
                    TALRETECCustomizeFrame.IsEnabled = true;
                    break;

                case INSTALL_STATE.TALRETECSetupProgress:
                    TALRETECSetupProgressFrame.IsEnabled = true;
                    break;

                case INSTALL_STATE.TALRETECFinish:
                    TALRETECFinishFrame.IsEnabled = true;
                    break;

                case INSTALL_STATE.TALRETECSuspend:
                    TALRETECSuspendFrame.IsEnabled = true;
                    break;

                case INSTALL_STATE.TALRETECRemoveConfirm:
                    TALRETECRemoveConfirmFrame.IsEnabled = true;
                    break;

                case INSTALL_STATE.TALRETECConnectFile:
                    TALRETECConnectFileFrame.IsEnabled = true;
                    break;
            }

            TalretecMainWindow.Focus();
        }


        // TALRETEC Page 사용 불가
        public static void TALRETECPageClose()
        {
            // Hides the frame of the state being left; call it before changing InstallState and
            // then call TALRETECPageChange for the new state.
            switch (InstallState)
            {
                // Leaving Prepare loads the pages that can follow it: UsingFile only for remove or
                // modify, and ConnectFile only for the viewer product type. Customize and
                // SetupProgress are not loaded here but in TALRETECPageChange.
                case INSTALL_STATE.TALRETECPrepare:
                    TALRETECPrepareFrame.Visibility = Visibility.Hidden;
                    TALRETECAgreeToLicenseFrame.Source = TALRETECAgreeToLicenseFrameUri;
                    TALRETECSelectSetupTypeFrame.Source = TALRETECSelectSetupTypeFrameUri;
                    TALRETECFinishFrame.Source = TALRETECFinishFrameUri;
                    TALRETECSuspendFrame.Source = TALRETECSuspendFrameUri;
                    TALRETECRemoveConfirmFrame.Source = TALRETECRemoveConfirmFrameUri;

                    if (installOperationType == OPERATION_TYPE.REMOVE ||
                        installOperationType == OPERATION_TYPE.MODIFY)
                    {
                        TALRETECUsingFileFrame.Source = TALRETECUsingFileFrameUri;
                    }

                    if (TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.viewer)
                    {
                        TALRETECConnectFileFrame.Source = TALRETECConnectFileFrameUri;
                    }

                    // Brings the window forward again once the next pages are loaded, with the
                    // same Topmost toggle as in the constructor.
                    TalretecMainWindow.Topmost = true;
                    TalretecMainWindow.Activate();
                    TalretecMainWindow.UpdateLayout();
                    TalretecMainWindow.Topmost = false;
                    TalretecMainWindow.Focus();
                    TalretecMainWindow.UpdateLayout();
                    break;

                case INSTALL_STATE.TALRETECAgreeToLicense:
                    TALRETECAgreeToLicenseFrame.Visibility = Visibility.Hidden;
                    break;

                case INSTALL_STATE.TALRETECPrevUninstall:
                    TALRETECPrevUninstallFrame.Visibility = Visibility.Hidden;
                    break;

                case INSTALL_STATE.TALRETECUsingFile:
                    TALRETECUsingFileFrame.Visibility = Visibility.Hidden;
                    break;

                case INSTALL_STATE.TALRETECSelectSetupType:
                    TALRETECSelectSetupTypeFrame.Visibility = Visibility.Hidden;
                    break;

                case INSTALL_STATE.TALRETECCustomize:
                    TALRETECCustomizeFrame.Visibility = Visibility.Hidden;
                    break;

                case INSTALL_STATE.TALRETECSetupProgress:
                    TALRETECSetupProgressFrame.Visibility = Visibility.Hidden;
                    break;

                case INSTALL_STATE.TALRETECFinish:
                    TALRETECFinishFrame.Visibility = Visibility.Hidden;
                    break;

                case INSTALL_STATE.TALRETECRemoveConfirm:
                    TALRETECRemoveConfirmFrame.Visibility = Visibility.Hidden;
                    break;

                case INSTALL_STATE.TALRETECConnectFile:
                    TALRETECConnectFileFrame.Visibility = Visibility.Hidden;
                    break;

                // The Suspend frame is left visible, since nothing follows it but exit.
                case INSTALL_STATE.TALRETECSuspend:
                    break;
            }
        }


        // TALRETEC Page 사용 불가 해제
        public static void TALRETECPageChange()
        {
            // Sets the side image and shows the frame for InstallState; it does not hide the
            // previous frame, which TALRETECPageClose must already have done.
            switch (InstallState)
            {
                case INSTALL_STATE.TALRETECPrepare:
                    ChangeToImageOffice();
                    TALRETECPrepareFrame.Visibility = Visibility.Visible;
                    TALRETECPrepareFrame.Focus();
                    break;

                case INSTALL_STATE.TALRETECAgreeToLicense:
                    ChangeToImageLicense();
                    TALRETECAgreeToLicenseFrame.Visibility = Visibility.Visible;
                    break;

                case INSTALL_STATE.TALRETECPrevUninstall:
                    ChangeToImageWarning();
                    TALRETECPrevUninstallFrame.Visibility = Visibility.Visible;
                    TALRETECPrevUninstallFrame.Focus();
                    break;

                case INSTALL_STATE.TALRETECUsingFile:
                    ChangeToImageWarning();
                    TALRETECUsingFileFrame.Visibility = Visibility.Visible;
                    break;

                case INSTALL_STATE.TALRETECSelectSetupType:
                    ChangeToImageChoice();
                    TALRETECSelectSetupTypeFrame.Visibility = Visibility.Visible;
                    break;

                case INSTALL_STATE.TALRETECCustomize:
                    ChangeToImageChoice();
                    // The Customize source is assigned on every showing rather than in
                    // TALRETECPageClose.
                    TALRETECCustomizeFrame.Source = TALRETECCustomizeFrameUri;
                    TALRETECCustomizeFrame.Visibility = Visibility.Visible;
                    break;

                case INSTALL_STATE.TALRETECSetupProgress:
                    ChangeToImageWaiting();
                    // The title panel is shown during SetupProgress so its click can pause and
                    // cancel the install.
                    TitleButtonPanel.Visibility = Visibility.Visible;
                    TALRETECSetupProgressFrame.Visibility = Visibility.Visible;
                    // SetupProgress gets its source only now, after the frame is made visible.
                    TALRETECSetupProgressFrame.Source = TALRETECSetupProgressFrameUri;
                    break;

                case INSTALL_STATE.TALRETECFinish:
                    ChangeToImageOffice();
                    TALRETECFinishFrame.Visibility = Visibility.Visible;
                    break;

                case INSTALL_STATE.TALRETECSuspend:
                    ChangeToImageOffice();
                    TALRETECSuspendFrame.Visibility = Visibility.Visible;
                    break;

                case INSTALL_STATE.TALRETECRemoveConfirm:
                    ChangeToImageWarning();
                    // Hidden on RemoveConfirm, so the title button cannot be clicked while this
                    // page is up.
                    TitleButtonPanel.Visibility = Visibility.Hidden;
                    TALRETECRemoveConfirmFrame.Visibility = Visibility.Visible;
                    break;

                case INSTALL_STATE.TALRETECConnectFile:
                    ChangeToImageChoice();
                    TALRETECConnectFileFrame.Visibility = Visibility.Visible;
                    break;
            }
        }



        // TALRETEC Setup 이미지 변경
        private static void ChangeToImageChoice()
        {
            // Each ChangeToImage method builds a new BitmapImage from a resource in this assembly
            // and assigns it to Image_BI, replacing the previous picture.
            Image_BI.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Install_UI;component/Files/Image/install_image_choice.png", UriKind.Relative));
        }



        private static void ChangeToImageLicense()
        {
            Image_BI.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Install_UI;component/Files/Image/install_image_license.png", UriKind.Relative));
        }



        private static void ChangeToImageOffice()
        {
            Image_BI.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Install_UI;component/Files/Image/install_image_office.png", UriKind.Relative));
        }



        private static void ChangeToImageWaiting()
        {
            Image_BI.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Install_UI;component/Files/Image/install_image_waiting.png", UriKind.Relative));
        }



        private static void ChangeToImageWarning()
        {
            Image_BI.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Install_UI;component/Files/Image/install_image_warning.png", UriKind.Relative));
        }


        // 오류 알림
        public static void ErrorDialog()
        {
            // Modal: ShowDialog blocks the caller until the error window closes.
            TALRETECError errWindow = new TALRETECError();
            errWindow.ShowDialog();
        }


        #region ==== Etc ====

        #region ==== Handler ====

        // Window 로드 이벤트
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Repeats the bring-to-front sequence after the first render, when the window can actually
        /// be activated.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            TalretecMainWindow.Topmost = true;
            TalretecMainWindow.Activate();
            TalretecMainWindow.UpdateLayout();
            TalretecMainWindow.Topmost = false;
            TalretecMainWindow.Focus();
            TalretecMainWindow.UpdateLayout();
        }

        // Window 위치 변경
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            // Places the ad window directly under this one with the same left edge: with Top 100
            // and Height 400 it goes to Top 500. Only moves update it, not resizes.
            double adTop = this.Top + this.Height;
            double adLeft = this.Left;

            if (adWindow != null)
            {
                adWindow.Top = adTop;
                adWindow.Left = adLeft;
            }
        }

        // Window 닫힘
        private void Window_Closed(object sender, EventArgs e)
        {
            // The ad window is closed along with this one so it does not stay open on its own.
            if (adWindow != null)
            {
                adWindow.Close();
            }
        }
        #endregion ==== Handler ====

        #region ==== 단축키 추가 ====

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// Copies one INI value into retVal, up to size characters including the terminator, and
        /// copies def when the key is missing; PrevProductLoad passes an empty default to detect
        /// the end of the numbered keys.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Escape first closes an open license text on the AgreeToLicense page; otherwise it behaves like
        /// the close button, except on the Finish page where it does nothing.
        /// </summary>
        private void ESCKeyDown(object sender, RoutedEventArgs e)
        {
            // An open license text takes precedence, so the first Escape only closes it and the
            // next acts as cancel.
            if (InstallState == INSTALL_STATE.TALRETECAgreeToLicense && border_eula.Visibility == Visibility.Visible)
            {
                border_eula.Visibility = Visibility.Hidden;
            }
            else if (InstallState != INSTALL_STATE.TALRETECFinish)
            {
                // The handler ignores its arguments, so passing null for both is accepted.
                Title_Button_Panel.Focus();
                Title_Button_Panel_MouseLeftButtonDown(null, null);
            }
        }

        #endregion ==== 단추 추가 ====

        #region ==== ETC Events ====
        // Title_Button_Panel MouseLeftButtonDown 동작
        private void Title_Button_Panel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Created on every call, though only the confirmation cases show it.
            Window cancelConfirmWindow = new TALRETECCancelConfirm();
            switch (InstallState)
            {
                // Before the install starts, and on the Suspend page, closing exits at once
                // without asking.
                case INSTALL_STATE.TALRETECPrepare:
                case INSTALL_STATE.TALRETECSuspend:
                    Environment.Exit(0);
                    break;

                case INSTALL_STATE.TALRETECAgreeToLicense:
                    // The page is disabled while the cancel dialog is up; TALRETECPageEnabled
                    // turns it back on.
                    TALRETECAgreeToLicenseFrame.IsEnabled = false;
                    cancelConfirmWindow.ShowDialog();
                    break;

                case INSTALL_STATE.TALRETECPrevUninstall:
                    TALRETECPrevUninstallFrame.IsEnabled = false;
                    cancelConfirmWindow.ShowDialog();
                    break;

                case INSTALL_STATE.TALRETECUsingFile:
                    TALRETECUsingFileFrame.IsEnabled = false;
                    cancelConfirmWindow.ShowDialog();
                    break;

                case INSTALL_STATE.TALRETECSelectSetupType:
                    TALRETECSelectSetupTypeFrame.IsEnabled = false;
                    cancelConfirmWindow.ShowDialog();
                    break;

                case INSTALL_STATE.TALRETECCustomize:
                    TALRETECCustomizeFrame.IsEnabled = false;
                    cancelConfirmWindow.ShowDialog();
                    break;

                case INSTALL_STATE.TALRETECRemoveConfirm:
                    TALRETECRemoveConfirmFrame.IsEnabled = false;
                    cancelConfirmWindow.ShowDialog();
                    break;

                case INSTALL_STATE.TALRETECConnectFile:
                    TALRETECConnectFileFrame.IsEnabled = false;
                    cancelConfirmWindow.ShowDialog();
                    break;

                // The install is paused while the dialog is open and resumed afterwards; only if
                // the dialog set TALRETECSetupProgress.IsCancel is the install cancelled, after
                // the resume call.
                case INSTALL_STATE.TALRETECSetupProgress:
                    TALRETECSetupProgressFrame.IsEnabled = false;
                    TALRETECSetupProgress.InstallPause(true);
                    cancelConfirmWindow.ShowDialog();
                    TALRETECSetupProgress.InstallPause(false);
                    if (TALRETECSetupProgress.IsCancel)
                    {
                        TALRETECSetupProgress.InstallCancel();
                    }

                    break;

                // Closing on Finish completes the post-install registration steps and then exits.
                // The BNDL value is set to true before the window is minimized and reset to false
                // after, the HpTrial value is set for a trial install, and the PSL value is written last.
                case INSTALL_STATE.TALRETECFinish:
                    // Registration steps run first, then the window is minimized and hidden from
                    // the taskbar, and the process exits only after the PSL value is written.
                    TALRETECFinish.UpdateServiceRegist();
                    TALRETECFinish.RegistUpdateInfoUrl();
                    if (TALRETECPrepare.IsBNDL)
                    {
                        TALRETECFinish.SetBNDLValue(true);
                    }
                    if (TALRETECPrepare.IsHpTrial)
                    {
                        TALRETECFinish.SetHpTrialValue();
                    }
                    WindowState = WindowState.Minimized;
                    this.UpdateLayout();
                    TalretecMainWindow.ShowInTaskbar = false;
                    if (TALRETECPrepare.IsBNDL)
                    {
                        TALRETECFinish.SetBNDLValue(false);
                    }
                    TALRETECFinish.SetPSLValue();
                    Environment.Exit(0);
                    break;
            }
        }
        #endregion ==== ETC Events ====

        #region ==== KeyDown Event ====

        /// <summary>
        /// For Alt plus a letter, WPF reports Key.System and puts the letter in e.SystemKey. Each
        /// page accepts only its own mnemonic letters and passes them to its GetFocus method; in
        /// Customize, REMOVE matches no letter.
        /// </summary>
        private void TALRETECMainWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            if ((Key.A <= e.SystemKey) && (e.SystemKey <= Key.Z) && Keyboard.Modifiers == ModifierKeys.Alt)
            {
                switch (InstallState)
                {
                    case INSTALL_STATE.TALRETECPrepare:
                        break;

                    case INSTALL_STATE.TALRETECAgreeToLicense:
                        if (e.SystemKey == Key.E || e.SystemKey == Key.A || e.SystemKey == Key.N)
                        {
                            TALRETECAgreeToLicense.GetFocus();
                        }
                        break;

                    case INSTALL_STATE.TALRETECPrevUninstall:
                        if (e.SystemKey == Key.N || e.SystemKey == Key.Y)
                        {
                            TALRETECPrevUninstall.GetFocus();
                        }
                        break;

                    case INSTALL_STATE.TALRETECUsingFile:
                        if (e.SystemKey == Key.C || e.SystemKey == Key.I || e.SystemKey == Key.N)
                        {
                            TALRETECUsingFile.GetFocus();
                        }
                        break;

                    case INSTALL_STATE.TALRETECSelectSetupType:
                        if (e.SystemKey == Key.T || e.SystemKey == Key.S || e.SystemKey == Key.B || e.SystemKey == Key.N)
                        {
                            TALRETECSelectSetupType.GetFocus(e.SystemKey);
                        }
                        break;

                    case INSTALL_STATE.TALRETECCustomize:
                        if (installOperationType == OPERATION_TYPE.INSTALL && 
                            (e.SystemKey == Key.B || e.SystemKey == Key.I)
                            )
                        {
                            TALRETECCustomize.GetFocus();
                        }
                        else if (installOperationType == OPERATION_TYPE.MODIFY && 
                            (e.SystemKey == Key.C || e.SystemKey == Key.M)
                            )
                        {
                            TALRETECCustomize.GetFocus();
                        }
                        break;

                    case INSTALL_STATE.TALRETECFinish:
                        if (installOperationType == OPERATION_TYPE.INSTALL && 
                            (e.SystemKey == Key.F || e.SystemKey == Key.I || e.SystemKey == Key.A)
                            )
                        {
                            TALRETECFinish.GetFocus();
                        }
                        else if ((installOperationType == OPERATION_TYPE.MODIFY || installOperationType == OPERATION_TYPE.REMOVE) && 
                            e.SystemKey == Key.F
                            )
                        {
                            TALRETECFinish.GetFocus();
                        }
                        break;

                    case INSTALL_STATE.TALRETECSuspend:
                        if (e.SystemKey == Key.F)
                        {
                            TALRETECSuspend.GetFocus();
                        }
                        break;

                    case INSTALL_STATE.TALRETECRemoveConfirm:
                        if (e.SystemKey == Key.C || e.SystemKey == Key.Y)
                        {
                            TALRETECRemoveConfirm.GetFocus();
                        }

                        break;

                    case INSTALL_STATE.TALRETECConnectFile:
                        if (e.SystemKey == Key.B || e.SystemKey == Key.I)
                        {
                            TALRETECConnectFile.GetFocus();
                        }
                        break;
                }
            }
            else if ((Key.PageUp == e.Key) || (Key.PageDown == e.Key) || (Key.Up == e.Key) || (Key.Down == e.Key))
            {
                if (InstallState == INSTALL_STATE.TALRETECAgreeToLicense && border_eula.Visibility == Visibility.Visible)
                {
                    this.ScrollsEulaRichTextBoxVerticalOffset(e.Key);
                }
            }
        }

        /// <summary>
        /// Maps each of the four keys to one scroll step of the license box; any other key does
        /// nothing.
        /// </summary>
        private void ScrollsEulaRichTextBoxVerticalOffset(Key pressedKey)
        {
            switch (pressedKey)
            {
                case Key.PageUp:
                    textbox_eula.PageUp();
                    break;
                case Key.PageDown:
                    textbox_eula.PageDown();
                    break;
                case Key.Up:
                    textbox_eula.LineUp();
                    break;
                case Key.Down:
                    textbox_eula.LineDown();
                    break;
                default:
                    break;
            }
        }

        #endregion ==== KeyDown Event ====
        #endregion ==== Etc ====
        /// <summary>
        /// Closing is always cancelled and sent through the title-button handler, so the window
        /// only goes away when that handler ends the process.
        /// </summary>
        private void TALRETECMainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.Activate();
            this.Title_Button_Panel_MouseLeftButtonDown(null, null);
        }

        #region ==== Previous Product Check ====

        /// <summary>
        /// Reads the force flag and the numbered PostVersionCode keys from the installer INI file,
        /// keeps each earlier product whose uninstall key has a display name, and counts those
        /// marked unchangeable. The INI file sits in the parent of the executable's folder: for
        /// C:\Setup\bin the path becomes C:\Setup\ plus TALRETECPrepare.installerConfigFileName.
        /// </summary>
        private void PrevProductLoad()
        {
            string iniDirPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string iniFilePath = string.Empty;

            string sregKeyRoot = string.Empty;

            int pos = iniDirPath.LastIndexOf(@"\") + 1;
            iniFilePath = iniDirPath.Substring(0, pos) + TALRETECPrepare.installerConfigFileName;

            // Without the INI file setup cannot continue, and the process exits.
            if (!File.Exists(iniFilePath))
            {
                TALRETECSetupClose();
            }

            var parser = new FileIniDataParser();
            // IniParser is used only for the force value; the numbered keys below are read with
            // GetPrivateProfileString.
            IniParser.Model.IniData iniData = parser.ReadFile(iniFilePath);

            #region === forceUnInstallPostVerion ini Check ===
            try
            {
                ValueForceUnInstallPostVersion = iniData[TALRETECPrepare.strPreInstall][TALRETECPrepare.forceUnInstallPostVersionIniName];
                // Any value other than strNumZero, compared ignoring case, turns forcing on; if
                // the lookup or the comparison throws, as it does when the value is missing, the
                // catch turns it off.
                if (ValueForceUnInstallPostVersion.Equals(TALRETECPrepare.strNumZero, StringComparison.OrdinalIgnoreCase))
                {
                    IsForceUnInstallPostVersion = false;
                }
                else
                {
                    IsForceUnInstallPostVersion = true;
                }
            }
            catch (Exception)
            {
                IsForceUnInstallPostVersion = false;
            }
            #endregion === forceUnInstallPostVerion ini Check ===

            // The uninstall key root depends on the operating system's bitness, not on this
            // process's.
            if (Environment.Is64BitOperatingSystem)
            {
                sregKeyRoot = TALRETECPrepare.regKeySoftware64bit;
            }
            else
            {
                sregKeyRoot = TALRETECPrepare.regKeySoftware32bit;
            }

            // Reset so that calling this twice does not add to the earlier counts.
            PrevProductCnt = 0;
            UnChangeAbleCnt = 0;

            // Reads PostVersionCode0, PostVersionCode1 and so on until the first empty or missing
            // value, so a gap ends the list: with keys 0 and 2 only, key 2 is never read.
            int i = 0;
            do
            {
                string sPostVersionCode = "PostVersionCode" + i.ToString();
                string sPostVersionName = "PostVersionName" + i.ToString();

                try
                {
                    StringBuilder sb = new StringBuilder(255);
                    GetPrivateProfileString(TALRETECPrepare.strPreInstall, sPostVersionCode, "", sb, 255, iniFilePath);

                    string sValuePostVersionCode = sb.ToString();

                    if (string.Equals(sValuePostVersionCode, ""))
                    {
                        break;
                    }

                    // A value containing "disable", case-sensitively, is skipped but still uses up
                    // its number.
                    if (!sValuePostVersionCode.Contains("disable"))
                    {
                        // The marker is removed before the registry lookup: "X(unchangeable)"
                        // becomes code "X" with its enabled flag false. Only these two spellings
                        // are recognized.
                        if (sValuePostVersionCode.Contains("(unchangeable)") || sValuePostVersionCode.Contains("(Unchangeable)"))
                        {
                            sValuePostVersionCode = sValuePostVersionCode.Replace("(unchangeable)", "");
                            sValuePostVersionCode = sValuePostVersionCode.Replace("(Unchangeable)", "");

                            // Written at the next free slot before the product is confirmed; if
                            // the product is not installed, PrevProductCnt does not advance and
                            // the next product overwrites this slot.
                            PrevProductEnabled[PrevProductCnt] = false;
                        }
                        else
                        {
                            PrevProductEnabled[PrevProductCnt] = true;
                        }

                        string regPostVersionCodeKey = sregKeyRoot + TALRETECPrepare.regkeyUninstall + sValuePostVersionCode;
                        RegistryKey regkey = Registry.LocalMachine.OpenSubKey(regPostVersionCodeKey);

                        if (regkey != null)
                        {
                            // A DisplayName value marks the product as installed; the name stored
                            // comes from the INI's PostVersionName key, not from the registry.
                            if (regkey.GetValue(TALRETECPrepare.strDisplayName) != null)
                            {
                                StringBuilder sb_PostVersionName = new StringBuilder(255);
                                GetPrivateProfileString(TALRETECPrepare.strPreInstall, sPostVersionName, "", sb_PostVersionName, 255, iniFilePath);

                                string sValuePostVersionName = sb_PostVersionName.ToString();
                                PrevProductCode[PrevProductCnt] = sValuePostVersionCode;
                                PrevProductName[PrevProductCnt] = sValuePostVersionName;

                                if (!PrevProductEnabled[PrevProductCnt])
                                {
                                    UnChangeAbleCnt++;
                                }

                                PrevProductCnt++;
                            }
                            else
                            {
                                // An uninstall key without DisplayName is closed and then deleted
                                // from HKLM; any failure, such as missing rights or existing
                                // subkeys, is ignored.
                                try
                                {
                                    regkey.Close();
                                    Registry.LocalMachine.DeleteSubKey(regPostVersionCodeKey);
                                }
                                catch (Exception) { }
                            }
                        }
                        // For a code with no uninstall key, regkey is null here, and the resulting
                        // exception lands in the catch below, after which the loop moves on to the
                        // next index.
                        regkey.Close();
                    }
                }
                catch (Exception) { }

                // Reached after every entry, including failed ones, so the loop ends only at the
                // empty-value break.
                i++;

            } while (true);
        }

        #endregion ==== Previous Product Check ====

        /// <summary>
        /// Appends one line, prefixed with the local time, to the log file for this run under
        /// ApplicationData. The folder and file are created on demand, and every failure is
        /// swallowed so logging can never stop setup.
        /// </summary>
        public static void Logging(string logLine)
        {
            string exLogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                string.Format(TALRETECPrepare.installUILogFilePath, MainWindow.LogFileNameDatetime);

            try
            {
                string logFilePath = Path.GetDirectoryName(exLogFilePath);

                if (!Directory.Exists(logFilePath))
                {
                    Directory.CreateDirectory(logFilePath);
                }

                if (!File.Exists(exLogFilePath))
                {
                    // Dispose releases the handle that File.Create opens, so AppendText below can
                    // open the same file.
                    File.Create(exLogFilePath).Dispose();
                }

                using (StreamWriter w = File.AppendText(exLogFilePath))
                {
                    w.WriteLine("[" + DateTime.Now + "] " + logLine);
                }
            }
            catch (Exception)
            { }
        }
    }
}
