/*
 * Asks the user to confirm removal of the installed product: Uninstall moves the installer to the
 * progress step, and Cancel closes setup. The title joins TALRETECPrepare.MsiProductName with a
 * localized string. The Cancel button is kept in a static field so that the static GetFocus can
 * reach it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Install_UI.Frame
{
    public partial class TALRETECRemoveConfirm : Page
    {
        /// <summary>
        /// Set in Window_Loaded, so GetFocus needs the page to have loaded first.
        /// </summary>
        public static Button cancel_button;

        #region Public Constructor
        public TALRETECRemoveConfirm()
        {
            InitializeComponent();
            // Hotkeys are bound in the constructor, so Alt+C and Alt+Y work as soon as the page
            // exists, before it loads.
            AddHotKey();

            if (App.is_RTL_culture)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
        }
        #endregion Public Constructor

        #region System Event Implements

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            RemoveConfirm_title.Text = TALRETECPrepare.MsiProductName + " - " + Install_UI.Properties.Resources.TALRETECRemoveConfirm_String1;
            RemoveConfirm_caption.Text = Install_UI.Properties.Resources.TALRETECRemoveConfirm_String2;

            cancel_button = Cancel_Button;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Alt+Y also reaches this handler. It closes this page, sets the install state to the
        /// progress step, then changes page.
        /// </summary>
        private void Uninstall_Button_Click(object sender, RoutedEventArgs e)
        {
            // remove
            Uninstall_Button.Focus();
            MainWindow.TALRETECPageClose();
            MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECSetupProgress;
            MainWindow.TALRETECPageChange();
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            // close
            Uninstall_Button.Focus();
            MainWindow.TALRETECSetupClose();
        }

        #endregion System Event Implements

        #region KeyHandlingFunctions
        public static void GetFocus()
        {
            cancel_button.Focus();
        }
        /// <summary>
        /// Maps Alt+C to Cancel and Alt+Y to Uninstall; a binding failure is reported in a message
        /// box.
        /// </summary>
        private void AddHotKey()
        {
            try
            {
                RoutedCommand cancelCommand = new RoutedCommand();
                cancelCommand.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Alt));

                this.CommandBindings.Add(new CommandBinding(cancelCommand, Cancel_Button_Click));

                RoutedCommand uninstallCommand = new RoutedCommand();
                uninstallCommand.InputGestures.Add(new KeyGesture(Key.Y, ModifierKeys.Alt));

                this.CommandBindings.Add(new CommandBinding(uninstallCommand, Uninstall_Button_Click));
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString(), "HotKeyTest", System.Windows.MessageBoxButton.OK);
            }
        }
        #endregion KeyHandlingFunctions

    }
}
