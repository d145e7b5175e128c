/*
 * Runs an MSI install, modify or uninstall behind a WPF progress page and then applies the
 * follow-up configuration for the result. SetupStart checks disk space and the product key,
 * prepares an uninstall when needed, and has MsiLoad wrap the package in the static Setup object
 * before starting the chosen operation. A dispatcher timer polls Setup's current action name and
 * progress counters to update the text and the bar. When Setup raises SetupComplete,
 * InstallComplete branches on success, cancel and operation type: it creates shortcuts, writes
 * culture, option and log settings, runs extra programs listed in an INI section, then hands
 * control to MainWindow's page flow or closes setup. Setup and IsCancel are static so the static
 * InstallPause and InstallCancel reach the running operation, which means they work only after
 * MsiLoad has run.
 */
#nullable enable

using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using Microsoft.Deployment;
using Microsoft.Deployment.WindowsInstaller;
using IWshRuntimeLibrary;
using Install_UI;
using Install_UI.Helpers;
using Install_UI.Properties;
using File = System.IO.File;

using WixSharp; using static Install_UI.Frame.TALRETECSetupProgress;

namespace Install_UI.Frame
{
	/// <summary>
	/// TALRETECSetupProgress.xaml에 대한 상호 작용 논리
	/// </summary>
	public partial class TALRETECSetupProgress : Page
	{
		/// <summary>
		/// Read only by InstallComplete after a non-success result: when true the page moves to the
		/// suspend state (or setup closes in silent mode) instead of showing the error dialog.
		/// </summary>
		public static bool IsCancel = false;
		/// <summary>
		/// Null until MsiLoad assigns it. MyTimer_Tick tolerates null, but InstallPause,
		/// InstallCancel and the Install* methods dereference it directly and must run only after
		/// MsiLoad.
		/// </summary>
		public static Setup? Setup { get; set; }

		/// <summary>
		/// Win32 free-space query. It fills the three out values in bytes and returns false when
		/// the call fails, for example when the directory does not exist.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool GetDiskFreeSpaceEx(string IpDirectoryName,
			out ulong IpFreeBytesAvailable,
			out ulong IpTotalNumberOfBytes,
			out ulong IpTotalNumberOfFreeBytes);

		/// <summary>
		/// Without a CharSet this binds to the ANSI entry point. The byte buffer therefore receives
		/// ANSI "key=value" strings, each ended by a zero byte, and the parsers decode them with
		/// Encoding.Default.
		/// </summary>
		[DllImport("kernel32", PreserveSig = true)]
		private static extern int GetPrivateProfileSection(string sectionName, byte[] returnValue, int size, string filePath);

		/// <summary>
		/// Filled by DiskCheck. After a successful query DiskCheck divides it by 1000 in place, so
		/// it then holds kilobytes rather than bytes.
		/// </summary>
		private ulong FreeBytesAvailable;
		private ulong TotalNumberOfBytes;
		private ulong TotalNumberOfFreeBytes;

		/// <summary>
		/// Ticks only while an operation runs: TimerStart starts it and every InstallComplete
		/// branch stops it.
		/// </summary>
		private System.Windows.Threading.DispatcherTimer MyTimer = new System.Windows.Threading.DispatcherTimer();

		/// <summary>
		/// Written by SearchUserLocales and read right after each call, by InstallComplete to
		/// decide on shortcut and OLE localisation and by SetCultureName to pick the culture to
		/// write.
		/// </summary>
		internal string systemCultureName = string.Empty;
		/// <summary>
		/// Set by GetInstallPath during an uninstall. ProcessKill, DeleteUpdateService and the
		/// delete-module arguments read it; while it is empty the first two skip their work.
		/// </summary>
		public string InstallPath = string.Empty;

