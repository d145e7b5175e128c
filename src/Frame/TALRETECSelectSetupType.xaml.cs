/*
 * Shows the choice between a typical and a custom setup and moves the page flow on from it. Back
 * and Next each close this page, set MainWindow.InstallState and ask MainWindow to change page, in
 * that order. Alt hot keys check the radio buttons or press the buttons, and static handles let
 * other code focus these controls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Install_UI.Frame
{
    /// <summary>
    /// TALRETECSelectSetupType.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TALRETECSelectSetupType : Page
    {
        /// <summary>
        /// Static handles for GetFocus; they are null until this page has loaded.
        /// </summary>
        public static RadioButton typical_button;
        public static RadioButton custom_button;
        public static Button back_button;
        public static Button next_button;

        private void AddHotKey()
        {
            try
            {
                // Alt+T and Alt+S only check a radio button without moving on. Alt+B and Alt+N run
                // the same handlers as clicking the buttons.
                RoutedCommand typicalCommand = new RoutedCommand();
                typicalCommand.InputGestures.Add(new KeyGesture(Key.T, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(typicalCommand, Typical_Button_HotKey));

                RoutedCommand customCommand = new RoutedCommand();
                customCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(customCommand, Custom_Button_HotKey));

                RoutedCommand backCommand = new RoutedCommand();
                backCommand.InputGestures.Add(new KeyGesture(Key.B, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(backCommand, Back_Button_Click));

                RoutedCommand nextCommand = new RoutedCommand();
                nextCommand.InputGestures.Add(new KeyGesture(Key.N, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(nextCommand, Next_Button_Click));
            }
            catch (Exception ex)
            {
                // On failure the message box shows the exception, and the hot keys after the
                // failing one stay unbound.
                MessageBox.Show(ex.ToString(), "HotKeyTest", MessageBoxButton.OK);
            }
        }

        public TALRETECSelectSetupType()
        {
            InitializeComponent();
            AddHotKey();

            if (App.is_RTL_culture)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Main_Text.Text = Install_UI.Properties.Resources.TALRETECSelectSetupType_Desc;
            Typical_Button.Content = Install_UI.Properties.Resources.TALRETECSelectSetupType_RadioButton1;
            Custom_Button.Content = Install_UI.Properties.Resources.TALRETECSelectSetupType_RadioButton2;
            Back_Button.Content = Install_UI.Properties.Resources.Button_Back;
            Next_Button.Content = Install_UI.Properties.Resources.Button_Next;

            typical_button = Typical_Button;
            custom_button = Custom_Button;
            back_button = Back_Button;
            next_button = Next_Button;
        }

        private void Back_Button_Click(object sender, RoutedEventArgs e)
        {
            Back_Button.Focus();
            MainWindow.TALRETECPageClose();
            // InstallState is set between closing this page and changing page, the same order
            // Next_Button_Click keeps.
            MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECAgreeToLicense;
            MainWindow.TALRETECPageChange();
        }

        /// <summary>
        /// Custom goes to the feature page; typical goes straight to progress, as a custom install
        /// when the IME is disabled, as TALRETECAgreeToLicense does.
        /// </summary>
        private void Next_Button_Click(object sender, RoutedEventArgs e)
        {
            Next_Button.Focus();
            MainWindow.TALRETECPageClose();

            // IsChecked is a nullable bool, so it is compared with true. Any state other than
            // checked counts as a typical setup.
            if (Custom_Button.IsChecked == true)
            {
                MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECCustomize;
            }
            else
            {
                // With the IME disabled, a typical setup is marked custom so that
                // Setup.StartInstall builds an ADDLOCAL list with the IME left out.
                if (TALRETECPrepare.IsDisableDramezaIME)
                {
                    TALRETECPrepare.IsCustomInstall = true;
                }

                MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECSetupProgress;
            }

            MainWindow.TALRETECPageChange();
        }

        private void Typical_Button_HotKey(object sender, RoutedEventArgs e)
        {
            Typical_Button.Focus();
            // Checking this radio button unchecks the other in its group, so only one setup type
            // stays selected.
            Typical_Button.IsChecked = true;
        }

        private void Custom_Button_HotKey(object sender, RoutedEventArgs e)
        {
            Custom_Button.Focus();
            Custom_Button.IsChecked = true;
        }

        /// <summary>
        /// Focuses the control of the Alt letter, so that the page's own hot key then reaches it.
        /// </summary>
        public static void GetFocus(Key key)
        {
            // Keys other than T, S, B and N are ignored. Each handle is null until Window_Loaded
            // has run.
            switch (key)
            {
                case Key.T:
                    typical_button.Focus();
                    break;
                case Key.S:
                    custom_button.Focus();
                    break;
                case Key.B:
                    back_button.Focus();
                    break;
                case Key.N:
                    next_button.Focus();
                    break;
            }
        }
    }
}
