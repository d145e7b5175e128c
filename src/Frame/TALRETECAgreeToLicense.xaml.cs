/*
 * Code-behind for the license-agreement page of the installer wizard. On load it builds the title
 * and dropdown text for the product and culture. It loads the matching RTF license text into the
 * EULA box owned by MainWindow and registers the Alt+E, Alt+A and Alt+N shortcuts. The agree
 * checkbox enables the Next button. Next hides the EULA overlay, closes this page, picks the next
 * wizard state from the product and package type, and asks MainWindow to change the page. Each
 * time the EULA overlay is toggled, it is placed just below the dropdown panel.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Install_UI.Frame
{
    /// <summary>
    /// TALRETECAgreeToLicense.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TALRETECAgreeToLicense : Page
    {
        /// <summary>
        /// Set by the constructor so that static members such as GetFocus and SetEulaPosition can
        /// reach the controls; a later page instance replaces them.
        /// </summary>
        public static Page ThisPage;
        public static CheckBox CheckBox;
        public static StackPanel panelDropdown;

        /// <summary>
        /// Each shortcut is a new RoutedCommand bound in this page's CommandBindings, so a gesture
        /// fires only while focus is within the page.
        /// </summary>
        private void AddHotKey()
        {
            try
            {
                RoutedCommand AgreeToLicense_EULA_Button = new RoutedCommand();
                AgreeToLicense_EULA_Button.InputGestures.Add(new KeyGesture(Key.E, ModifierKeys.Alt));    
                CommandBindings.Add(new CommandBinding(AgreeToLicense_EULA_Button, Eula_Button_Click));

                RoutedCommand AgreeToLicense_Checkbox = new RoutedCommand();
                AgreeToLicense_Checkbox.InputGestures.Add(new KeyGesture(Key.A, ModifierKeys.Alt));      
                // The Next gesture reuses Next_Button_Click, whose IsEnabled check keeps Alt+N
                // from getting past an unchecked agreement.
                CommandBindings.Add(new CommandBinding(AgreeToLicense_Checkbox, new ExecutedRoutedEventHandler(AgreeCheckBox_HotKey)));

                RoutedCommand AgreeToLicense_Next_Button = new RoutedCommand();
                AgreeToLicense_Next_Button.InputGestures.Add(new KeyGesture(Key.N, ModifierKeys.Alt));    
                CommandBindings.Add(new CommandBinding(AgreeToLicense_Next_Button, new ExecutedRoutedEventHandler(Next_Button_Click)));
            }
            catch (Exception e)
            {
                // A failure while registering is shown as a message box with the exception text
                // instead of stopping the load.
                MessageBox.Show(e.ToString(), "HotKeyTest", MessageBoxButton.OK);
            }
        }

        public TALRETECAgreeToLicense()
        {
            InitializeComponent();                                  

            // Changed from LeftToRight to RightToLeft for ar_AE and HE_IL
            if (App.is_RTL_culture)
                this.FlowDirection = FlowDirection.RightToLeft;

            CheckBox = AgreeCheckBox;
            ThisPage = TALRETECAgreeToLicensePage;
            panelDropdown = Panel_Dropdown;
        }

        /// <summary>
        /// RTF 데이터 설정
        /// </summary>
        public void SetRTFText()
        {
            MemoryStream MyMemoryStream = null;
            
            string myEULAString = string.Empty;
            // The checks run in order: product type viewer, then the obtoffice package, then
            // hancomdocs, then trial; anything else gets the default license text.
            if (TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.viewer) // viewer
            {
                myEULAString = Properties.Resources.EULA_Drameza_Office_Viewer_ko_KR;
            }
            else if (TALRETECPrepare.MsiPackageType == TALRETECPrepare.MSI_PACKAGE_TYPE.obtoffice) // OBT office
            {
                myEULAString = Properties.Resources.EULA_Drameza_Office_OBT_ko_KR;
            }
            else if (TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.hancomdocs)  // DramezaDocs
            {
                myEULAString = Properties.Resources.EULA_Drameza_Office_DramezaDocs_ko_KR;
            }
            else if (TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.trial) // DramezaDocs Trial
            {
                myEULAString = Properties.Resources.EULA_Drameza_Office_Trial_ko_KR;
            }
            else{
               myEULAString = Properties.Resources.EULA_Drameza_Office_ko_KR;
            }
            // The RTF string becomes a byte stream for TextRange.Load; the high-contrast branch
            // uses the string directly instead.
            MyMemoryStream = new MemoryStream(Encoding.Default.GetBytes(myEULAString));

            try
            {
                // Does nothing if MainWindow has not yet set the EULA box.
                if ((MyMemoryStream != null) && (MainWindow.textbox_eula != null))
                {
                    // In high contrast, a WinForms RichTextBox turns the RTF into plain text,
                    // which is inserted without the RTF's formatting; otherwise the RTF is loaded
                    // into the current selection with its formatting.
                    if (System.Windows.Forms.SystemInformation.HighContrast)
                    {
                        System.Windows.Forms.RichTextBox MyRTextBox = new System.Windows.Forms.RichTextBox();
                        MyRTextBox.Rtf = myEULAString;
                        MainWindow.textbox_eula.Selection.Text = MyRTextBox.Text;
                    }
                    else
                    {
                        MainWindow.textbox_eula.Selection.Load(MyMemoryStream, DataFormats.Rtf);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // For fr-CA the product name goes after the resource text; the obtoffice package uses
            // AppObtTitle in place of the product name; every other case puts the product name
            // first.
            if (Properties.Resources.Culture.Name.Equals(App.culture_name_fr_CA, StringComparison.OrdinalIgnoreCase))
            {
                License_Title.Text = Properties.Resources.TALRETECAgreeToLicense_Title + " " + TALRETECPrepare.MsiProductName;
                License_Dropdown.Text = Properties.Resources.TALRETECAgreeToLicense_EULA_Button + " " + TALRETECPrepare.MsiProductName;
            }
            else if (TALRETECPrepare.MsiPackageType == TALRETECPrepare.MSI_PACKAGE_TYPE.obtoffice)
            {
                License_Title.Text = Properties.Resources.AppObtTitle + " " + Properties.Resources.TALRETECAgreeToLicense_Title;
                License_Dropdown.Text = Properties.Resources.AppObtTitle + " " + Properties.Resources.TALRETECAgreeToLicense_EULA_Button;
            }
            else
            {
                License_Title.Text = TALRETECPrepare.MsiProductName + " " + Properties.Resources.TALRETECAgreeToLicense_Title;
                License_Dropdown.Text = TALRETECPrepare.MsiProductName + " " + Properties.Resources.TALRETECAgreeToLicense_EULA_Button;
            }
            SetRTFText();
            AddHotKey();
        }

        private void Next_Button_Click(object sender, RoutedEventArgs e)
        {
            // Alt+N reaches this handler whatever the button state, because the command binding
            // has no CanExecute handler, so the disabled state is checked here.
            if (!Next_Button.IsEnabled)
            {
                return;
            }

            if (MainWindow.border_eula.Visibility == Visibility.Visible)
                MainWindow.border_eula.Visibility = Visibility.Hidden;

            Next_Button.Focus();
            // The current page is closed before InstallState is chosen, and TALRETECPageChange at
            // the end shows the page for the new state.
            MainWindow.TALRETECPageClose();

            // Trial, hancomdocs and the tfconnect package go straight to setup progress, first
            // switching to custom install if IsDisableDramezaIME is set; MsiFeatureTree.MakeTree
            // then unchecks every feature not listed in IniFileSelectFeature. Viewer goes to the
            // file-connection step, and everything else goes to setup-type selection. Product type
            // trial or hancomdocs takes precedence over the tfconnect package.
            if (TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.trial) // trial
            {
                if (TALRETECPrepare.IsDisableDramezaIME)
                {
                    TALRETECPrepare.IsCustomInstall = true;
                }
                MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECSetupProgress;
            }
            else if (TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.hancomdocs)   // DramezaDocs
            {
                if (TALRETECPrepare.IsDisableDramezaIME)
                {
                    TALRETECPrepare.IsCustomInstall = true;
                }

                MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECSetupProgress;
            }
            else if (TALRETECPrepare.MsiPackageType == TALRETECPrepare.MSI_PACKAGE_TYPE.tfconnect)
            {
                if (TALRETECPrepare.IsDisableDramezaIME)
                {
                    TALRETECPrepare.IsCustomInstall = true;
                }

                MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECSetupProgress;
            }
            else if (TALRETECPrepare.MsiProdType == TALRETECPrepare.MSI_PRODUCT_TYPE.viewer) // viewer
            {             
                MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECConnectFile;                
            }
            else
            {
                MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECSelectSetupType;
            }

            MainWindow.TALRETECPageChange();
        }

        private void AgreeCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Full opacity goes with the enabled state and 0.4 with the disabled state, so the
            // button's look follows the agreement.
            Next_Button.IsEnabled = true;
            Next_Button.Opacity = 1.0;            
        }

        private void AgreeCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            Next_Button.IsEnabled = false;
            Next_Button.Opacity = 0.4;
        }
        
        /// <summary>
        /// Alt+A focuses the box and flips it; a null (indeterminate) value counts as unchecked and
        /// becomes checked. Setting IsChecked raises the checkbox's Checked or Unchecked event.
        /// </summary>
        private void AgreeCheckBox_HotKey(object sender, RoutedEventArgs e)
        {
            AgreeCheckBox.Focus();
            if (AgreeCheckBox.IsChecked == true)
            {
                AgreeCheckBox.IsChecked = false;
            }
            else
            {
                AgreeCheckBox.IsChecked = true;
            }

        }

        // 자동설치를 위해 focus를 설정하는 메소드
        public static void GetFocus()
        {
            // Uses the checkbox stored by the most recent constructor, so a page must have been
            // created first.
            CheckBox.Focus();
        }

        private void Eula_Button_Click(object sender, RoutedEventArgs e)
        {
            // The position is recomputed on every toggle so the overlay follows the current
            // layout. Showing it moves the caret to the document start and focuses the text box;
            // hiding it leaves focus on the button.
            SetEulaPosition();
            EULAButton.Focus();
            if (MainWindow.border_eula.Visibility == Visibility.Hidden)
            {
                MainWindow.border_eula.Visibility = Visibility.Visible;
                MainWindow.textbox_eula.CaretPosition = MainWindow.textbox_eula.CaretPosition.DocumentStart;
                MainWindow.textbox_eula.Focus();
            }
            else if (MainWindow.border_eula.Visibility == Visibility.Visible)
            {
                MainWindow.border_eula.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// The margin is reset first, so the Margin.Top added below is always 0. panelDropdown must
        /// be inside the main window's visual tree, or TransformToAncestor throws. Example: a
        /// dropdown at (40, 120) with a height of 30 gives a left margin of 40 and a top margin of
        /// 150.
        /// </summary>
        public static void SetEulaPosition()
        {
            MainWindow.border_eula.Margin = new Thickness(0, 0, 0, 0);     //Eula 창 margin 초기화

            //현재 창 레이아웃에서의 panelDropdown 절대위치
            Point LicensePoint = panelDropdown.TransformToAncestor(MainWindow.TalretecMainWindow).Transform(new Point(0, 0));

            //EULA창 top에 들어갈 margin 값
            double marginTop = LicensePoint.Y + panelDropdown.ActualHeight + MainWindow.border_eula.Margin.Top;
            //EULA창 left에 들어갈 margin 값
            double marginLeft = LicensePoint.X;

            MainWindow.border_eula.Margin = new Thickness(marginLeft, marginTop, 0, 0);
        }
    }
}
