/*
 * Offers to uninstall earlier products that MainWindow has found, with one checkbox per product,
 * and runs msiexec for each ticked one. Window_Loaded builds the CheckBoxListItem list from
 * MainWindow's parallel PrevProduct arrays and sets the Uninstall button's state through
 * CheckBox_Click. In silent or forced mode it then starts the uninstall at once, without user
 * input. Uninst_Button_Click removes the ticked products one at a time. It closes setup when all
 * succeed, or shows an error and stops at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Install_UI.Frame
{
    public partial class TALRETECPrevUninstall : Page
    {
        #region Public Globals
        #endregion Public Globals

        #region Public Static Variables
        /// <summary>
        /// Static copies set in Window_Loaded. GetFocus reads main_text, so the page must have
        /// loaded before it is called.
        /// </summary>
        public static ListBox installlist;
        public static TextBlock main_text;
        #endregion Public Static Variables
        #region Internal Static Variables


        #endregion Internal Static Variables
        #region Private Variables

        #endregion Private Variables
        #region Public Functions
        #endregion Public Functions

        #region Private Functions
        private void AddHotKey()
        {
            try
            {
                RoutedCommand noCommand = new RoutedCommand();
                noCommand.InputGestures.Add(new KeyGesture(Key.N, ModifierKeys.Alt));

                this.CommandBindings.Add(new CommandBinding(noCommand, No_Button_Click));

                RoutedCommand uninstCommand = new RoutedCommand();
                uninstCommand.InputGestures.Add(new KeyGesture(Key.Y, ModifierKeys.Alt));

                this.CommandBindings.Add(new CommandBinding(uninstCommand, Uninst_Button_Click));
            }
            catch (Exception ex)
            {
                // In silent mode no one can answer a message box, so a hotkey failure ends setup
                // instead.
                if (MainWindow.IsSilentInstall)
                {
                    MainWindow.TALRETECSetupClose();
                }
                else
                    System.Windows.MessageBox.Show(ex.ToString(), "HotKeyTest", System.Windows.MessageBoxButton.OK);
            }
        }
        #endregion Private Functions

        #region Public Constructor
        public TALRETECPrevUninstall()
        {
            InitializeComponent();
            AddHotKey();

            if (App.is_RTL_culture)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }

            // Silent setup runs the load logic straight from the constructor, after the hotkeys
            // are bound, so the list is built and the uninstall starts without waiting for the
            // Loaded event.
            if (MainWindow.IsSilentInstall)
            {
                Window_Loaded(null, null);
            }
        }
        #endregion Public Constructor

        #region System Event Implements
        /// <summary>
        /// The PrevProduct arrays are indexed together up to PrevProductCnt, so each must hold at
        /// least that many entries.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var itemList = new List<CheckBoxListItem>();

            for (int i = 0; i < MainWindow.PrevProductCnt; i++)
            {
                // An entry starts ticked exactly when its PrevProductEnabled flag is false, and
                // the raw flag is stored as the item's Enabled property. For example, a flag of
                // true gives an unticked item with Enabled true.
                bool enabled = false;
                if (MainWindow.PrevProductEnabled[i] == false)
                    enabled = true;

                CheckBoxListItem item = new CheckBoxListItem(enabled, MainWindow.PrevProductName[i], MainWindow.PrevProductCode[i], MainWindow.PrevProductEnabled[i]);

                itemList.Add(item);
            }

            InstallList.ItemsSource = itemList;
            installlist = InstallList;
            main_text = Main_Text;

            // Sets the Uninstall button for the initial ticks; if nothing is pre-ticked, the
            // button starts disabled.
            CheckBox_Click(null, null);

            Main_Text.Width = InstallList.Width - WarnImage.Width - Main_Text.Margin.Left;

            // Uninst_Button_Click returns at once when the button is disabled, so a silent run
            // with nothing pre-ticked uninstalls nothing here.
            if (MainWindow.IsSilentInstall)
            {
                Uninst_Button_Click(null, null);
            }

            if (MainWindow.IsForceUnInstallPostVersion)
            {
                MainWindow.TalretecMainWindow.Hide();
                Uninst_Button_Click(null, null);
                MainWindow.TalretecMainWindow.Show();
            }

            StopWindowsSearchService();
        }

        /// <summary>
        /// Uninstalls the ticked products strictly in list order, waiting for each msiexec to exit
        /// before starting the next. The product code from Tag is wrapped in quotes after any
        /// quotes inside it are removed, and a null code becomes an empty quoted string. Silent
        /// mode passes /qn with a hidden window; otherwise /qb shows basic progress. /norestart is
        /// passed in both cases.
        /// </summary>
        private void Uninst_Button_Click(object sender, RoutedEventArgs e)
        {
            if (!Uninst_Button.IsEnabled)
                return;

            Uninst_Button.Focus();

            foreach (CheckBoxListItem item in InstallList.Items)
            {
                string productCode = item.Tag;
                if (item.Checked)
                {
                    string quotedProductCode = "\"" + (productCode ?? string.Empty).Replace("\"", string.Empty) + "\"";

                    Process msiexec = new Process();
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.UseShellExecute = false;
                    startInfo.RedirectStandardError = true;
                    startInfo.FileName = "msiexec.exe";

                    if (MainWindow.IsSilentInstall)
                    {
                        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        startInfo.Arguments = "/x " + quotedProductCode + " /qn /norestart";
                    }
                    else
                    {
                        startInfo.Arguments = "/x " + quotedProductCode + " /qb /norestart";
                    }
                    msiexec.StartInfo = startInfo;

                    msiexec.Start();
                    msiexec.WaitForExit();

                    // Codes 0, Helpers.Setup.ErrorSuccessRebootRequired and 1641 count as success.
                    // Any other code disables the page, raises the error dialog and returns. The
                    // dialog uses the user-cancel state for 1602 and the general error state
                    // otherwise. Later ticked products are skipped, and setup is not closed.
                    if (msiexec.ExitCode != 0 && msiexec.ExitCode != Helpers.Setup.ErrorSuccessRebootRequired && msiexec.ExitCode != 1641)
					{
						if(msiexec.ExitCode == 1602) //ERROR_INSTALL_USEREXIT
						{
							this.IsEnabled = false;
							MainWindow.ErrorState = MainWindow.ERROR_STATE.PrevUninstallUserCancel;
							MainWindow.ErrorDialog();
						}
						else
						{
							this.IsEnabled = false;
							MainWindow.ErrorState = MainWindow.ERROR_STATE.PrevUninstallOccuredError;
							MainWindow.ErrorDialog();
						}

						msiexec.Dispose();
						return;
					}
                    msiexec.Dispose();
                }
            }

            // Reached only after every ticked product has returned a success code.
            MainWindow.TALRETECSetupClose();
        }

        /// <summary>
        /// Starts the program named by TALRETECPrepare.scExeName in a hidden window, with
        /// searchCommandStop as its arguments. It waits at most 100 ms, so it does not wait for the
        /// command to finish, and any start failure is ignored.
        /// </summary>
        private void StopWindowsSearchService()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            Process StopProc = new Process();
            try
            {
                startInfo.FileName = TALRETECPrepare.scExeName;
                startInfo.Arguments = TALRETECPrepare.searchCommandStop;
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                StopProc.StartInfo = startInfo;
                StopProc.Start();
                StopProc.WaitForExit(100);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Alt+N also reaches this handler; it closes setup without uninstalling anything.
        /// </summary>
        private void No_Button_Click(object sender, RoutedEventArgs e)
        {
            No_Button.Focus();
            if (!No_Button.IsEnabled)
                return;

            MainWindow.TALRETECSetupClose();
        }
        /// <summary>
        /// Enables the Uninstall button at full opacity when at least one item's Checked is true,
        /// and otherwise disables it and dims it to 0.4. It reads the CheckBoxListItem models, not
        /// the CheckBox controls, and ignores its arguments, so other handlers call it with nulls.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var items = InstallList.Items;
            bool anyChecked = false;
            foreach (CheckBoxListItem item in items)
            {
                if (item.Checked == true)
                {
                    anyChecked = true;
                    break;
                }
            }

            if (!anyChecked)
            {
                Uninst_Button.IsEnabled = false;
                Uninst_Button.Opacity = 0.4;
            }
            else
            {
                Uninst_Button.IsEnabled = true;
                Uninst_Button.Opacity = 1.0;
            }
        }
        #endregion System Event Implements

        #region KeyHandlingFunctions
        public static void GetFocus()
        {
            main_text.Focus();
        }
        /// <summary>
        /// Return or Space flips the box's IsChecked and then refreshes the Uninstall button
        /// through CheckBox_Click. CheckBox_KeyUp does the same on key release.
        /// </summary>
        private void CheckBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            CheckBox tempCheckBox = (CheckBox)sender;

            if (e == null)
                return;

            if (e.Key == Key.Return || e.Key == Key.Space)
            {
                if (tempCheckBox.IsChecked == true)
                    tempCheckBox.IsChecked = false;
                else
                    tempCheckBox.IsChecked = true;

                CheckBox_Click(null, null);
            }
        }

        private void CheckBox_KeyUp(object sender, KeyEventArgs e)
        {
            CheckBox tempCheckBox = (CheckBox)sender;

            if (e == null)
                return;

            if (e.Key == Key.Return || e.Key == Key.Space)
            {
                if (tempCheckBox.IsChecked == true)
                    tempCheckBox.IsChecked = false;
                else
                    tempCheckBox.IsChecked = true;

                CheckBox_Click(null, null);
            }
        }
        #endregion KeyHandlingFunctions
    }

    /// <summary>
    /// Row model for the uninstall list: Text holds the product name, and Tag holds the product
    /// code that Uninst_Button_Click passes to msiexec.
    /// </summary>
    public class CheckBoxListItem
    {
        public bool Checked { get; set; }
        public string Text { get; set; }
        public string Tag { get; set; }
        public bool Enabled { get; set; }

        public CheckBoxListItem(bool ch, string text, string tag, bool enabled)
        {
            this.Checked = ch;
            this.Text = text;
            this.Tag = tag;
            this.Enabled = enabled;
        }
    }
}
