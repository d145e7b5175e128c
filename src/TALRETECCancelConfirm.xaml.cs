/*
 * Asks the user to confirm cancelling the current install, modify or removal operation. When it
 * loads, it picks the prompt for MainWindow.installOperationType, inserts the product name and
 * centers itself over MainWindow.TalretecMainWindow. Declining closes the dialog and calls
 * MainWindow.TALRETECPageEnabled; this can come from the Cancel button, Alt+N, Escape or the title
 * close button. Confirming comes from the Agree button or Alt+Y. It either sets
 * TALRETECSetupProgress.IsCancel, or hides the dialog and calls MainWindow.TALRETECSetupClose,
 * depending on whether TALRETECSetupProgress.Setup is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Install_UI.Frame;
using Install_UI.Properties;

namespace Install_UI
{
    /// <summary>
    /// TALRETECCancelConfirm.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TALRETECCancelConfirm : Window
    {
        /// <summary>
        /// Each shortcut is a new RoutedCommand with one key gesture, bound on this window to an
        /// existing click handler; Escape and Alt+N both lead to the same decline path.
        /// </summary>
        private void AddHotKey()
        {
            try
            {
                RoutedCommand MyYesCommand = new RoutedCommand();
                MyYesCommand.InputGestures.Add(new KeyGesture(Key.Y, ModifierKeys.Alt));
                // The click handlers can serve as an ExecutedRoutedEventHandler because
                // ExecutedRoutedEventArgs derives from RoutedEventArgs.
                this.CommandBindings.Add(new CommandBinding(MyYesCommand, new ExecutedRoutedEventHandler(Agree_Button_Click)));

                RoutedCommand MyNoCommand = new RoutedCommand();
                MyNoCommand.InputGestures.Add(new KeyGesture(Key.N, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(MyNoCommand, new ExecutedRoutedEventHandler(Cancel_Button_Click)));

                RoutedCommand MyCancelCommand = new RoutedCommand();
                MyCancelCommand.InputGestures.Add(new KeyGesture(Key.Escape, ModifierKeys.None));
                this.CommandBindings.Add(new CommandBinding(MyCancelCommand, new ExecutedRoutedEventHandler(Cancel_Button_Click)));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "HotKeyTest", MessageBoxButton.OK);
            }
        }

        public TALRETECCancelConfirm()
        {
            InitializeComponent();
            AddHotKey();

            // This is set after InitializeComponent, so the local value mirrors the whole dialog
            // for right-to-left cultures whatever the markup set.
            if (App.is_RTL_culture == true)
            {
                this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }
        }

        /// <summary>
        /// If installOperationType matches none of the three branches, Question_Text keeps the text
        /// from the markup.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
            {
                // Every occurrence of TALRETECPrepare.strPercentSierra in the resource string is
                // replaced by TALRETECPrepare.MsiProductName.
                Question_Text.Text = Properties.Resources.TALRETECCancelConfirm_String1.Replace(TALRETECPrepare.strPercentSierra, TALRETECPrepare.MsiProductName);
            }
            else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY)
            {
                Question_Text.Text = Properties.Resources.TALRETECCancelConfirm_String2.Replace(TALRETECPrepare.strPercentSierra, TALRETECPrepare.MsiProductName);
            }
            else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.REMOVE)
            {
                Question_Text.Text = Properties.Resources.TALRETECCancelConfirm_String3.Replace(TALRETECPrepare.strPercentSierra, TALRETECPrepare.MsiProductName);
            }

            // Forces a layout pass so that ActualWidth and ActualHeight reflect the new question
            // text before they are used for centering.
            this.UpdateLayout();

            // For example, a main window at Left 100 with ActualWidth 800 and a dialog 400 wide
            // gives 100 + 400 - 200 = 300.
            Left = MainWindow.TalretecMainWindow.Left + MainWindow.TalretecMainWindow.ActualWidth / 2 - this.ActualWidth / 2;
            Top = MainWindow.TalretecMainWindow.Top + MainWindow.TalretecMainWindow.ActualHeight / 2 - this.ActualHeight / 2;

        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {

        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Close_Button_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Close();
            MainWindow.TALRETECPageEnabled();
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
            MainWindow.TALRETECPageEnabled();
        }

        private void Agree_Button_Click(object sender, RoutedEventArgs e)
        {
            // When Setup is set, confirming only raises the IsCancel flag and gives control back
            // to the main page instead of closing the setup.
            if (TALRETECSetupProgress.Setup != null)
            {
                TALRETECSetupProgress.IsCancel = true;
                Close();
                MainWindow.TALRETECPageEnabled();
            }
            else
            {
                // Hides rather than closes so the window object still exists while
                // TALRETECSetupClose runs.
                Hide();
                MainWindow.TALRETECSetupClose();
            }
        }
    }
}
