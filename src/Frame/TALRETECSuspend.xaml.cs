/*
 * Shows the page displayed when setup is suspended, with title and caption texts chosen by
 * MainWindow.installOperationType. On load it picks a resource string pair for the operation, puts
 * TALRETECPrepare.MsiProductName into both texts, and stores its Finish button in a static field
 * so the static GetFocus can focus it. Finish, by click or Alt+F, first removes an install folder
 * that this setup created during an install, then closes setup through MainWindow. GetFocus works
 * only after Window_Loaded has set that field.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Input;
using Install_UI.Properties;

namespace Install_UI.Frame
{
    /// <summary>
    /// TALRETECSuspend.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TALRETECSuspend : Page
    {
        /// <summary>
        /// Assigned in Window_Loaded and null until then.
        /// </summary>
        public static Button finish_button;

        private void AddHotKey()
        {
            try
            {
                RoutedCommand FinishCommand = new RoutedCommand();
                FinishCommand.InputGestures.Add(new System.Windows.Input.KeyGesture(System.Windows.Input.Key.F, System.Windows.Input.ModifierKeys.Alt));
                // Alt+F runs the same handler as clicking Finish, so the shortcut and the click
                // behave the same.
                CommandBindings.Add(new CommandBinding(FinishCommand, Finish_Button_Click));
            }
            catch (Exception ex)
            {
                // A failure to register the shortcut is shown in a message box instead of being
                // thrown, so the page is still built.
                MessageBox.Show(ex.ToString(), "HotKeyTest", MessageBoxButton.OK);
            }
        }

        public TALRETECSuspend()
        {
            this.InitializeComponent();
            this.AddHotKey();

            if (App.is_RTL_culture)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
            {
                // Every occurrence of strPercentSierra in the chosen string is replaced with the
                // product name. If the operation type matches none of the three branches, the
                // texts keep their XAML values.
                this.Suspend_title.Text = Install_UI.Properties.Resources.TALRETECSuspend_String1.Replace(TALRETECPrepare.strPercentSierra, TALRETECPrepare.MsiProductName);
                this.Suspend_caption.Text = Install_UI.Properties.Resources.TALRETECSuspend_String2.Replace(TALRETECPrepare.strPercentSierra, TALRETECPrepare.MsiProductName);
            }
            else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY)
            {
                this.Suspend_title.Text = Install_UI.Properties.Resources.TALRETECSuspend_String3.Replace(TALRETECPrepare.strPercentSierra, TALRETECPrepare.MsiProductName);
                this.Suspend_caption.Text = Install_UI.Properties.Resources.TALRETECSuspend_String4.Replace(TALRETECPrepare.strPercentSierra, TALRETECPrepare.MsiProductName);
            }
            else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.REMOVE)
            {
                this.Suspend_title.Text = Install_UI.Properties.Resources.TALRETECSuspend_String5.Replace(TALRETECPrepare.strPercentSierra, TALRETECPrepare.MsiProductName);
                this.Suspend_caption.Text = Install_UI.Properties.Resources.TALRETECSuspend_String6.Replace(TALRETECPrepare.strPercentSierra, TALRETECPrepare.MsiProductName);
            }

            // Lets the static GetFocus reach this page's button.
            finish_button = Finish_Button;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {

        }

        private void Finish_Button_Click(object sender, RoutedEventArgs e)
        {
            if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
            {
                // The folder is deleted only when it exists and TALRETECPrepare recorded creating
                // it. Directory.Delete without the recursive flag throws on a non-empty folder;
                // that exception is swallowed so closing still happens.
                if (System.IO.Directory.Exists(TALRETECPrepare.InstallPath) && TALRETECPrepare.IsCreatedInstallPath)
                {
                    try
                    {
                        System.IO.Directory.Delete(TALRETECPrepare.InstallPath);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            Finish_Button.Focus();
            MainWindow.TALRETECSetupClose();
        }

        public static void GetFocus()
        {
            // Static so that callers without a reference to this page can move focus to Finish.
            finish_button.Focus();
        }
    }
}
