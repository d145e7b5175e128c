using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Diagnostics;

using Install_UI.Properties;

namespace Install_UI.Frame
{
    /// <summary>
    /// TALRETECUsingFile.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TALRETECUsingFile : Page
    {

        /// <summary>
        /// Holds one file name for each row of UsingFileList.
        /// </summary>
        public class UsingFileListItem
        {
            public string Name { get; set; }

            public UsingFileListItem(string name)
            {
                Name = name;
            }
        }
        /// <summary>
        /// NONE means no choice has been made yet; on Next it acts like IGNORE, and no process is
        /// killed.
        /// </summary>
        public enum PROCESS_TYPE { NONE, KILL, IGNORE };

        /// <summary>
        /// Assigned in Window_Loaded, so GetFocus throws if it is called before the page loads.
        /// </summary>
        public static RadioButton kill_button;
        private PROCESS_TYPE ProcessType;

        private void AddHotKey()
        {
            try
            {
                RoutedCommand KillCommand = new RoutedCommand();
                KillCommand.InputGestures.Add(new System.Windows.Input.KeyGesture(System.Windows.Input.Key.C, System.Windows.Input.ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(KillCommand, KillButton_HotKey));

                RoutedCommand IgnoreCommand = new RoutedCommand();
                IgnoreCommand.InputGestures.Add(new System.Windows.Input.KeyGesture(System.Windows.Input.Key.I, System.Windows.Input.ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(IgnoreCommand, IgnoreButton_HotKey));

                RoutedCommand NextCommand = new RoutedCommand();
                NextCommand.InputGestures.Add(new System.Windows.Input.KeyGesture(System.Windows.Input.Key.N, System.Windows.Input.ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(NextCommand, Next_Button_Click));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "HotKeyTest", MessageBoxButton.OK);
            }
        }

        public TALRETECUsingFile()
        {
            this.InitializeComponent();
            this.AddHotKey();

            this.ProcessType = PROCESS_TYPE.NONE;
            if (App.is_RTL_culture)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            List<UsingFileListItem> items = new List<UsingFileListItem>();
            // Copies the first Using_File_Cnt names, so Using_File_Name must hold at least that
            // many entries.
            for (int i = 0; i < TALRETECPrepare.Using_File_Cnt; i++)
            {
                items.Add(new UsingFileListItem(TALRETECPrepare.Using_File_Name[i]));
            }
            this.UsingFileList.ItemsSource = items;

            kill_button = this.KillButton;

            // Gives the message text the same width as the list below it.
            this.Main_Text.Width = this.UsingFileList.Width;
        }

        private void KillButton_Checked(object sender, RoutedEventArgs e)
        {
            // The Checked handler can run while the XAML is still loading, before the other
            // button's field is set, so that field is null-checked.
            if (IgnoreButton != null)
            {
                this.IgnoreButton.IsChecked = false;
            }
            ProcessType = PROCESS_TYPE.KILL;
        }

        private void IgnoreButton_Checked(object sender, RoutedEventArgs e)
        {
            if (KillButton != null)
            {
                this.KillButton.IsChecked = false;
            }
            ProcessType = PROCESS_TYPE.IGNORE;
        }

        private void Next_Button_Click(object sender, RoutedEventArgs e)
        {
            this.Next_Button.Focus();
            if (ProcessType == PROCESS_TYPE.KILL)
            {
                for (int i = 0; i < TALRETECPrepare.Using_File_Cnt; i++)
                {
                    // GetProcessesByName takes a name without an extension, so the last four
                    // characters are cut off; for example, "viewer.exe" becomes "viewer".
                    string strProcessName = TALRETECPrepare.Using_File_Name[i].Substring(0, TALRETECPrepare.Using_File_Name[i].Length - 4);
                    // Errors are caught per file and shown, so the remaining files are still
                    // processed.
                    try
                    {
                        foreach (Process pr in Process.GetProcessesByName(strProcessName))
                        {
                            pr.Kill();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString(), "ProcessKillEception", MessageBoxButton.OK);
                    }
                }
            }

            // For INSTALL, InstallState is left unchanged, so the page change follows whatever
            // state was already set.
            MainWindow.TALRETECPageClose();
            if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.REMOVE)
            {
                MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECRemoveConfirm;
            }
            else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY)
            {
                MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECCustomize;
            }

            MainWindow.TALRETECPageChange();
        }

        private void KillButton_HotKey(object sender, RoutedEventArgs e)
        {
            this.KillButton.Focus();
            // Setting IsChecked raises KillButton_Checked, which clears the other button and sets
            // ProcessType.
            this.KillButton.IsChecked = true;
        }

        private void IgnoreButton_HotKey(object sender, RoutedEventArgs e)
        {
            this.IgnoreButton.Focus();
            // Raises IgnoreButton_Checked, which records IGNORE.
            this.IgnoreButton.IsChecked = true;
        }

        public static void GetFocus()
        {
            kill_button.Focus();
        }
    }
}