		/// <summary>
		/// Native key validator. PIDKeyCheck passes UTF-16 strings and treats a return of 0 as a
		/// valid key.
		/// </summary>
		[DllImport("ValidateSN.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Auto)]
		public static extern int IsValidSerialNum(IntPtr inputPidkey, IntPtr packageType, IntPtr productType);

		/// <summary>
		/// Selects the folder CreateShortCut writes to: the common desktop, a product subfolder
		/// under the common Start menu Programs folder, or Programs itself.
		/// </summary>
		private enum ShortcutType
		{
			Desktop,
			StartMenuDrameza,
			StartMenu
		}

		/// <summary>
		/// Native writer for the authentication config file. SetZentitle treats a return of 0 as
		/// success.
		/// </summary>
		[DllImport("TalretecCertificationCodec.dll", CallingConvention = CallingConvention.Cdecl)]
		protected static extern int WriteAuthConfig(IntPtr path, IntPtr element, IntPtr value, int key);

		/// <summary>
		/// In silent mode the constructor starts the work directly. Otherwise the operation starts
		/// when the page raises its Loaded event.
		/// </summary>
		public TALRETECSetupProgress()
		{
			InitializeComponent();

			// Mirrors the whole page layout for right-to-left cultures.
			if (App.is_RTL_culture) { this.FlowDirection = System.Windows.FlowDirection.RightToLeft; }
			if (MainWindow.IsSilentInstall)
				SetupStart();
		}

		/// <summary>
		/// Sets the title from the resource for the current operation by replacing the placeholder
		/// token with the product title, then starts the operation.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			string productTitle = string.Empty;
			// OBT office packages show a fixed resource title. Every other package shows the
			// product name taken from the MSI.
			if (TALRETECPrepare.MsiPackageType == TALRETECPrepare.MSI_PACKAGE_TYPE.obtoffice)
				productTitle = Install_UI.Properties.Resources.AppObtTitle;
			else
				productTitle = TALRETECPrepare.MsiProductName;

			if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL) // install
				TitleText.Text = Install_UI.Properties.Resources.TALRETECSetupProgress_String1.Replace(TALRETECPrepare.strPercentSierra, productTitle);  
			else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY) // modify
				TitleText.Text = Install_UI.Properties.Resources.TALRETECSetupProgress_String2.Replace(TALRETECPrepare.strPercentSierra, productTitle); 
			else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.REMOVE) // uninstall
				TitleText.Text = Install_UI.Properties.Resources.TALRETECSetupProgress_String3.Replace(TALRETECPrepare.strPercentSierra, productTitle);  
			
			SetupStart();
		}

		/// <summary>
		/// Order matters: the timer starts first, the pre-checks may set MainWindow.ErrorState, and
		/// only an error-free state goes on to load the MSI and start it. MsiLoad must come before
		/// Install*, which call into Setup.
		/// </summary>
		private void SetupStart()
		{
			// Started before the checks, so the default progress text is shown even if the checks
			// stop the run.
			TimerStart();

			// Disk and key checks apply only when files are being laid down; an uninstall skips
			// them.
			if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL || MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY)
				Check_Before_Install();

			// Any error recorded by Check_Before_Install stops the run here, so Setup is never
			// created and the MSI never starts.
			if (MainWindow.ErrorState == MainWindow.ERROR_STATE.None)
			{
				// Clears existing automatic file associations before a fresh install; a modify or
				// uninstall leaves them alone.
				if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
					RemoveAutoFileProgid();

				// GetInstallPath must run first, because ProcessKill and DeleteUpdateService
				// return early when InstallPath is not an existing directory.
				if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.REMOVE)
				{
					GetInstallPath();
					ProcessKill();
					DeleteUpdateService();
				}

				// Creates Setup and subscribes InstallComplete before any Start* call, so the
				// completion event cannot be missed.
				MsiLoad();

				if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
					InstallStart();
				else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY)
					InstallChange();
				else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.REMOVE)
					InstallRemove();
			}
		}

		/// <summary>
		/// Sets the interval, attaches the tick handler and starts the timer. A start failure
		/// closes setup in silent mode or shows the exception text otherwise.
		/// </summary>
		private void TimerStart()
		{
			// TimeSpan ticks are 100 ns each, so 1,500,000 ticks is 150 ms, roughly six or seven
			// UI refreshes per second.
			MyTimer.Interval = new TimeSpan(1500000);
			// Adds the handler on every call. SetupStart is the only caller, so one handler is
			// attached per run.
			MyTimer.Tick += MyTimer_Tick;

			try
			{
				MyTimer.Start();
			}
			catch (Exception ex)
			{
				if (MainWindow.IsSilentInstall)
					MainWindow.TALRETECSetupClose();
				else
					MessageBox.Show(ex.ToString(), "error", MessageBoxButton.OK);
			}
		}

		/// <summary>
		/// Refreshes the action text and the progress bar from Setup's state on each timer tick.
		/// </summary>
		private void MyTimer_Tick(object sender, EventArgs e)
		{
            if (Setup == null)
                ProgressText.Text = Install_UI.Properties.Resources.TALRETECSetupProgress_DefaultString1;
            else if (Setup.CurrentActionName.IsNullOrEmpty())
                ProgressText.Text = Install_UI.Properties.Resources.TALRETECSetupProgress_DefaultString1;
            else
            {
				// Under the Korean UI culture the raw MSI action name is shown. Other cultures map
				// the English action names through Linguistic_ProgressText.
				if(Install_UI.Properties.Resources.Culture.Name.Equals(App.culture_name_ko_KR, StringComparison.OrdinalIgnoreCase))
					ProgressText.Text = Setup.CurrentActionName;
				else
					ProgressText.Text = Linguistic_ProgressText(Setup.CurrentActionName);
			}

			// Before MsiLoad runs, Setup is null: the member access throws and the empty catch
			// leaves the bar unchanged for that tick.
			try
			{
				// The bar only moves when the position is positive and within the total. For
				// example, 37 of 148 gives (37 / 148) * 100 = 25. The cast to double keeps the
				// division from truncating to 0 before the multiply.
				if (Setup.ProgressCurrentPosition > 0 && Setup.ProgressTotal > 0 && Setup.ProgressCurrentPosition <= Setup.ProgressTotal)
					wfProgressBar.Value = (int)((double)Setup.ProgressCurrentPosition / Setup.ProgressTotal * 100);
			}
			catch (Exception) { /* exception ignored */ }
		}

        /// <summary>
        /// Builds the log path for the operation, creates Setup around the package, and wires Setup
        /// to this page for UI marshalling, data binding and completion.
        /// </summary>
        private void MsiLoad()
        {
            // Each log path is the roaming ApplicationData folder plus an operation-specific
            // template formatted with the shared timestamp. The path stays empty for an operation
            // type outside the three.
            string strLogFilePath = string.Empty;
            bool isWriteInstallLog = true;

            // Install log file path
            if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
                strLogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + string.Format(TALRETECPrepare.installLogFilePath, MainWindow.LogFileNameDatetime);

            // Modify log file path
            if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY)
                strLogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + string.Format(TALRETECPrepare.modifyLogFilePath, MainWindow.LogFileNameDatetime);

            // Uninstall log file path
            if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.REMOVE)
                strLogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + string.Format(TALRETECPrepare.uninstallLogFilePath, MainWindow.LogFileNameDatetime);

            // A disabled installer log still passes the path, but Setup is told not to write it.
            if (TALRETECPrepare.IsDisableInstallerLog == true)
                isWriteInstallLog = false;

            Setup = new Setup(TALRETECPrepare.MsiFullPath, strLogFilePath, isWriteInstallLog);
            // Hands Setup a way to run callbacks on this page's dispatcher, see InUiThread.
            Setup.InUiThread = InUiThread;
            // Makes Setup the binding source for the page's XAML.
            DataContext = Setup;
            // InstallComplete becomes the single continuation for every outcome: success, failure
            // and cancel.
            Setup.SetupComplete += InstallComplete;
        }

		/// <summary>
		/// Static so other pages can pause or resume the running operation. Setup must already
		/// exist.
		/// </summary>
		public static void InstallPause(bool IsPause)
		{
            Setup.Setup_ProgressDelay(IsPause);
		}

		/// <summary>
		/// Runs the action inline when already on the UI thread. Otherwise it queues the action
		/// with BeginInvoke, so the caller does not wait for it to finish.
		/// </summary>
		public void InUiThread(Action action)
		{
			if (Dispatcher.CheckAccess())
				action();
			else
				Dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
		}

		/// <summary>
		/// Runs both checks synchronously on the application dispatcher. The key check runs even
		/// when the disk check already failed, so in non-silent mode both errors can reach
		/// ErrorDialog one after the other.
		/// </summary>
		private void Check_Before_Install()
		{
			Application.Current.Dispatcher.Invoke(() =>
			{
				if (DiskCheck(TALRETECPrepare.InstallPath) == false)
				{
					this.IsEnabled = false;

					if (MainWindow.IsSilentInstall)
						MainWindow.TALRETECSetupClose();
					else
					{
						MainWindow.ErrorState = MainWindow.ERROR_STATE.DiskError;
						MainWindow.ErrorDialog();
					}
				}

				if (TALRETECPrepare.IsSerialChecked == false)
				{
					// The null test comes first, so PIDKeyCheck is reached only with a non-null
					// key exactly 23 characters long.
					if (TALRETECPrepare.PidKey == null || TALRETECPrepare.PidKey.Length != 23 || PIDKeyCheck() == false)
					{
						this.IsEnabled = false;

						if (MainWindow.IsSilentInstall)
							MainWindow.TALRETECSetupClose();
						else
						{
							MainWindow.ErrorState = MainWindow.ERROR_STATE.PidKeyError;
							MainWindow.ErrorDialog();
						}
					}
				}
			});
		}

		/// <summary>
		/// Returns true only when the available free space is more than 1.5 times the summed
		/// feature sizes stored in the MSI's Property table. Any API or database error shows the
		/// exception and returns false.
		/// </summary>
		public bool DiskCheck(string InstallPath)
		{
			bool CheckDisk = false;

			// GetDiskFreeSpaceEx needs an existing directory, so a missing install folder is
			// created first during an install. IsCreatedInstallPath is set even when creation
			// threw.
			if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL && !Directory.Exists(TALRETECPrepare.InstallPath))
			{
				try
				{
					Directory.CreateDirectory(TALRETECPrepare.InstallPath);
				}
				catch (Exception)
				{
					// folder already exist of folder name same file exist
				}

				TALRETECPrepare.IsCreatedInstallPath = true;
			}

			try
			{
				CheckDisk = GetDiskFreeSpaceEx(InstallPath, out FreeBytesAvailable, out TotalNumberOfBytes, out TotalNumberOfFreeBytes);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString(), "test_1", MessageBoxButton.OK);
				return false;
			}

			// Bytes are scaled to thousands so they compare with the feature sizes, which are read
			// as kilobytes. For example, 50,000,000,000 free bytes becomes 50,000,000.
			if (CheckDisk)
				FreeBytesAvailable /= 1000;

			// Opens the package read-only and selects every row of the table named by strFeature.
			// Every exit path below closes the views and the database it opened.
			Database db = new Database(TALRETECPrepare.MsiFullPath, DatabaseOpenMode.ReadOnly);
			View viewFeatureTable = db.OpenView(db.Tables[TALRETECPrepare.strFeature].SqlSelectString);
			int sumFeatureInfo = 0;

			try
			{
				viewFeatureTable.Execute();
			}
			catch (InstallerException ex)
			{
				MessageBox.Show(ex.ToString(), "test_2", MessageBoxButton.OK);
				viewFeatureTable.Close();
				db.Close();
				return false;
			}

			// For each feature key F the size comes from the Property row named "FeatureSize_F". A
			// feature without such a row adds nothing to the sum.
			foreach (Record recordFeatureTable in viewFeatureTable)
			{
				// The "?" marker is bound from the Record passed to Execute, so the property name
				// is never spliced into the SQL text.
				string queryFeatureSize = "SELECT `Value` FROM `Property` WHERE `Property` = ?";
				Record featureSizeParam = new Record("FeatureSize_" + recordFeatureTable.GetString(TALRETECPrepare.strFeature));
				View viewFeatureSizeTable = db.OpenView(queryFeatureSize);

				try
				{
					viewFeatureSizeTable.Execute(featureSizeParam);
				}
				catch (InstallerException ex)
				{
					MessageBox.Show(ex.ToString(), "test_3", MessageBoxButton.OK);
					viewFeatureSizeTable.Close();
					viewFeatureTable.Close();
					db.Close();
					return false;
				}

				// Sizes are summed as int in kilobytes.
				foreach (Record recordFeatureSizeTable in viewFeatureSizeTable)
				{
					int featureInfoKb = recordFeatureSizeTable.GetInteger(TALRETECPrepare.strUpperValue);
					sumFeatureInfo = sumFeatureInfo + featureInfoKb;
				}

				viewFeatureSizeTable.Close();
			}

			viewFeatureTable.Close();
			db.Close();

			// The comparison is strict and done in double. For example, features totalling 200,000
			// KB need more than 300,000 KB free; exactly 300,000 returns false.
			if (FreeBytesAvailable > sumFeatureInfo * 1.5)
				return true;

			return false;
		}

		/// <summary>
		/// Uppercases the stored key and the alternate key in place, so callers see the uppercased
		/// values afterwards. The key counts as valid if the native check accepts either the main
		/// key or the alternate key.
		/// </summary>
		public bool PIDKeyCheck()
		{
			TALRETECPrepare.PidKey = TALRETECPrepare.PidKey.ToUpperInvariant();

			if (TALRETECPrepare.DN_Decrypt_Error_Key != null)
				TALRETECPrepare.DN_Decrypt_Error_Key = TALRETECPrepare.DN_Decrypt_Error_Key.ToUpperInvariant();

			// Each string is copied to unmanaged UTF-16 memory for the native call.
			IntPtr unmanagedPidKey = Marshal.StringToHGlobalUni(TALRETECPrepare.PidKey);
			// When the alternate key is null, StringToHGlobalUni returns IntPtr.Zero, and that
			// zero pointer is what the second validation receives.
			IntPtr unmanagedDecryptErrPidKey = Marshal.StringToHGlobalUni(TALRETECPrepare.DN_Decrypt_Error_Key);
			IntPtr unmanagedPackageType = Marshal.StringToHGlobalUni(TALRETECPrepare.MsiPackageType.ToString());
			IntPtr unmanagedProductType = Marshal.StringToHGlobalUni(TALRETECPrepare.MsiProdType.ToString());

			// The main key is tried first; the alternate key is consulted only if the main key is
			// rejected.
			if (IsValidSerialNum(unmanagedPidKey, unmanagedPackageType, unmanagedProductType) == 0)
				return true;

			if (IsValidSerialNum(unmanagedDecryptErrPidKey, unmanagedPackageType, unmanagedProductType) == 0)
				return true;

			return false;
		}

		/// <summary>
		/// InstallStart, InstallChange and InstallRemove each forward to Setup. They require
		/// MsiLoad to have run.
		/// </summary>
		private void InstallStart()
		{
			Setup.StartInstall();
		}

		private void InstallChange()
		{
			Setup.StartChange();
		}

		private void InstallRemove()
		{
			Setup.StartUnInstall();
		}

		/// <summary>
		/// Continuation for SetupComplete. It logs the MSI result, then either reports failure or
		/// cancel, or runs the post-operation steps for install, modify or remove and moves to the
		/// finish page.
		/// </summary>
		private void InstallComplete()
		{
			if (MainWindow.IsLogEnable)
				MainWindow.Logging(string.Format("ErrorStatus={0} ReturnCode={1} ErrorMessage={2}", Setup.ErrorStatus, Setup.ReturnCode, Setup.ErrorMessage));

			// Hidden for every outcome before branching, so no title-bar button stays active once
			// the MSI has finished.
			MainWindow.TitleButtonPanel.Visibility = Visibility.Hidden;

			// Success means ErrorStatus equals strSuccess, ignoring case. Any other status,
			// including a cancel, takes the failure path.
			if (Setup.ErrorStatus.Equals(TALRETECPrepare.strSuccess, StringComparison.OrdinalIgnoreCase) == false)
			{
				MyTimer.Stop();
				
				// A cancelled run goes to the suspend page rather than an error page.
				if (IsCancel)
				{
					if (MainWindow.IsSilentInstall)
						MainWindow.TALRETECSetupClose();
					else
					{
						MainWindow.TALRETECPageClose();
						MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECSuspend;
						MainWindow.TALRETECPageChange();
					}
				}
				else
				{
					if (MainWindow.IsSilentInstall)
						MainWindow.TALRETECSetupClose();
					else
					{
						// The error state and MSI details are set on the UI dispatcher before
						// ErrorDialog reads them.
						Application.Current.Dispatcher.Invoke(() =>
						{
							// A setup run from a cloud-synced folder is reported with its own
							// error state instead of the generic one.
							if (IsCloudStorageInstall())
								MainWindow.ErrorState = MainWindow.ERROR_STATE.CloudStorageError;
							else
								MainWindow.ErrorState = MainWindow.ERROR_STATE.UnknownError;

							MainWindow.MsiErrorMessage = Setup.ErrorMessage;
							MainWindow.MsiReturnCode = Setup.ReturnCode;
							MainWindow.ErrorDialog();
						});
					}
				}
			}
			else
			{
				// Install success runs a fixed sequence: locale and shortcut work, option files,
				// key-based tweaks, extra programs, and then the finish registrations.
				if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
				{
					MyTimer.Stop();

					// Only these two package types get localised shortcuts, OLE verb text, the
					// culture setting and the authentication config.
					if (TALRETECPrepare.MsiPackageType == TALRETECPrepare.MSI_PACKAGE_TYPE.tfoffice || TALRETECPrepare.MsiPackageType == TALRETECPrepare.MSI_PACKAGE_TYPE.tfconnect)
					{
						SearchUserLocales();

						// Korean systems keep what the MSI installed. Other locales get
						// resource-named shortcuts and localised OLE verbs.
						if (systemCultureName.Equals(App.culture_name_ko_KR, StringComparison.OrdinalIgnoreCase) == false)
						{
							PrepareShortCut();
							ModifyOleStringResource();
						}

						SetCultureName();
						SetZentitle();
					}

					// For the two package types above, SetCultureName has already written the
					// command-line culture when one is set, so this writes it again. Other
					// packages receive it only here.
					if (MainWindow.IsCultureNameSet)
						CLI_SetCultureName();

					// The appdata option file is deleted first, so CopyInfoIfNotExist always
					// recopies it from the install folder, while an existing appdata theme file is
					// kept. SetInfoXml then edits the install-folder copies before the appdata
					// copies.
					DeleteAppdataOptionInfo();
					CopyInfoIfNotExist();
					SetInfoXml(InfoType.BinInfo);
					SetInfoXml(InfoType.AppdataInfo);

					// Both checks read characters 8 and 9 of the key with its dashes removed.
					if (IsGovernmentPidkey())
						DisableAppLogUpload();

					if (IsEduPidkey())
						EditProductNameToEdu();

					if (TALRETECPrepare.IsDisableInstallerLog)
						SetDisableInstallerLogValue();

					// Blocks until every extra program from the config section has exited.
					ProcessExtRun();

					ProgressText.Text = Install_UI.Properties.Resources.TALRETECSetupProgress_DefaultString2;

					TALRETECFinish.GetDBName();
					TALRETECFinish.SetUninstallString();
					TALRETECFinish.CopyInstallUI();

					// In non-silent mode the finish page performs the remaining registrations.
					// Silent mode does them here and then closes setup.
					if (MainWindow.IsSilentInstall == false)
					{
						MainWindow.TALRETECPageClose();
						MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECFinish;
						MainWindow.TALRETECPageChange();
					}
					else
					{
						TALRETECFinish.UpdateServiceRegist();
						TALRETECFinish.RegistUpdateInfoUrl();

						if (TALRETECPrepare.IsBNDL)
							TALRETECFinish.SetBNDLValue(true);

						if (TALRETECPrepare.IsHpTrial)
							TALRETECFinish.SetHpTrialValue();

						TALRETECFinish.SetPSLValue();
						MainWindow.TALRETECSetupClose();
					}
				}
				else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY)
				{
					// Modify runs only shortcut work and the path change, then moves to the finish
					// page, also in silent mode.
					MyTimer.Stop();

					// For a modify, the package type is taken from the installed option XML rather
					// than from the package metadata.
					if (GetIsTFOffice())
					{
						SearchUserLocales();

						if (systemCultureName.Equals(App.culture_name_ko_KR, StringComparison.OrdinalIgnoreCase) == false)
							PrepareShortCut();
					}

					ProgressText.Text = Install_UI.Properties.Resources.TALRETECSetupProgress_DefaultString2;

					TALRETECFinish.ChangeModifyPath();

					MainWindow.TALRETECPageClose();
					MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECFinish;
					MainWindow.TALRETECPageChange();
				}
				else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.REMOVE)
				{
					// After an uninstall, either an external delete module cleans up or only this
					// product's uninstall key is removed. DeleteSubKey is called with
					// throwOnMissingSubKey false, so an absent key raises no error.
					MyTimer.Stop();

					// The module is skipped when a sibling single product is still installed, see
					// CheckNeedCallDeleteModule.
					if (CheckNeedCallDeleteModule())
					{
						Process process = new Process();
						ProcessStartInfo info = new ProcessStartInfo();

						string removeModulePath = System.AppDomain.CurrentDomain.BaseDirectory + TALRETECPrepare.deleteModuleName;

						// The module must sit in the application base directory, and the upgrade
						// code must be non-empty.
						if (System.IO.File.Exists(removeModulePath) && TALRETECPrepare.MsiUpgradeCode != "")
						{
							info.FileName = removeModulePath;
							// With product code P, upgrade code U and path D this builds:
							// /ProductCode="P" /UpgradeCode="U" /InstalledPath="D" /verysilent
							// /norestart.
							info.Arguments = @"/ProductCode=""" + TALRETECPrepare.MsiProductCode + @""" /UpgradeCode=""" + TALRETECPrepare.MsiUpgradeCode + @""" /InstalledPath=""" + InstallPath + @""" /verysilent /norestart";
							process.StartInfo = info;
							process.Start();
							// Waits at most 100 ms, so the module keeps running while the page
							// moves on.
							process.WaitForExit(100);
						}
					}
					else
						Registry.LocalMachine.DeleteSubKey(TALRETECPrepare.SOFTWAREPATH + TALRETECPrepare.regkeyUninstall + TALRETECPrepare.MsiProductCode, false);

					// Trial products also get their legacy update key and Start menu folders
					// removed.
					if (TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.trial)
						RemoveTrialToNormalLegacy();

					MainWindow.TALRETECPageClose();
					MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECFinish;
					MainWindow.TALRETECPageChange();
				}
			}
		}

		/// <summary>
		/// Writes the product key into the authentication config file in the install folder through
		/// the native codec found next to this assembly. Returns true only when the native call
		/// returns 0; ret stays -1, giving false, when either file is missing or the call throws.
		/// </summary>
		private bool SetZentitle()
		{
			int ret = -1;

			string fAuthXmlFilePath = TALRETECPrepare.InstallPath + TALRETECPrepare.authConfigInfoFilePath;
			// The codec is located relative to the executing assembly, not the current directory.
			string dllPath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), TALRETECPrepare.talretecCertificationCodecDllName);

			if (File.Exists(fAuthXmlFilePath) && File.Exists(dllPath))
			{
				IntPtr unmanagedFilePath = Marshal.StringToHGlobalUni(fAuthXmlFilePath);
				IntPtr unmanagedMainKey = Marshal.StringToHGlobalUni(TALRETECPrepare.strTalretecProductKey);
				IntPtr unmanagedSubKey = Marshal.StringToHGlobalUni(TALRETECPrepare.PidKey);

				try
				{
					ret = WriteAuthConfig(unmanagedFilePath, unmanagedMainKey, unmanagedSubKey, 1);
				}
				catch (Exception)
				{
				}
			}

			if (ret != 0)
				return false;

			return true;
		}

		/// <summary>
		/// Static; it only raises the flag on Setup and leaves the stop itself to Setup. Setup must
		/// exist.
		/// </summary>
		public static void InstallCancel()
		{
			Setup.CancelRequested = true;
		}

		/// <summary>
		/// Re-detects the system culture, then writes the command-line culture if one was given or
		/// the detected one otherwise, using the node-path template and RunHConfig.
		/// </summary>
		private bool SetCultureName()
		{
			string commandArg = string.Empty;

			SearchUserLocales();

			if (MainWindow.IsCultureNameSet == false)
				commandArg = string.Format(TALRETECPrepare.cultureNameNodePath, systemCultureName);
			else
				commandArg = string.Format(TALRETECPrepare.cultureNameNodePath, MainWindow.CLI_CultureName);

			if (TALRETECPrepare.RunHConfig(commandArg) == false)
				return false;

			return true;
		}

		/// <summary>
		/// Writes only the command-line culture, through the same template and config tool.
		/// </summary>
		private bool CLI_SetCultureName()
		{
			string commandArg = string.Format(TALRETECPrepare.cultureNameNodePath, MainWindow.CLI_CultureName);

			if (TALRETECPrepare.RunHConfig(commandArg) == false)
				return false;

			return true;
		}

		/// <summary>
		/// With dashes removed, characters 8 and 9 must equal "TR" ignoring case. For example,
		/// "ABCD-EFGH-TR12-..." becomes "ABCDEFGHTR12..." and matches.
		/// </summary>
		private bool IsEduPidkey()
		{
			bool isEduPidkey = false;

			if (string.IsNullOrEmpty(TALRETECPrepare.PidKey))
				return false;

			if (string.Compare(TALRETECPrepare.PidKey.Replace("-", "").Substring(8, 2), "TR", StringComparison.OrdinalIgnoreCase) == 0)
				isEduPidkey = true;

			return isEduPidkey;
		}

		/// <summary>
		/// Same position test as IsEduPidkey, but for "GV". A null or empty key returns false
		/// before the substring is taken.
		/// </summary>
		private bool IsGovernmentPidkey()
		{
			bool isGovernmentPidkey = false;

			if (string.IsNullOrEmpty(TALRETECPrepare.PidKey))
				return false;

			if (string.Compare(TALRETECPrepare.PidKey.Replace("-", "").Substring(8, 2), "GV", StringComparison.OrdinalIgnoreCase) == 0)
				isGovernmentPidkey = true;

			return isGovernmentPidkey;
		}

		/// <summary>
		/// Seeds the user's appdata option and theme files from the copies in the install folder. A
		/// file is copied only when the source exists and the target does not; copy errors are
		/// ignored and the result is always true.
		/// </summary>
		private bool CopyInfoIfNotExist()
		{
			RegistryKey? SOFTWARE = null;
			string mainKey = string.Empty;
			string binOptionInfoFilePath = string.Empty;
			string binThemeInfoFilePath = string.Empty;
			string appdataOptionInfoFilePath = string.Empty;
			string appdataThemeInfoFilePath = string.Empty;
			string regkeyHOfficeViewer = string.Empty;

			try
			{
				if (TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.viewer)
					regkeyHOfficeViewer = TALRETECPrepare.SOFTWAREPATH + TALRETECPrepare.regkeyTalretecViewer;
				else
					regkeyHOfficeViewer = TALRETECPrepare.SOFTWAREPATH + TALRETECPrepare.regkeyHOffice;

				SOFTWARE = Registry.LocalMachine.OpenSubKey(regkeyHOfficeViewer);

				// Without the key or its Path value both source paths stay empty, and neither copy
				// is attempted.
				if (SOFTWARE != null && SOFTWARE.GetValue(TALRETECPrepare.strPath) != null)
				{
					string InstallPath = SOFTWARE.GetValue(TALRETECPrepare.strPath).ToString();
					binOptionInfoFilePath = InstallPath + TALRETECPrepare.binOptionInfoFilePath;
					binThemeInfoFilePath = InstallPath + TALRETECPrepare.binThemeInfoFilePath;
				}
			}
			finally
			{
				if (SOFTWARE != null)
					SOFTWARE.Close();
			}

			if (TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.viewer)
			{
				appdataOptionInfoFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + TALRETECPrepare.appdataViewerOptionInfoFilePath;
				appdataThemeInfoFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + TALRETECPrepare.appdataViewerThemeInfoFilePath;
			}
			else
			{
				appdataOptionInfoFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + TALRETECPrepare.appdataOptionInfoFilePath;
				appdataThemeInfoFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + TALRETECPrepare.appdataThemeInfoFilePath;
			}

			// Each copy is guarded separately, but one try covers both, so a failure in the option
			// copy also skips the theme copy.
			try
			{
				if (string.IsNullOrEmpty(binOptionInfoFilePath) == false && string.IsNullOrEmpty(appdataOptionInfoFilePath) == false)
				{
					if (File.Exists(binOptionInfoFilePath) && !File.Exists(appdataOptionInfoFilePath))
					{
						CreateDirIfNotExist(appdataOptionInfoFilePath);
						File.Copy(binOptionInfoFilePath, appdataOptionInfoFilePath, true);
					}
				}

				if (string.IsNullOrEmpty(binThemeInfoFilePath) == false && string.IsNullOrEmpty(appdataThemeInfoFilePath) == false)
				{
					if (File.Exists(binThemeInfoFilePath) && !File.Exists(appdataThemeInfoFilePath))
					{
						CreateDirIfNotExist(appdataThemeInfoFilePath);
						File.Copy(binThemeInfoFilePath, appdataThemeInfoFilePath, true);
					}
				}
			}
			catch (Exception)
			{
				// file copy fail
			}

			return true;
		}

		/// <summary>
		/// Creates the parent directory of a file path. Returns false for empty input or when
		/// creation throws.
		/// </summary>
		internal bool CreateDirIfNotExist(string filePath)
		{
			bool isDirCreated = true;

			if (string.IsNullOrEmpty(filePath))
				return false;

			try
			{
				// For a root such as "C:\" GetDirectoryName returns null, which becomes empty
				// here. CreateDirectory("") then throws and the method returns false.
				string retDirPath = Path.GetDirectoryName(filePath) ?? string.Empty;

				if (Directory.Exists(retDirPath) == false)
					Directory.CreateDirectory(retDirPath);
			}
			catch (Exception)
			{
				isDirCreated = false;
			}

			return isDirCreated;
		}

		/// <summary>
		/// Removes the user's option file so it is recopied afterwards. File.Delete does not throw
		/// for a missing file, and the result is always true.
		/// </summary>
		private bool DeleteAppdataOptionInfo()
		{
			string appdataOptionInfoFilePath = string.Empty;

			if (TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.viewer)
				appdataOptionInfoFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + TALRETECPrepare.appdataViewerOptionInfoFilePath;
			else
				appdataOptionInfoFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + TALRETECPrepare.appdataOptionInfoFilePath;

			try
			{
				File.Delete(appdataOptionInfoFilePath);
			}
			catch (Exception)
			{
				// delete fail
			}

			return true;
		}

		/// <summary>
		/// The first two values pick the install-folder or appdata group in SetInfoXml; the last
		/// four pick the file template in EditInfoXmlFile.
		/// </summary>
		private enum InfoType
		{
			BinInfo,
			AppdataInfo,
			BinOptionInfo,
			AppdataOptionInfo,
			BinThemeInfo,
			AppdataThemeInfo
		};

		/// <summary>
		/// Applies up to 20 numbered node/value pairs from the installer config's post-install
		/// section to either the option or the theme info file. The config file sits in the parent
		/// of this assembly's folder.
		/// </summary>
		private bool SetInfoXml(InfoType infoType)
		{
			string currDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			string configFilePath = string.Empty;

			// Keeps the trailing backslash. For "C:\a\b" the last backslash is at index 4, so idx
			// is 5 and parentOfCurrDir is "C:\a\".
			int idx = currDir.LastIndexOf("\\") + 1;

			string parentOfCurrDir = currDir.Substring(0, idx);

			configFilePath = parentOfCurrDir + TALRETECPrepare.installerConfigFileName;

			Dictionary<string, string> dicPostInstall = new Dictionary<string, string>();

			byte[] buffer = new byte[65536];
			// A missing file or section returns 0 and leaves the dictionary empty.
			int bytesRead = GetPrivateProfileSection(TALRETECPrepare.strPostInstall, buffer, 65536, configFilePath);

			// Each zero-terminated entry is split at its first '='. For example, the bytes "A=1",
			// zero, "B", zero give A→"1" and B→"". Keys must be unique, because Dictionary.Add
			// throws on a repeat.
			for (int i = 0; i < bytesRead;)
			{
				int subLen = 0;

				for (subLen = 0; buffer[i + subLen] != 0; subLen++) ;
				string pair = Encoding.Default.GetString(buffer, i, subLen);

				int k = pair.IndexOf('=');

				if (k == -1)
					dicPostInstall.Add(pair, "");
				else
					dicPostInstall.Add(pair.Substring(0, k), pair.Substring(k + 1));

				i += subLen + 1;
			}

			// Index i runs 0 to 19, and the loop stops at the first index where neither the option
			// pair nor the theme pair is complete. With pairs only at 0 and 2, index 1 ends the
			// loop and pair 2 is never applied.
			for (int i = 0; i < 20; i++)
			{
				string nodeTag = string.Empty;
				string valueTag = string.Empty;
				string nodeTagTheme = string.Empty;
				string valueTagTheme = string.Empty;

				bool isNodeValue1TagWritten = false;
				bool isNodeValue2TagWritten = false;
				string postInstallTagNodeName = string.Empty;
				string postInstallTagValueName = string.Empty;
				string postInstallTagNodeName_Theme = string.Empty;
				string postInstallTagValueName_Theme = string.Empty;

				// Any other InfoType returns false on the first pass, before anything is written.
				if (infoType == InfoType.BinInfo)
				{
					postInstallTagNodeName = TALRETECPrepare.installerConfigOptionInfoBinSetNodeName;
					postInstallTagValueName = TALRETECPrepare.installerConfigOptionInfoBinSetValueName;
					postInstallTagNodeName_Theme = TALRETECPrepare.installerConfigThemeInfoBinSetNodeName;
					postInstallTagValueName_Theme = TALRETECPrepare.installerConfigThemeInfoBinSetValueName;
				}
				else if (infoType == InfoType.AppdataInfo)
				{
					postInstallTagNodeName = TALRETECPrepare.installerConfigOptionInfoAppdataSetNodeName;
					postInstallTagValueName = TALRETECPrepare.installerConfigOptionInfoAppdataSetValueName;
					postInstallTagNodeName_Theme = TALRETECPrepare.installerConfigThemeInfoAppdataSetNodeName;
					postInstallTagValueName_Theme = TALRETECPrepare.installerConfigThemeInfoAppdataSetValueName;
				}
				else
					return false;

				// Keys are matched as prefix plus index, ignoring case, for example prefix + "3"
				// when i is 3.
				foreach (KeyValuePair<string, string> pair in dicPostInstall)
				{
					if (string.Compare(postInstallTagNodeName + i.ToString(), pair.Key, StringComparison.OrdinalIgnoreCase) == 0) // (Category)OptionInfoNode0 ~ 19 (postInstallTagNodeName)
					{
						nodeTag = pair.Value;
					}
					else if (string.Compare(postInstallTagValueName + i.ToString(), pair.Key, StringComparison.OrdinalIgnoreCase) == 0) // (Category)OptionInfoValue0 ~ 19 (postInstallTagValueName)
					{
						valueTag = pair.Value;
					}
				}

				foreach (KeyValuePair<string, string> pair in dicPostInstall)
				{
					if (string.Compare(postInstallTagNodeName_Theme + i.ToString(), pair.Key, StringComparison.OrdinalIgnoreCase) == 0)
					{
						nodeTagTheme = pair.Value;
					}
					else if (string.Compare(postInstallTagValueName_Theme + i.ToString(), pair.Key, StringComparison.OrdinalIgnoreCase) == 0)
					{
						valueTagTheme = pair.Value;
					}
				}

				// A pair is applied only when both node and value are non-empty.
				if (string.IsNullOrEmpty(nodeTag) == false && string.IsNullOrEmpty(valueTag) == false)
				{
					if (infoType == InfoType.BinInfo)
						EditInfoXmlFile(InfoType.BinOptionInfo, nodeTag, valueTag);
					else if (infoType == InfoType.AppdataInfo)
						EditInfoXmlFile(InfoType.AppdataOptionInfo, nodeTag, valueTag);

					isNodeValue2TagWritten = true;
				}

				if (string.IsNullOrEmpty(nodeTagTheme) == false && string.IsNullOrEmpty(valueTagTheme) == false)
				{
					if (infoType == InfoType.BinInfo)
						EditInfoXmlFile(InfoType.BinThemeInfo, nodeTagTheme, valueTagTheme);
					else if (infoType == InfoType.AppdataInfo)
						EditInfoXmlFile(InfoType.AppdataThemeInfo, nodeTagTheme, valueTagTheme);

					isNodeValue1TagWritten = true;
				}

				// The flags are set only when a pair was applied, so an empty index ends the scan.
				if ((isNodeValue1TagWritten == false) && (isNodeValue2TagWritten == false))
					break;
			}

			return true;
		}

		/// <summary>
		/// Formats the node and value into the template for the file type and runs the config tool
		/// with the result. Empty input and any type other than the four file types return false.
		/// </summary>
		private bool EditInfoXmlFile(InfoType infoType, string node, string value)
		{
			string optionCommand = string.Empty;

			if ((infoType < InfoType.BinOptionInfo) && (infoType > InfoType.AppdataThemeInfo))
				return false;

			if (string.IsNullOrEmpty(node) || string.IsNullOrEmpty(value))
				return false;

			// Each of the four file types has its own command template, so the same node and value
			// can target different files.
			if (infoType == InfoType.BinOptionInfo)
				optionCommand = string.Format(TALRETECPrepare.binOptionInfoNodeValue, node, value);
			else if (infoType == InfoType.BinThemeInfo)
				optionCommand = string.Format(TALRETECPrepare.binThemeInfoNodeValue, node, value);
			else if (infoType == InfoType.AppdataOptionInfo)
				optionCommand = string.Format(TALRETECPrepare.appdataOptionInfoNodeValue, node, value);
			else if (infoType == InfoType.AppdataThemeInfo)
				optionCommand = string.Format(TALRETECPrepare.appdataThemeInfoNodeValue, node, value);
			else
				return false;

			if (TALRETECPrepare.RunHConfig(optionCommand) == false)
				return false;

			return true;
		}

		/// <summary>
		/// Runs six config commands that change the log and exception-log settings in appdata and
		/// then in the install folder. The first failure returns false and leaves the later
		/// commands unrun.
		/// </summary>
		private bool DisableAppLogUpload()
		{
			if (TALRETECPrepare.RunHConfig(TALRETECPrepare.enableExceptionLogAppdataNodePath) == false)
				return false;

			if (TALRETECPrepare.RunHConfig(TALRETECPrepare.enableLogAppdataNodePath) == false)
				return false;

			if (TALRETECPrepare.RunHConfig(TALRETECPrepare.enableLogServerAppdataNodePath) == false)
				return false;

			if (TALRETECPrepare.RunHConfig(TALRETECPrepare.enableExceptionLogBinNodePath) == false)
				return false;

			if (TALRETECPrepare.RunHConfig(TALRETECPrepare.enableLogBinNodePath) == false)
				return false;

			if (TALRETECPrepare.RunHConfig(TALRETECPrepare.enableLogServerBinNodePath) == false)
				return false;

			return true;
		}

		/// <summary>
		/// Maps CurrentCulture to one of the supported culture names and falls back to en-US. Most
		/// tests are prefix matches; the two Chinese names must match exactly, ignoring case.
		/// </summary>
		private void SearchUserLocales()
		{
			CultureInfo systemCulture = CultureInfo.CurrentCulture;
			systemCultureName = "";

			// Prefixes do not overlap, so at most one test matches. For example, "ja-JP" gives
			// ja-JP, "es-MX" gives the es-AR name, and "zh-HK" matches nothing.
			if (systemCulture.Name.StartsWith("ko"))
				systemCultureName = App.culture_name_ko_KR;

			if (systemCulture.Name.StartsWith("en"))
				systemCultureName = App.culture_name_en_US;

            if (systemCulture.Name.StartsWith("ja"))
                systemCultureName = App.culture_name_ja_JP;

            if (systemCulture.Name.StartsWith("vi"))
                systemCultureName = App.culture_name_vi_VN;

            if (systemCulture.Name.Equals(App.culture_name_zh_CN, StringComparison.OrdinalIgnoreCase))
                systemCultureName = App.culture_name_zh_CN;

            if (systemCulture.Name.Equals(App.culture_name_zh_TW, StringComparison.OrdinalIgnoreCase))
                systemCultureName = App.culture_name_zh_TW;

            if (systemCulture.Name.StartsWith("ru"))
                systemCultureName = App.culture_name_ru_RU;

            if (systemCulture.Name.StartsWith(App.culture_name_lo))
                systemCultureName = App.culture_name_lo;

            if (systemCulture.Name.StartsWith("my"))
                systemCultureName = App.culture_name_my_MM;

            if (systemCulture.Name.StartsWith("th"))
                systemCultureName = App.culture_name_th_TH;

            if (systemCulture.Name.StartsWith(App.culture_name_fr_CA))
                systemCultureName = App.culture_name_fr_CA;

            if (systemCulture.Name.StartsWith("es"))
                systemCultureName = App.culture_name_es_AR;

            // Unsupported cultures, zh-HK for example, end up as en-US.
            if (string.IsNullOrEmpty(systemCultureName))
				systemCultureName = App.culture_name_en_US;
		}

		/// <summary>
		/// Reads the install path from HKLM and creates localised shortcuts for each application
		/// executable present. The word, cell and show apps get Programs and product-folder
		/// shortcuts, the PDF app only a product-folder one, and the studio gets desktop and
		/// product-folder shortcuts.
		/// </summary>
		private void PrepareShortCut()
		{
			RegistryKey? SOFTWARE = null;
			string regkeyHOfficeViewer = string.Empty;

			if (TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.viewer)
				regkeyHOfficeViewer = TALRETECPrepare.SOFTWAREPATH + TALRETECPrepare.regkeyTalretecViewer;
			else
				regkeyHOfficeViewer = TALRETECPrepare.SOFTWAREPATH + TALRETECPrepare.regkeyHOffice;

			// The using block closes the registry key even if shortcut creation throws.
			using (SOFTWARE = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regkeyHOfficeViewer))
			{
				if (SOFTWARE != null && SOFTWARE.GetValue(TALRETECPrepare.strPath) != null)
				{
					String InstallPath = SOFTWARE.GetValue(TALRETECPrepare.strPath).ToString();
					String strHOfficePath = InstallPath + TALRETECPrepare.binDirPath;
					String strTalretecUtilsPath = InstallPath + TALRETECPrepare.talretecUtilsDirPath;

					// shortcut 관련
					if (File.Exists(strHOfficePath + TALRETECPrepare.hwordExeName))
					{
						CreateShortCut(ShortcutType.StartMenu, Install_UI.Properties.Resources.ShortCut_Name_Word, strHOfficePath + TALRETECPrepare.hwordExeName, Install_UI.Properties.Resources.ShortCut_Desc_Word, strHOfficePath, "");
						CreateShortCut(ShortcutType.StartMenuDrameza, Install_UI.Properties.Resources.ShortCut_Name_Word, strHOfficePath + TALRETECPrepare.hwordExeName, Install_UI.Properties.Resources.ShortCut_Desc_Word, strHOfficePath, "");
					}

					if (File.Exists(strHOfficePath + TALRETECPrepare.hcellExeName))
					{
						CreateShortCut(ShortcutType.StartMenu, Install_UI.Properties.Resources.ShortCut_Name_Cell, strHOfficePath + TALRETECPrepare.hcellExeName, Install_UI.Properties.Resources.ShortCut_Desc_Cell, strHOfficePath, "");
						CreateShortCut(ShortcutType.StartMenuDrameza, Install_UI.Properties.Resources.ShortCut_Name_Cell, strHOfficePath + TALRETECPrepare.hcellExeName, Install_UI.Properties.Resources.ShortCut_Desc_Cell, strHOfficePath, "");
					}

					if (File.Exists(strHOfficePath + TALRETECPrepare.hshowExeName))
					{
						CreateShortCut(ShortcutType.StartMenu, Install_UI.Properties.Resources.ShortCut_Name_Show, strHOfficePath + TALRETECPrepare.hshowExeName, Install_UI.Properties.Resources.ShortCut_Desc_Show, strHOfficePath, "");
						CreateShortCut(ShortcutType.StartMenuDrameza, Install_UI.Properties.Resources.ShortCut_Name_Show, strHOfficePath + TALRETECPrepare.hshowExeName, Install_UI.Properties.Resources.ShortCut_Desc_Show, strHOfficePath, "");
					}

					// The PDF app gets no top-level Programs shortcut, only the product-folder
					// one.
					if (File.Exists(strHOfficePath + TALRETECPrepare.hpdfExeName))
					{
						CreateShortCut(ShortcutType.StartMenuDrameza, Install_UI.Properties.Resources.ShortCut_Name_PDF, strHOfficePath + TALRETECPrepare.hpdfExeName, Install_UI.Properties.Resources.ShortCut_Desc_PDF, strHOfficePath, "");
					}

					// The studio and update shortcuts use the studio folder as the working
					// directory.
					if (File.Exists(strTalretecUtilsPath + TALRETECPrepare.dramezaStudioExeName))
					{
						CreateShortCut(ShortcutType.Desktop, Install_UI.Properties.Resources.ShortCut_Name_Studio, strTalretecUtilsPath + TALRETECPrepare.dramezaStudioExeName, Install_UI.Properties.Resources.ShortCut_Desc_Studio, strTalretecUtilsPath + TALRETECPrepare.studioDirPath, "");
						CreateShortCut(ShortcutType.StartMenuDrameza, Install_UI.Properties.Resources.ShortCut_Name_Studio, strTalretecUtilsPath + TALRETECPrepare.dramezaStudioExeName, Install_UI.Properties.Resources.ShortCut_Desc_Studio, strTalretecUtilsPath + TALRETECPrepare.studioDirPath, "");
						
						// The update shortcut launches the studio executable but takes its icon
						// from the update service executable, and it is created only when updates
						// are not disabled.
						if(!MainWindow.IsUpdateDisable)
						{
							CreateShortCut(ShortcutType.StartMenuDrameza, Install_UI.Properties.Resources.ShortCut_Name_Update, strTalretecUtilsPath + TALRETECPrepare.dramezaStudioExeName, Install_UI.Properties.Resources.ShortCut_Desc_Update, strTalretecUtilsPath + TALRETECPrepare.studioDirPath, strTalretecUtilsPath + TALRETECPrepare.talretecUpdateServiceExeName);
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates a .lnk file through the WSH COM shell object. Line breaks in the localised name
		/// become spaces, because the name is used as the file name.
		/// </summary>
		private void CreateShortCut(ShortcutType shortcutType, string ShortcutName, string ShortcutTarget, string ShortcutDesc, string WorkingDir, string IconLocation)
		{
			IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
			String? ShortcutPath = null;

			// CRLF is replaced first, then any lone LF that remains.
			if (ShortcutName.Contains(Environment.NewLine))
				ShortcutName = ShortcutName.Replace(Environment.NewLine, " ");

			if(ShortcutName.Contains("\n"))
				ShortcutName = ShortcutName.Replace("\n", " ");

			switch (shortcutType)
			{
				case ShortcutType.Desktop:
					ShortcutPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory) + "\\" + ShortcutName + ".lnk";
					break;

				case ShortcutType.StartMenuDrameza:
					string strCommonStartMenuRootPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu);
					string shortCutDramezaDir = "";									
					// The update shortcut lives one level higher, outside the product-named
					// subfolder.
					if (ShortcutName != Install_UI.Properties.Resources.ShortCut_Name_Update)
					{
						shortCutDramezaDir = Path.Combine(strCommonStartMenuRootPath, TALRETECPrepare.strPrograms, TALRETECPrepare.strDrameza, TALRETECPrepare.MsiProductName);
					}
					else
					{
						shortCutDramezaDir = Path.Combine(strCommonStartMenuRootPath, TALRETECPrepare.strPrograms, TALRETECPrepare.strDrameza);
					}

					// CreateDirectory also creates any missing intermediate folders.
					if (!Directory.Exists(shortCutDramezaDir))
					{
						Directory.CreateDirectory(shortCutDramezaDir);				
					}

					ShortcutPath = shortCutDramezaDir + "\\" + ShortcutName + ".lnk";
					break;

				case ShortcutType.StartMenu:
					ShortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), TALRETECPrepare.strPrograms) + "\\" + ShortcutName + ".lnk";
					break;
			}

			IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(ShortcutPath);
			shortcut.Description = ShortcutDesc;
			shortcut.TargetPath = ShortcutTarget;
			shortcut.WorkingDirectory = WorkingDir;

			// With no icon given, the shortcut shows the target's own icon.
			if (IconLocation != "")
				shortcut.IconLocation = IconLocation;

			shortcut.Save();
		}

        /// <summary>
        /// Maps exact, case-sensitive English MSI action names to localised resources. Any other
        /// name, including a differently cased one, gets the default progress string.
        /// </summary>
        private string Linguistic_ProgressText(string input_text)
        {
            string data = "";

            // Case labels must match the action text exactly as Setup reports it.
            switch(input_text)
            {
                case "Validating install":
                    data = Install_UI.Properties.Resources.ProgressText_Validating_Install;
                    break;
                case "Updating component registration":
                    data = Install_UI.Properties.Resources.ProgressText_Updating_Component_Registration;
                    break;
                case "Creating folders":
                    data = Install_UI.Properties.Resources.ProgressText_Creating_Folders;
                    break;
                case "Copying new files":
                    data = Install_UI.Properties.Resources.ProgressText_Copying_New_Files;
                    break;
                case "Writing system registry values":
                    data = Install_UI.Properties.Resources.ProgressText_Writing_System_Registry_Values;
                    break;
                case "Creating shortcuts":
                    data = Install_UI.Properties.Resources.ProgressText_Creating_Shortcuts;
                    break;
                case "Registering fonts":
                    data = Install_UI.Properties.Resources.ProgressText_Registering_Fonts;
                    break;
                case "Registering product":
                    data = Install_UI.Properties.Resources.ProgressText_Registering_Product;
                    break;
                case "Removing system registry values":
                    data = Install_UI.Properties.Resources.ProgressText_Removing_System_Registry_Values;
                    break;
                case "Removing files":
                    data = Install_UI.Properties.Resources.ProgressText_Removing_Files;
                    break;
                case "Removing folders":
                    data = Install_UI.Properties.Resources.ProgressText_Removing_Folders;
                    break;
                case "Unregistering fonts":
                    data = Install_UI.Properties.Resources.ProgressText_Unregistering_Fonts;
                    break;
                case "Removing shortcuts":
                    data = Install_UI.Properties.Resources.ProgressText_Removing_Shortcuts;
                    break;
                case "Removing backup files":
                    data = Install_UI.Properties.Resources.ProgressText_Removing_Backup_Files;
                    break;       
                default:
                    data = Install_UI.Properties.Resources.TALRETECSetupProgress_DefaultString1;
                    break;
            }
            return data;
        }

		/// <summary>
		/// Returns true only when the installed option XML gives the attribute at tfofficeNodePath
		/// a value equal to strNumOne; any lookup failure returns false.
		/// </summary>
		private bool GetIsTFOffice()
		{
			XmlHandle xmlHandle = new XmlHandle();

			string optionInfoXmlPath = "";
			string nodePath = TALRETECPrepare.tfofficeNodePath;

			// Returns early only when the path lookup fails and also leaves the path empty. A
			// failed lookup that still set a path goes on to LoadXml.
			if (xmlHandle.GetOptionInfoXmlPath(ref optionInfoXmlPath) == false && String.IsNullOrEmpty(optionInfoXmlPath))
				return false;

			if (xmlHandle.LoadXml(optionInfoXmlPath) == false)
				return false;

			string tfOfficeValue = "";
			if (xmlHandle.GetAttributeValue(nodePath, TALRETECPrepare.strLowerValue, ref tfOfficeValue) == false)
				return false;

			// CompareTo returns 0 only for an equal string.
			if (tfOfficeValue.CompareTo(TALRETECPrepare.strNumOne) == 0)
				return true;

			return false;
		}

		/// <summary>
		/// Runs the install-folder command, then the appdata command, stopping at the first
		/// failure.
		/// </summary>
		public static bool SetDisableInstallerLogValue()
		{
			if (TALRETECPrepare.RunHConfig(TALRETECPrepare.disableInstallerLogBinNodePath) == false)
				return false;

			if (TALRETECPrepare.RunHConfig(TALRETECPrepare.disableInstallerLogAppdataNodePath) == false)
				return false;

			return true;
		}

		/// <summary>
		/// For each listed extension, removes the extension's default value when it points at
		/// "&lt;ext&gt;_auto_file" and that ProgID's open command runs the checked executable. Any
		/// missing key or value throws inside the try and that extension is skipped.
		/// </summary>
		private void RemoveAutoFileProgid()
		{
			foreach (string item in TALRETECPrepare.progidAutoFile)
			{
				try
				{
					// Opened writable so the default value can be deleted.
					using (RegistryKey? progidRoot = Registry.ClassesRoot.OpenSubKey("." + item, true))
					{
						// A missing extension key leaves progidRoot null, so this throws and the
						// catch moves on to the next extension.
						string? progidValue = progidRoot.GetValue("").ToString();

						// [.hwp] 체계의 형태와 [hwp_auto_file] 체계에 연결된 값의 형태가 맞으면
						if (String.Compare(progidValue, item + "_auto_file", true) == 0)
						{
							using (RegistryKey? cmdRoot = Registry.ClassesRoot.OpenSubKey(progidValue + "\\shell\\open\\command"))
							{
								// [auto_file\shell\open\command] 체계의 값이 Hwp.exe를 실행하면
								if (cmdRoot.GetValue("").ToString().Contains("Hwp.exe"))
								{
									// [.hwp] 체계 자동 연결 해제
									progidRoot.DeleteValue("");
								}
							}
						}
					}
				}
				catch (Exception)
				{
					// no action required
				}
			}
		}

		/// <summary>
		/// Appends the edu suffix to the DisplayName of this product's uninstall entry. A missing
		/// key or a registry error changes nothing.
		/// </summary>
		private void EditProductNameToEdu()
		{
			RegistryKey? SOFTWARE = null;

			try
			{
				SOFTWARE = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(TALRETECPrepare.SOFTWAREPATH + TALRETECPrepare.regkeyUninstall + TALRETECPrepare.MsiProductCode, true);

				if (SOFTWARE != null)
				{
					string editProductName = TALRETECPrepare.MsiProductName + TALRETECPrepare.eduProductName;
					SOFTWARE.SetValue(TALRETECPrepare.strDisplayName, editProductName);
				}
			}
			catch (Exception)
			{
				return;
			}
			finally
			{
				if (SOFTWARE != null)
					SOFTWARE.Close();
			}
		}

		/// <summary>
		/// Replaces the default value of each OLE verb key with localised text when it starts with
		/// View, Edit or Open after removing leading '&amp;'. Keys that are missing or hold no
		/// string are skipped through the catch.
		/// </summary>
		private void ModifyOleStringResource()
		{
			RegistryKey? SOFTWARE = null;

			foreach (string eachOleVerbPath in TALRETECPrepare.oleVerbPath)
			{
				try
				{
					SOFTWARE = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(TALRETECPrepare.CLSIDPATH + eachOleVerbPath, true);

					// The same variable holds each iteration's key, and the finally closes the key
					// opened in that iteration.
					if (SOFTWARE != null)
					{
						// *DefaultValue* : &Edit  &View  Open
						string oleVerbTypeValue = ((String)SOFTWARE.GetValue("")).TrimStart('&');

						// The current verb text, without its leading '&', is matched by its leading English
						// word, and only those three verbs are replaced with localized text.
						if (oleVerbTypeValue.StartsWith("View", StringComparison.OrdinalIgnoreCase))
						{
							SOFTWARE.SetValue("", Install_UI.Properties.Resources.OleValueView);
						}
						else if (oleVerbTypeValue.StartsWith("Edit", StringComparison.OrdinalIgnoreCase))
						{
							SOFTWARE.SetValue("", Install_UI.Properties.Resources.OleValueEdit);
						}
						else if (oleVerbTypeValue.StartsWith("Open", StringComparison.OrdinalIgnoreCase))
						{
							SOFTWARE.SetValue("", Install_UI.Properties.Resources.OleValueOpen);
						}
					}
				}
				catch (Exception)
				{
					// no action required
				}
				finally
				{
					if (SOFTWARE != null)
						SOFTWARE.Close();
				}
			}
		}

		/// <summary>
		/// Decides whether the uninstall calls the external delete module. Viewer products always
		/// do. Each of the three single products returns false while either of the other two is
		/// still installed, and any other product code returns true.
		/// </summary>
		private bool CheckNeedCallDeleteModule()
		{
			bool result = true;

			// For example, removing the cell product while the word product's uninstall entry
			// still has a DisplayName gives false.
			if (TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.viewer) // viewer std 모듈은 없다
				return true;

			if (TALRETECPrepare.MsiProductCode.CompareTo(TALRETECPrepare.prodCodeHwp) == 0)
			{
				if (CheckInstalledOtherSingleProduct(TALRETECPrepare.prodCodeHcell) || CheckInstalledOtherSingleProduct(TALRETECPrepare.prodCodeHshow))
					result = false;
			}
			else if (TALRETECPrepare.MsiProductCode.CompareTo(TALRETECPrepare.prodCodeHcell) == 0)
			{
				if (CheckInstalledOtherSingleProduct(TALRETECPrepare.prodCodeHwp) || CheckInstalledOtherSingleProduct(TALRETECPrepare.prodCodeHshow))
					result = false;
			}
			else if (TALRETECPrepare.MsiProductCode.CompareTo(TALRETECPrepare.prodCodeHshow) == 0)
			{
				if (CheckInstalledOtherSingleProduct(TALRETECPrepare.prodCodeHwp) || CheckInstalledOtherSingleProduct(TALRETECPrepare.prodCodeHcell))
					result = false;
			}

			return result;
		}

		/// <summary>
		/// A product counts as installed when its HKLM uninstall key exists and has a DisplayName
		/// value. An empty code returns false.
		/// </summary>
		private bool CheckInstalledOtherSingleProduct(string productCode)
		{
			bool result = false;

			if (string.IsNullOrEmpty(productCode)) // x86 또는 x64 제품코드로 입력받는다
				return false;

			// The using block disposes the key, which may be null when it does not exist.
			using (RegistryKey OHNC = Registry.LocalMachine.OpenSubKey(TALRETECPrepare.SOFTWAREPATH + TALRETECPrepare.regkeyUninstall + productCode))
			{
				if (OHNC != null && OHNC.GetValue(TALRETECPrepare.strDisplayName) != null)
				{
					result = true;
				}
				else
					result = false;
			}

			return result;
		}

		/// <summary>
		/// Deletes the legacy update key tree, ignoring a missing key, and two legacy Start menu
		/// folders. Folder errors are swallowed.
		/// </summary>
		private void RemoveTrialToNormalLegacy() // trial 버전 설치 -> 무료버전으로 전환 후 release/update 2020
		{
			// Remove registry - (legacy) talretec update
			Registry.LocalMachine.DeleteSubKeyTree(TALRETECPrepare.SOFTWAREPATH + TALRETECPrepare.regkeyUpdateHOffice, throwOnMissingSubKey: false);

			// Remove startmenu - (legacy) hoffice shortcut
			string folderPathHOffice = Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu) + TALRETECPrepare.startMenuHOfficePath;
			// This folder is deleted with its contents.
			try { Directory.Delete(folderPathHOffice, recursive: true); }
			catch (Exception) { }

			// Remove startmenu - (legacy) talretec folder
			string folderPathTalretec = Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu) + TALRETECPrepare.startMenuTalretecPath;
			// Without recursion this folder is removed only when empty; otherwise the exception is
			// caught and it stays.
			try { Directory.Delete(folderPathTalretec); }
			catch (Exception) { return; }
		}

		/// <summary>
		/// Sets InstallPath from the Path value under the viewer or office key and returns true
		/// when that key exists. When the key is absent, InstallPath stays empty and the later
		/// uninstall steps skip.
		/// </summary>
		private bool GetInstallPath()
		{
			bool originhwp = false;
			string viewer_Hncpath = string.Empty;

			if (TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.viewer)
				viewer_Hncpath = (TALRETECPrepare.SOFTWAREPATH + TALRETECPrepare.regkeyTalretecViewer);
			else
				viewer_Hncpath = (TALRETECPrepare.SOFTWAREPATH + TALRETECPrepare.regkeyHOffice);

			using (var hncpath = Registry.LocalMachine.OpenSubKey(viewer_Hncpath))
			{
				if (hncpath != null)
				{
					InstallPath = hncpath.GetValue(TALRETECPrepare.strPath).ToString();
					originhwp = true;
				}
			}

			return originhwp;
		}

		/// <summary>
		/// Kills running processes with the listed names whose executable path lies inside
		/// InstallPath, so the uninstall is not blocked by files in use.
		/// </summary>
		private void ProcessKill()
		{
			// Uninstall 시 ProcessKill 추가
			string[] processNames = { "CefSharp.BrowserSubprocess" };

			if (Directory.Exists(InstallPath) == false)
				return;

			for (int i = 0; i < processNames.Length; i++)
			{
				string processName = processNames[i];

				try
				{
					System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(processName);

					for (int j = 0; j < processes.Length; j++)
					{
						// The match is a substring test, so processes started from other folders
						// survive. Reading MainModule can throw; the catch then skips the
						// remaining processes of that name.
						if (processes[j].MainModule.FileName.Contains(InstallPath))
						{
							processes[j].Kill();
						}
					}
				}
				catch (Exception)
				{
					// Insufficient privilege
					// process killed before checked
				}
			}
		}

		/// <summary>
		/// Stops and then deletes the viewer or office update service by running the executable in
		/// scExeName twice with hidden windows. One Process object is started once per command.
		/// </summary>
		private void DeleteUpdateService()
		{
			Process process = new Process();
			ProcessStartInfo info = new ProcessStartInfo();

			if (Directory.Exists(InstallPath))
			{
				// Viewer products use their own service name; all others use the office one.
				string serviceName = TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.viewer ? TALRETECPrepare.serviceNameViewer : TALRETECPrepare.serviceNameOffice;
				info.FileName = TALRETECPrepare.scExeName;
				info.Arguments = string.Format(TALRETECPrepare.serviceCommandStop, serviceName);
				info.WindowStyle = ProcessWindowStyle.Hidden;
				process.StartInfo = info;
				process.Start();
				process.WaitForExit(100);

				// Each command waits at most 100 ms, so the delete may start before the stop has
				// finished.
				info.Arguments = string.Format(TALRETECPrepare.serviceCommandDelete, serviceName);
				info.WindowStyle = ProcessWindowStyle.Hidden;
				process.StartInfo = info;
				process.Start();
				process.WaitForExit(100);
			}

			// Called even when nothing was started.
			process.Close();
		}

		/// <summary>
		/// True only when IsGoogleDriveInstall is.
		/// </summary>
		private bool IsCloudStorageInstall()
		{
			bool isCloudStorageInstall = false;

			// add check function for cloud storage provider // derive a conclusion - isCloudStorageInstall

			if (IsGoogleDriveInstall())
			{
				isCloudStorageInstall = true;
			}

			return isCloudStorageInstall;
		}

		/// <summary>
		/// Walks every ancestor of this assembly's folder and reports true if any of them contains
		/// either of the two marker folders.
		/// </summary>
		private bool IsGoogleDriveInstall()
		{
			bool isGoogleDriveInstall = false;

			string currDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			// For "C:\A\B" the split gives "C:", "A" and "B", and the loop below builds "C:\",
			// "C:\A" and "C:\A\B".
			string[] dirArray = currDir.Split('\\');
			List<string> dirRoute = new List<string>();

			// (sample) C:\Users\user\GoogleDrive\Drameza\Pro.Obt.Install-13-129.117.0.8154\Install_UI.dll
			for (int i = 0; i < dirArray.Length; i++)
			{
				// The drive part gets its backslash appended because "C:" alone names the drive's
				// current directory, not its root.
				if (i < 1)
					dirRoute.Add(dirArray[i] + "\\");
				else
					dirRoute.Add(Path.Combine(dirRoute[i - 1], dirArray[i]));
			}

			// add ".file-revisions-by-id" for: Google File Stream
			foreach (string route in dirRoute)
			{
				// All levels are checked, with no early exit, and a hit at any level gives true.
				if (Directory.Exists(Path.Combine(route, ".shortcut-targets-by-id")) || Directory.Exists(Path.Combine(route, ".file-revisions-by-id")))
				{
					isGoogleDriveInstall = true;
				}
			}

			return isGoogleDriveInstall;
		}

        /// <summary>
        /// Runs the programs listed under the post-install section of the installer config, one
        /// after another, each with its matching argument. A missing config file means nothing
        /// runs.
        /// </summary>
        private void ProcessExtRun()
        {
            string currDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string parentOfCurrDir = string.Empty;
            string configFilePath = string.Empty;

            // Same parent-folder derivation as SetInfoXml, so the config path keeps its trailing
            // backslash.
            int idx = currDir.LastIndexOf("\\") + 1;
            parentOfCurrDir = currDir.Substring(0, idx);
            configFilePath = parentOfCurrDir + TALRETECPrepare.installerConfigFileName;

            if (File.Exists(configFilePath) == false)
                return;

            Dictionary<string, string> dicPostInstall = new Dictionary<string, string>();

            byte[] buffer = new byte[65536];
            // Parsed exactly as in SetInfoXml, so the same uniqueness rule for keys applies.
            int bytesRead = GetPrivateProfileSection(TALRETECPrepare.strPostInstall, buffer, 65536, configFilePath);

            // Each loop step consumes one zero-terminated entry and its terminator.
            for (int i = 0; i < bytesRead;)
            {
                int subLen = 0;

                for (subLen = 0; buffer[i + subLen] != 0; subLen++) ;

                string pair = Encoding.Default.GetString(buffer, i, subLen);

                int k = pair.IndexOf('=');
                if (k == -1)
                    dicPostInstall.Add(pair, "");
                else
                    dicPostInstall.Add(pair.Substring(0, k), pair.Substring(k + 1));

                i += subLen + 1;
            }

            Dictionary<string, string> dicExtRun = new Dictionary<string, string>();

            // Keys that are not program paths leave applicationPath empty. That empty entry is
            // added at most once and later skipped by File.Exists.
            foreach (KeyValuePair<string, string> pair in dicPostInstall)
            {
                string argument = string.Empty;
                string applicationPath = string.Empty;
                string cleanedSerialNumStr = string.Empty;
                int cleanedSerialNum = -1;

                // The source token in the value is replaced with the installer's parent folder,
                // and the resulting file must exist.
                if (pair.Key.StartsWith(TALRETECPrepare.strExtRunPathName)) // "ExtRunPath"
                {
                    applicationPath = pair.Value.Replace(TALRETECPrepare.strSourceName, parentOfCurrDir);

                    if (File.Exists(applicationPath) == false)
                        continue;

                    cleanedSerialNumStr = pair.Key.Replace(TALRETECPrepare.strExtRunPathName, "");

                    // The numeric suffix pairs a path with its argument. For example, a path key
                    // ending in "2" takes its argument from the argument key ending in "2". A
                    // non-numeric suffix runs with no argument.
                    if (int.TryParse(cleanedSerialNumStr, out cleanedSerialNum))
                    {
                        string outStr = string.Empty;

                        if (dicPostInstall.TryGetValue(TALRETECPrepare.strExtRunArgName + cleanedSerialNumStr, out outStr)) // ExtRunArgument
                            argument = outStr;
                    }
                }

                // The first key naming a given path wins; later duplicates are ignored.
                if (dicExtRun.ContainsKey(applicationPath) == false)
                    dicExtRun.Add(applicationPath, argument);
            }

            // Programs run in dictionary order, and start failures are swallowed.
            if (dicExtRun.Count > 0)
            {
                foreach (KeyValuePair<string, string> pair in dicExtRun)
                {
                    if (File.Exists(pair.Key))
                    {
                        Process? process = null;

                        try
                        {
                            process = new Process();
                            process.StartInfo.FileName = pair.Key;
                            process.StartInfo.Arguments = pair.Value;
                            // With UseShellExecute false the file is started directly as an
                            // executable, with no shell association.
                            process.StartInfo.UseShellExecute = false;
                            process.Start();
                            // No timeout: each program must exit before the next one starts and
                            // before InstallComplete continues.
                            process.WaitForExit();
                        }
                        catch (Exception)
                        {
                            // run fail
                            // already installed
                        }
                        finally
                        {
                            process.Dispose();
                        }
                    }
                }
            }
        }
    }
}
