/*
 * Shows an error or notice dialog whose title, text, icon and buttons are chosen from
 * MainWindow.ErrorState when the window loads. Most states share one layout with a single OK
 * (Agree) button, and some states insert MainWindow.MsiReturnCode into the text. The RestartNotice
 * state instead shows Yes and No buttons and an information icon. Acknowledging an error with OK
 * or the title close button closes the main page, moves MainWindow.InstallState to TALRETECSuspend
 * and then calls MainWindow.TALRETECPageChange. In the restart notice, Yes restarts Windows
 * through shutdown.exe, and No changes the page without touching the install state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using Install_UI.Properties;
using Install_UI.Frame;

namespace Install_UI
{
    /// <summary>
    /// TALRETECError.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TALRETECError : Window
    {
        /// <summary>
        /// All three shortcuts are bound in every state, so each handler checks its own button's
        /// visibility; this makes Alt+S inert in the restart notice and Alt+Y and Alt+N inert for
        /// ordinary errors.
        /// </summary>
        private void AddHotKey()
        {
            try
            {
                RoutedCommand MyAgreeCommand = new RoutedCommand();
                MyAgreeCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));
                // The click handlers can serve as an ExecutedRoutedEventHandler because
                // ExecutedRoutedEventArgs derives from RoutedEventArgs.
                this.CommandBindings.Add(new CommandBinding(MyAgreeCommand, new ExecutedRoutedEventHandler(Agree_Button_Click)));

                RoutedCommand MyYesCommand = new RoutedCommand();
                MyYesCommand.InputGestures.Add(new KeyGesture(Key.Y, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(MyYesCommand, new ExecutedRoutedEventHandler(Yes_Button_Click)));

                RoutedCommand MyNoCommand = new RoutedCommand();
                MyNoCommand.InputGestures.Add(new KeyGesture(Key.N, ModifierKeys.Alt));
                this.CommandBindings.Add(new CommandBinding(MyNoCommand, new ExecutedRoutedEventHandler(No_Button_Click)));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "HotKeyTest", MessageBoxButton.OK);
            }
        }

        public TALRETECError()
        {
            InitializeComponent();

            AddHotKey();

            // This is applied after InitializeComponent, so the local value mirrors the whole
            // dialog for right-to-left cultures.
            if (App.is_RTL_culture == true)
            {
                this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // For the culture named by App.culture_name_my_MM, the line height becomes 1.5 times
            // the text block's current ActualHeight, which is measured before the error text below
            // is assigned.
            if (Properties.Resources.Culture.Name.Equals(App.culture_name_my_MM, StringComparison.OrdinalIgnoreCase))
            {
                Error_Text.LineHeight = Error_Text.ActualHeight * 1.5;
            }

            // In each branch the window title and the header text get the same string, and the
            // description comes from the matching resource.
            switch (MainWindow.ErrorState)
            {
                case MainWindow.ERROR_STATE.DiskError:
                    {
                        this.Title = Properties.Resources.TALRETECError_DiskError_Title;
                        Top_Title.Text = Properties.Resources.TALRETECError_DiskError_Title;
                        Error_Text.Text = Properties.Resources.TALRETECError_DiskError_Desc;
                    }
                    break;
                case MainWindow.ERROR_STATE.PidKeyError:
                    {
                        this.Title = Properties.Resources.TALRETECError_PidKeyError_Title;
                        Top_Title.Text = Properties.Resources.TALRETECError_PidKeyError_Title;
                        Error_Text.Text = Properties.Resources.TALRETECError_PidKeyError_Desc;
                    }
                    break;
                case MainWindow.ERROR_STATE.FileUsingError:
                    {
                        this.Title = Properties.Resources.TALRETECError_FileUsingError_Title;
                        Top_Title.Text = Properties.Resources.TALRETECError_FileUsingError_Title;
                        Error_Text.Text = Properties.Resources.TALRETECError_FileUsingError_Desc;
                    }
                    break;
                case MainWindow.ERROR_STATE.PrevUninstallUserCancel:
                    {
                        this.Title = Properties.Resources.TALRETECError_PrevUninstallUserCancel_Title;
                        Top_Title.Text = Properties.Resources.TALRETECError_PrevUninstallUserCancel_Title;
                        Error_Text.Text = Properties.Resources.TALRETECError_PrevUninstallUserCancel_Desc;
                    }
                    break;
                case MainWindow.ERROR_STATE.PrevUninstallOccuredError:
                    {
                        this.Title = Properties.Resources.TALRETECError_PrevUninstallOccuredError_Title;
                        Top_Title.Text = Properties.Resources.TALRETECError_PrevUninstallOccuredError_Title;
                        Error_Text.Text = Properties.Resources.TALRETECError_PrevUninstallOccuredError_Desc;
                    }
                    break;
                case MainWindow.ERROR_STATE.CloudStorageError:
                    {
                        this.Title = Properties.Resources.TALRETECError_CloudStorageError_Title;
                        Top_Title.Text = Properties.Resources.TALRETECError_CloudStorageError_Title;
                        // The TALRETECPrepare.strPercentSierra placeholder is replaced with
                        // MainWindow.MsiReturnCode converted to a string.
                        Error_Text.Text = Properties.Resources.TALRETECError_CloudStorageError_Desc.Replace(TALRETECPrepare.strPercentSierra, MainWindow.MsiReturnCode.ToString());
                    }
                    break;
                // This is the only state that swaps the single OK button for Yes and No, shows the
                // information icon instead of the error icon and hides the title bar close button.
                // It uses the product name as its title.
                case MainWindow.ERROR_STATE.RestartNotice:
                    {
                        this.Title = TALRETECPrepare.MsiProductName;
                        Top_Title.Text = TALRETECPrepare.MsiProductName;
                        Error_Text.Text = Properties.Resources.TALRETECError_RestartNotice_Desc;
                        Yes_Button.Visibility = Visibility.Visible;
                        No_Button.Visibility = Visibility.Visible;
                        Agree_Button.Visibility = Visibility.Collapsed;
                        Error_Icon.Visibility = Visibility.Collapsed;
                        Info_Icon.Visibility = Visibility.Visible;
                        Title_Bar_Close_Button.Visibility = Visibility.Collapsed;
                    }
                    break;
                // Any ERROR_STATE value not matched by an earlier case falls here together with
                // the three listed states, so it gets the generic MSI error title and text.
                default:
                case MainWindow.ERROR_STATE.FailureRollbackError:
                case MainWindow.ERROR_STATE.MsiError:
                case MainWindow.ERROR_STATE.NetFramework40Error:
                    {
                        this.Title = Properties.Resources.TALRETECError_MsiError_Title;
                        Top_Title.Text = Properties.Resources.TALRETECError_MsiError_Title;
                        Error_Text.Text = Properties.Resources.TALRETECError_MsiError_Desc.Replace(TALRETECPrepare.strPercentSierra, MainWindow.MsiReturnCode.ToString());
                        // A null or empty MainWindow.MsiErrorMessage adds nothing; otherwise the
                        // message is appended after a blank line below the return-code
                        // description.
                        if (!string.IsNullOrEmpty(MainWindow.MsiErrorMessage))
                        {
                            Error_Text.Text = Error_Text.Text + "\n\n" + MainWindow.MsiErrorMessage;
                        }
                    }
                    break;
            }

            // 화면 Center
            this.UpdateLayout();

            // Centering uses this dialog's size after the layout pass, so it includes the text
            // chosen above. For example, a main window at Top 50 with ActualHeight 600 and a
            // dialog 200 high gives 50 + 300 - 100 = 250.
            Left = MainWindow.TalretecMainWindow.Left + MainWindow.TalretecMainWindow.ActualWidth / 2 - this.ActualWidth / 2;
            Top = MainWindow.TalretecMainWindow.Top + MainWindow.TalretecMainWindow.ActualHeight / 2 - this.ActualHeight / 2;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Agree_Button_Click(object sender, RoutedEventArgs e)
        {
            // A collapsed OK button means the restart notice is showing, so Alt+S returns here
            // without changing anything.
            if (Agree_Button.Visibility != Visibility.Visible) return;

            // After any error acknowledged with OK, the flow moves to the TALRETECSuspend state
            // before the page changes.
            this.Hide();
            MainWindow.TALRETECPageClose();
            // InstallState is set before TALRETECPageChange runs, so the page change sees
            // TALRETECSuspend.
            MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECSuspend;
            MainWindow.TALRETECPageChange();
        }

        private void Yes_Button_Click(object sender, RoutedEventArgs e)
        {
            if (Yes_Button.Visibility != Visibility.Visible) return;
            // Both checks must pass, so Alt+Y does nothing unless the dialog is actually showing
            // the restart notice.
            if (MainWindow.ErrorState != MainWindow.ERROR_STATE.RestartNotice) return;

            this.Hide();
            MainWindow.TALRETECPageClose();
            // Runs shutdown.exe with -r -t 0, which restarts Windows with no delay. With
            // UseShellExecute off, CreateNoWindow and a hidden window style, no console window
            // appears, and the handler does not wait for the process.
            Process p = new Process();
            ProcessStartInfo info = new ProcessStartInfo
            {
                FileName = "shutdown.exe",
                Arguments = "-r -t 0",
                WindowStyle = ProcessWindowStyle.Hidden,
                CreateNoWindow = true,
                UseShellExecute = false
            };
            p.StartInfo = info;
            p.Start();
        }

        private void No_Button_Click(object sender, RoutedEventArgs e)
        {
            if (No_Button.Visibility != Visibility.Visible) return;
            // Gated the same way as Yes, so Alt+N only acts in the restart notice.
            if (MainWindow.ErrorState != MainWindow.ERROR_STATE.RestartNotice) return;

            this.Hide();
            MainWindow.TALRETECPageClose();
            // Declining the restart leaves MainWindow.InstallState as it was before the page
            // change.
            MainWindow.TALRETECPageChange();
        }

        /// <summary>
        /// In the restart notice the close button is hidden, but the state check keeps the install
        /// state unchanged if this handler runs anyway; for real errors it moves to
        /// TALRETECSuspend, as OK does.
        /// </summary>
        private void Close_Button_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Hide();
            MainWindow.TALRETECPageClose();
            if (MainWindow.ErrorState != MainWindow.ERROR_STATE.RestartNotice)
            {
                MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECSuspend;
            }
            MainWindow.TALRETECPageChange();
        }
    }
}
