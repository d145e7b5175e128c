/*
 * Runs the last setup page and holds the steps that leave the installed product maintainable from
 * Windows. The page sets its title and caption by operation type, putting the product name into
 * the resource strings. It binds Alt hot keys and, when it becomes visible, raises the restart
 * notice once if the session asked for a reboot. Its static methods work from TALRETECPrepare
 * state: GetDBName fills MsiDBName, which SetUninstallString then writes into the uninstall entry,
 * and CopyInstallUI puts this program where those command lines point. The remaining methods
 * register the update service, the update registry values and the option values through
 * RunHConfig.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;

namespace Install_UI.Frame
{
    /// <summary>
    /// TALRETECFinish.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TALRETECFinish : Page
    {
        /// <summary>
        /// Static so that GetFocus can reach the button without the page instance. It is set only
        /// in Window_Loaded, so GetFocus must not be called before the page has loaded.
        /// </summary>
        public static Button finish_button;

        private void AddHotKey()
        {
            try
            {
                // Alt+F is bound for every operation type. The bindings sit on the page, so a
                // gesture only works while keyboard focus is inside this page.
                RoutedCommand finishCommand = new RoutedCommand();
                finishCommand.InputGestures.Add(new KeyGesture(Key.F, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(finishCommand, Finish_Button_Click));

                // The readme and registration buttons are shown after an install only.
                if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
                {
                    RoutedCommand informationCommand = new RoutedCommand();
                    informationCommand.InputGestures.Add(new KeyGesture(Key.I, ModifierKeys.Alt));
                    this.CommandBindings.Add(new CommandBinding(informationCommand, Information_Button_Click));

                    RoutedCommand registCommand = new RoutedCommand();
                    registCommand.InputGestures.Add(new KeyGesture(Key.A, ModifierKeys.Alt));
                    this.CommandBindings.Add(new CommandBinding(registCommand, Regist_Button_Click));
                }
            }
            catch (Exception ex)
            {
                // An exception shows its text in a message box. Bindings added before the failure
                // stay, and the ones after it are skipped.
                MessageBox.Show(ex.ToString(), "HotKeyTest", MessageBoxButton.OK);
            }
        }

        public TALRETECFinish()
        {
            InitializeComponent();
            AddHotKey();

            // App.is_RTL_culture was set in OnStartup before any page is built, so it can be read
            // here.
            if (App.is_RTL_culture)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string productName = TALRETECPrepare.MsiProductName;

            if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
            {
                // In each string, the placeholder held in TALRETECPrepare.strPercentSierra is
                // replaced with the product name. The readme and registration buttons are made
                // visible only in this install branch.
                Finish_title.Text = Install_UI.Properties.Resources.TALRETECFinish_String1.Replace(TALRETECPrepare.strPercentSierra, productName);
                Finish_caption.Text = Install_UI.Properties.Resources.TALRETECFinish_String4.Replace(TALRETECPrepare.strPercentSierra, productName);
                Information_Button.Visibility = Visibility.Visible;
                Regist_Button.Visibility = Visibility.Visible;
            }
            else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY)
            {
                // Modify and remove share the caption TALRETECFinish_String5 and differ only in
                // the title. Any other operation type leaves the title and caption as they are.
                Finish_title.Text = Install_UI.Properties.Resources.TALRETECFinish_String2.Replace(TALRETECPrepare.strPercentSierra, productName);
                Finish_caption.Text = Install_UI.Properties.Resources.TALRETECFinish_String5.Replace(TALRETECPrepare.strPercentSierra, productName);
            }
            else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.REMOVE)
            {
                Finish_title.Text = Install_UI.Properties.Resources.TALRETECFinish_String3.Replace(TALRETECPrepare.strPercentSierra, productName);
                Finish_caption.Text = Install_UI.Properties.Resources.TALRETECFinish_String5.Replace(TALRETECPrepare.strPercentSierra, productName);
            }

            Information_Button.Content = Install_UI.Properties.Resources.Button_Infomation;
            Regist_Button.Content = Install_UI.Properties.Resources.Button_Regist;
            Finish_Button.Content = Install_UI.Properties.Resources.Button_Finish;

            // Stored after the button's content is set, so GetFocus works once the page has
            // loaded.
            finish_button = Finish_Button;
        }

        /// <summary>
        /// The page is loaded with the others when Prepare closes, before the install runs, so the
        /// restart request is looked at when the page is shown. The error state keeps the notice
        /// from opening again when TALRETECError shows this page again after No.
        /// </summary>
        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // All four must hold: the page is showing, a session exists and ended with 3010, the
            // user asked for a restart, and the restart notice is not the current error state.
            if (IsVisible && TALRETECSetupProgress.Setup != null &&
                TALRETECSetupProgress.Setup.ReturnCode == Helpers.Setup.ErrorSuccessRebootRequired &&
                TALRETECPrepare.IsRestart &&
                MainWindow.ErrorState != MainWindow.ERROR_STATE.RestartNotice)
            {
                // The state is set before the dialog opens, so a later visibility change fails the
                // last test above and no second notice is raised.
                MainWindow.ErrorState = MainWindow.ERROR_STATE.RestartNotice;
                MainWindow.ErrorDialog();
            }
        }

        /// <summary>
        /// Ends setup as the title bar's close button does on this page: the main window's Closing
        /// handler runs the finishing steps and exits.
        /// </summary>
        private void Finish_Button_Click(object sender, RoutedEventArgs e)
        {
            Finish_Button.Focus();
            MainWindow.TalretecMainWindow.Close();
        }

        private void Information_Button_Click(object sender, RoutedEventArgs e)
        {
            Information_Button.Focus();

            // GetInstalledPath returns null when the product key or its Path value is missing. The
            // button then does nothing.
            string installedPath = GetInstalledPath();
            if (string.IsNullOrEmpty(installedPath))
            {
                return;
            }

            // The HOffice readme is the default. Only the globalhwp, globalcell and globalshow
            // package types choose their own, and any other type keeps the default.
            string readmePathPart = TALRETECPrepare.readmePathPartHOffice;
            if (TALRETECPrepare.MsiPackageType == TALRETECPrepare.MSI_PACKAGE_TYPE.globalhwp)
            {
                readmePathPart = TALRETECPrepare.readmePathPartHwp;
            }
            else if (TALRETECPrepare.MsiPackageType == TALRETECPrepare.MSI_PACKAGE_TYPE.globalcell)
            {
                readmePathPart = TALRETECPrepare.readmePathPartHCell;
            }
            else if (TALRETECPrepare.MsiPackageType == TALRETECPrepare.MSI_PACKAGE_TYPE.globalshow)
            {
                readmePathPart = TALRETECPrepare.readmePathPartHShow;
            }

            // The readme path comes quoted, as one argument.
            Process.Start("explorer.exe", string.Format(TALRETECPrepare.readmePathPartFirstHalf, installedPath) +
                                          string.Format(readmePathPart, Install_UI.Properties.Resources.Culture.Name));
        }

        private void Regist_Button_Click(object sender, RoutedEventArgs e)
        {
            Regist_Button.Focus();
            // productRegUrl is passed straight to Process.Start, which uses the shell to open it
            // with its registered handler.
            Process.Start(TALRETECPrepare.productRegUrl);
        }

        public static void GetFocus()
        {
            // Needs finish_button, which Window_Loaded sets.
            finish_button.Focus();
        }

        /// <summary>
        /// The installed product's registered Path, which ends with a backslash; null when none is
        /// registered.
        /// </summary>
        internal static string GetInstalledPath()
        {
            // The viewer product type reads the viewer key, and every other product type reads the
            // HOffice key. Both keys sit under SOFTWAREPATH in HKLM.
            string regkeyInstallInfo = TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.viewer ? TALRETECPrepare.regkeyTalretecViewer : TALRETECPrepare.regkeyHOffice;

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(TALRETECPrepare.SOFTWAREPATH + regkeyInstallInfo))
            {
                // A missing key and a missing value both become null through the null-conditional
                // chain, and the key is disposed either way.
                return key?.GetValue(TALRETECPrepare.strPath)?.ToString();
            }
        }

        #region ==== Uninstall Information ====

        public static void GetDBName()
        {
            // LocalPackage is the path of the package copy that Windows Installer keeps for the
            // installed product. This call needs MsiProductCode, and it must come before
            // SetUninstallString, which writes MsiDBName.
            TALRETECPrepare.MsiDBName = new ProductInstallation(TALRETECPrepare.MsiProductCode).LocalPackage;
        }

        public static void SetUninstallString()
        {
            // Only features whose state is Local are kept, in FullFeatureList order; advertised or
            // absent ones are dropped. For example, "A,B,C" with B absent gives "A,C". If no
            // feature is local, the features argument is empty.
            string installedFeature = string.Join(",", TALRETECPrepare.FullFeatureList.Split(',').Where(feature => new FeatureInstallation(feature, TALRETECPrepare.MsiProductCode).State == InstallState.Local));

            WriteUninstallValues(TALRETECPrepare.MsiDBName, TALRETECPrepare.MsiMainProduct, installedFeature);
        }

        /// <summary>
        /// A modify run was started by ModifyPath, so its arguments 2 and 3 are written back as they came.
        /// </summary>
        public static void ChangeModifyPath()
        {
            // Needs at least four command-line arguments. The features written are the new
            // selection, so a later modify starts from what was chosen now.
            WriteUninstallValues(TALRETECPrepare.m_cmd_args[2], TALRETECPrepare.m_cmd_args[3], TALRETECPrepare.SelectFeature);
        }

        /// <summary>
        /// Programs and Features then starts the copy of this program with /uninstall or /modify and
        /// the arguments that PrepareRemove and PrepareModify read: the exe lies under the product code,
        /// then 2 the package, 3 the main product, 4 the product name with '_' for spaces, 5 the features.
        /// </summary>
        private static void WriteUninstallValues(string dbName, string mainProduct, string features)
        {
            string productDirPath = GetProductDirPath();
            // Spaces in the product name become '_' so the name stays one argument. Features are
            // joined by commas without spaces, so the five arguments split on spaces. For example,
            // the name "A B" with features "X,Y" gives "… A_B X,Y".
            string arguments = dbName + " " + mainProduct + " " + TALRETECPrepare.MsiProductName.Replace(' ', '_') + " " + features;

            // The key is opened writable and is never created here: without an existing uninstall
            // entry, nothing is written.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(TALRETECPrepare.SOFTWAREPATH + TALRETECPrepare.regkeyUninstall + TALRETECPrepare.MsiProductCode, true))
            {
                if (key == null)
                {
                    return;
                }

                // Both values start with the product folder under Windows\Installer, then
                // uninstallStringBase filled with the uninstall or modify switch, then the same
                // arguments.
                key.SetValue(TALRETECPrepare.strUninstallString, productDirPath + string.Format(TALRETECPrepare.uninstallStringBase, TALRETECPrepare.uninstallStringArgUninstall) + arguments);
                key.SetValue(TALRETECPrepare.strModifyPath, productDirPath + string.Format(TALRETECPrepare.uninstallStringBase, TALRETECPrepare.uninstallStringArgModify) + arguments);
                // With WindowsInstaller at 0, Programs and Features runs UninstallString and
                // ModifyPath instead of handling the product through msiexec.
                key.SetValue(TALRETECPrepare.strWindowsInstaller, 0, RegistryValueKind.DWord);

                // UpgradeCode is written only when it is known; otherwise any value already there
                // is kept.
                if (!string.IsNullOrEmpty(TALRETECPrepare.MsiUpgradeCode))
                {
                    key.SetValue(TALRETECPrepare.strUpgradeCode, TALRETECPrepare.MsiUpgradeCode);
                }
            }
        }

        /// <summary>
        /// Copies this program and every file beside it to where the uninstall values start it.
        /// </summary>
        public static void CopyInstallUI()
        {
            string installUiDirPath = GetProductDirPath() + TALRETECPrepare.installUiDirPath;
            // CreateDirectory does nothing when the folder exists, so a repeated run is allowed.
            Directory.CreateDirectory(installUiDirPath);

            // Only the top-level files of ExeDirPath are copied, not subfolders. The overwrite
            // flag replaces copies left by an earlier run.
            foreach (string filePath in Directory.GetFiles(TALRETECPrepare.ExeDirPath))
            {
                File.Copy(filePath, Path.Combine(installUiDirPath, Path.GetFileName(filePath)), true);
            }
        }

        // <Windows>\Installer\<product code>
        private static string GetProductDirPath()
        {
            // Built by plain concatenation, so the separators have to be part of installerDirPath
            // itself.
            return Environment.GetFolderPath(Environment.SpecialFolder.Windows) + TALRETECPrepare.installerDirPath + TALRETECPrepare.MsiProductCode;
        }

        #endregion ==== Uninstall Information ====

        #region ==== Update Service ====

        public static void UpdateServiceRegist()
        {
            // Runs only after an install, and not when MainWindow.IsUpdateDisable is set.
            if (MainWindow.installOperationType != MainWindow.OPERATION_TYPE.INSTALL || MainWindow.IsUpdateDisable)
            {
                return;
            }

            string installedPath = GetInstalledPath();
            // The service is created from the installed path, so nothing is done when no path is
            // registered.
            if (string.IsNullOrEmpty(installedPath))
            {
                return;
            }

            string serviceName = TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.viewer ? TALRETECPrepare.serviceNameViewer : TALRETECPrepare.serviceNameOffice;

            // Create, config and start run in this order. Each waits for the previous one to exit,
            // and their exit codes are not read.
            RunServiceCommand(string.Format(TALRETECPrepare.serviceCommandCreate, serviceName, installedPath));
            RunServiceCommand(string.Format(TALRETECPrepare.serviceCommandConfig, serviceName));
            RunServiceCommand(string.Format(TALRETECPrepare.serviceCommandStart, serviceName));
        }

        private static void RunServiceCommand(string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(TALRETECPrepare.scExeName, arguments);
            // Hidden, so no console window shows during setup.
            info.WindowStyle = ProcessWindowStyle.Hidden;

            using (Process process = Process.Start(info))
            {
                // Blocks the calling thread until the command exits.
                process.WaitForExit();
            }
        }

        public static void RegistUpdateInfoUrl()
        {
            if (MainWindow.installOperationType != MainWindow.OPERATION_TYPE.INSTALL)
            {
                return;
            }

            // CreateSubKey opens the key or makes it, so the URL is written on a first install
            // too. There is one key per main product.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(TALRETECPrepare.SOFTWAREPATH + TALRETECPrepare.regkeyTalretecUpdate + TALRETECPrepare.MsiMainProduct))
            {
                key.SetValue(TALRETECPrepare.strUpdateInfoUrl, Install_UI.Properties.Resources.UpdateInfoUrl);
            }

            SetS3Value("Endpoint", MainWindow.CLI_AWS_Update_Endpoint);
            SetS3Value("AccessKey", MainWindow.CLI_AWS_Update_Accesskey);
            SetS3Value("SecretKey", MainWindow.CLI_AWS_Update_Secretkey);
            SetS3Value("Bucket", MainWindow.CLI_AWS_Update_Bucket);
            SetS3Value(TALRETECPrepare.strSubDir, MainWindow.CLI_AWS_S3_Subdir);
        }

        // Only the /aws-update-* values that were given are written.
        private static void SetS3Value(string name, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            // The key is opened, or made, again for each value that is written.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(TALRETECPrepare.SOFTWAREPATH + TALRETECPrepare.regkeyS3))
            {
                key.SetValue(name, value);
            }
        }

        #endregion ==== Update Service ====

        #region ==== Option Values ====

        public static void SetBNDLValue(bool isBNDL)
        {
            // The BndI node strings hold "1"; off writes "0" in its place.
            string valueOn = "\"" + TALRETECPrepare.strNumOne + "\"";
            // For example, isBNDL false turns every quoted "1" in the node strings into a quoted
            // "0", while true leaves them unchanged. The quotes keep bare digits elsewhere in the
            // string from being replaced.
            string value = "\"" + (isBNDL ? TALRETECPrepare.strNumOne : TALRETECPrepare.strNumZero) + "\"";

            TALRETECPrepare.RunHConfig(TALRETECPrepare.enableBndIAppdataNodePath.Replace(valueOn, value));
            TALRETECPrepare.RunHConfig(TALRETECPrepare.enableBndIBinNodePath.Replace(valueOn, value));
        }

        public static void SetHpTrialValue()
        {
            // Always writes the node string as it stands; this method has no on or off choice.
            TALRETECPrepare.RunHConfig(TALRETECPrepare.enableHpTrialBinNodePath);
        }

        public static void SetPSLValue()
        {
            if (MainWindow.installOperationType != MainWindow.OPERATION_TYPE.INSTALL)
            {
                return;
            }

            // A disabled PSL writes zero, otherwise one, into the {0} slot of both node paths.
            string value = MainWindow.IsPSLDisable ? TALRETECPrepare.strNumZero : TALRETECPrepare.strNumOne;

            TALRETECPrepare.RunHConfig(string.Format(TALRETECPrepare.enablePSLAppdataNodePath, value));
            TALRETECPrepare.RunHConfig(string.Format(TALRETECPrepare.enablePSLBinNodePath, value));
        }

        #endregion ==== Option Values ====
    }
}
