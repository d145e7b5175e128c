/*
 * Lets the user choose which document types the product registers itself for, then hands that
 * choice to the installer and moves on. When the page loads, InitFileExtCheckBox reads
 * HKEY_CLASSES_ROOT and unticks a box wherever another program already owns that type, with
 * IsValidHOfficeProgid deciding what counts as another program. Next_Button_Click builds
 * TALRETECPrepare.SelectFeature by deleting the names of unticked features from
 * TALRETECPrepare.FullFeatureList, while Back returns to the license step. The static control
 * fields are filled on load so that the static GetFocus can reach the back button without an
 * instance.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Install_UI.Frame
{
    public partial class TALRETECConnectFile : Page
    {
        /// <summary>
        /// Static copies of the page's controls, assigned in Window_Loaded. GetFocus reads
        /// back_button, so the page must have loaded at least once before it is called.
        /// </summary>
        public static Button back_button;
        public static CheckBox checkbox_hwp;
        public static CheckBox checkbox_hcell;
        public static CheckBox checkbox_hshow;
        public static CheckBox checkbox_word;
        public static CheckBox checkbox_excel;
        public static CheckBox checkbox_powerpoint;

        /// <summary>
        /// Working copy of the feature list that RemoveFeatureFromList edits. Next_Button_Click
        /// reloads it from FullFeatureList on each click, so removals from an earlier click do not
        /// pile up.
        /// </summary>
        private string tmpCurrentViewerFeatureList = string.Empty;

        #region Public Constructor
        public TALRETECConnectFile()
        {
            InitializeComponent();

            // Right-to-left cultures get a mirrored layout for the whole page.
            if (App.is_RTL_culture)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
        }
        #endregion Public Constructor

        #region System Event Implements

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            back_button = Back_Button;

            checkbox_hwp = CheckBox_Hwp;
            checkbox_hcell = CheckBox_HCell;
            checkbox_hshow = CheckBox_HShow;
            checkbox_word = CheckBox_Word;
            checkbox_excel = CheckBox_Excel;
            checkbox_powerpoint = CheckBox_Powerpoint;

            TALRETECConnectFile_title.Text = Install_UI.Properties.Resources.TALRETECConnectFile_Title;
            TALRETECConnectFile_caption.Text = Install_UI.Properties.Resources.TALRETECConnectFile_Desc;

            CheckBox_Hwp.Content     = Install_UI.Properties.Resources.TALRETECConnectFile_Association_Hwp;
            CheckBox_HCell.Content   = Install_UI.Properties.Resources.TALRETECConnectFile_Association_HCell;
            CheckBox_HShow.Content   = Install_UI.Properties.Resources.TALRETECConnectFile_Association_HShow;
            CheckBox_Word.Content    = Install_UI.Properties.Resources.TALRETECConnectFile_Association_Word;
            CheckBox_Excel.Content   = Install_UI.Properties.Resources.TALRETECConnectFile_Association_Excel;
            CheckBox_Powerpoint.Content = Install_UI.Properties.Resources.TALRETECConnectFile_Association_Powerpoint;

            // Runs after the labels are set. It can only untick boxes, so a type with no existing
            // owner keeps whatever state its box started in.
            InitFileExtCheckBox();

            AddHotKey();
        }

        /// <summary>
        /// Unticks a document type's box when its association already belongs to another program.
        /// Each of the three product types has two keys checked: the Application value under its
        /// FileExts entry and the default value of its extension key. Either one naming a valid
        /// foreign ProgID is enough. For Word, Excel and PowerPoint, the key merely existing is
        /// enough. A missing value makes ToString throw, and the empty catch swallows it, so the
        /// box keeps its state.
        /// </summary>
        private void InitFileExtCheckBox()
        {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(TALRETECPrepare.regkeyFileExtsHwp))
            {
                try
                {
                    if (key != null && IsValidHOfficeProgid((key.GetValue(TALRETECPrepare.strApplication)).ToString()))
                    {
                        CheckBox_Hwp.IsChecked = false;
                    }
                }
                catch (Exception) { }
            }
        
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(TALRETECPrepare.regkeyHwp))
            {
                try
                {
                    if (key != null && IsValidHOfficeProgid((key.GetValue("")).ToString()))
                    {
                        CheckBox_Hwp.IsChecked = false;
                    }
                }
                catch (Exception) { }
            }
        
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(TALRETECPrepare.regkeyFileExtsHCell))
            {
                try
                {
                    if (key != null && IsValidHOfficeProgid((key.GetValue(TALRETECPrepare.strApplication)).ToString()))
                    {
                        CheckBox_HCell.IsChecked = false;
                    }
                }
                catch (Exception) { }
            }
        
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(TALRETECPrepare.regkeyHCell))
            {
                try
                {
                    if (key != null && IsValidHOfficeProgid((key.GetValue("")).ToString()))
                    {
                        CheckBox_HCell.IsChecked = false;
                    }
                }
                catch (Exception) { }
            }
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(TALRETECPrepare.regkeyFileExtsHShow))
            {
                try
                {
                    if (key != null && IsValidHOfficeProgid((key.GetValue(TALRETECPrepare.strApplication)).ToString()))
                    {
                        CheckBox_HShow.IsChecked = false;
                    }
                }
                catch (Exception) { }
            }
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(TALRETECPrepare.regkeyHShow))
            {
                try
                {
                    if (key != null && IsValidHOfficeProgid((key.GetValue("")).ToString()))
                    {
                        CheckBox_HShow.IsChecked = false;
                    }
                }
                catch (Exception) { }
            }
            // There is no ProgID check here: any existing key for this type unticks the box.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(TALRETECPrepare.regkeyWord))
            {
                if (key != null)
                    CheckBox_Word.IsChecked = false;
            }
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(TALRETECPrepare.regkeyExcel))
            {
                if (key != null)
                    CheckBox_Excel.IsChecked = false;
            }
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(TALRETECPrepare.regkeyPowerpoint))
            {
                if (key != null)
                    CheckBox_Powerpoint.IsChecked = false;
            }
        }

        /// <summary>
        /// Returns true only for a ProgID that belongs to some other program and is actually
        /// registered. A null or empty string gives false at once, as does one that starts with any
        /// of the three product prefixes and ends with the shared suffix. Otherwise the ProgID must
        /// exist as a key under HKEY_CLASSES_ROOT with a non-empty default value. A key without a
        /// default value throws in ToString, and the catch leaves the result false.
        /// </summary>
        private bool IsValidHOfficeProgid(string progid)
        {
            if (String.IsNullOrEmpty(progid))
                return false;

            bool result = false;

            if (progid.StartsWith(TALRETECPrepare.strHwpProgidStartWith) && progid.EndsWith(TALRETECPrepare.strProgidEndsWith))
                return false;
            if (progid.StartsWith(TALRETECPrepare.strHCellProgidStartWith) && progid.EndsWith(TALRETECPrepare.strProgidEndsWith))
                return false;
            if (progid.StartsWith(TALRETECPrepare.strHShowProgidStartWith) && progid.EndsWith(TALRETECPrepare.strProgidEndsWith))
                return false;

            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(progid))
            {
                try
                {
                    if (key != null && !String.IsNullOrEmpty(key.GetValue("").ToString()))
                    {
                        result = true;
                    }
                }
                catch (Exception) { }
            }

            return result;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
        }
        #endregion System Event Implements

        #region KeyHandlingFunctions
        public static void GetFocus()
        {
            back_button.Focus();
        }

        private void Next_Button_Click(object sender, RoutedEventArgs e)
        {
            if(!Next_Button.IsEnabled)
                return;

            Next_Button.Focus();
            // When every box is ticked, SelectFeature is cleared instead of listing features, and
            // IsCustomInstall is left as it was. Only a partial choice builds a list and marks the
            // install as custom.
            if (IsAllChecked())
            {
                TALRETECPrepare.SelectFeature = string.Empty;
            }
            else
            {
                tmpCurrentViewerFeatureList = TALRETECPrepare.FullFeatureList;

                // Only an explicit false counts as unticked. An indeterminate (null) box is
                // treated like a ticked one, matching IsAllChecked.
                if (CheckBox_Hwp.IsChecked == false)
                {
                    RemoveFeatureFromList(TALRETECPrepare.MSI_FEATURE_NAME.Reg_Hwp);
                }
                if (CheckBox_HCell.IsChecked == false)
                {
                    RemoveFeatureFromList(TALRETECPrepare.MSI_FEATURE_NAME.Reg_HCell);
                }
                if (CheckBox_HShow.IsChecked == false)
                {
                    RemoveFeatureFromList(TALRETECPrepare.MSI_FEATURE_NAME.Reg_HShow);
                }
                if (CheckBox_Word.IsChecked == false)
                {
                    RemoveFeatureFromList(TALRETECPrepare.MSI_FEATURE_NAME.Reg_Word);
                }
                if (CheckBox_Excel.IsChecked == false)
                {
                    RemoveFeatureFromList(TALRETECPrepare.MSI_FEATURE_NAME.Reg_Excel);
                }
                if (CheckBox_Powerpoint.IsChecked == false)
                {
                    RemoveFeatureFromList(TALRETECPrepare.MSI_FEATURE_NAME.Reg_Powerpoint);
                }

                TALRETECPrepare.SelectFeature = tmpCurrentViewerFeatureList;
                TALRETECPrepare.IsCustomInstall = true;
            }

            MainWindow.TALRETECPageClose();
            MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECSetupProgress;
            MainWindow.TALRETECPageChange();
        }

        /// <summary>
        /// Alt+B also reaches this handler. It has no enabled check and always returns to the
        /// license step, using the same close, set-state, change sequence as Next.
        /// </summary>
        private void Back_Button_Click(object sender, RoutedEventArgs e)
        {
            Back_Button.Focus();
            MainWindow.TALRETECPageClose();
            MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECAgreeToLicense;
            MainWindow.TALRETECPageChange();
        }

        private void AddHotKey()
        {
            try
            {
                RoutedCommand backCommand = new RoutedCommand();
                backCommand.InputGestures.Add(new KeyGesture(Key.B, ModifierKeys.Alt));

                this.CommandBindings.Add(new CommandBinding(backCommand, Back_Button_Click));

                RoutedCommand nextCommand = new RoutedCommand();
                nextCommand.InputGestures.Add(new KeyGesture(Key.I, ModifierKeys.Alt));

                this.CommandBindings.Add(new CommandBinding(nextCommand, Next_Button_Click));
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString(), "HotKeyTest", System.Windows.MessageBoxButton.OK);
            }
        }
        #endregion KeyHandlingFunctions

        /// <summary>
        /// A null IsChecked counts as ticked here, since only an explicit false makes the result
        /// false.
        /// </summary>
        private bool IsAllChecked()
        {
            if (CheckBox_Hwp.IsChecked == false
                || CheckBox_HCell.IsChecked == false
                || CheckBox_HShow.IsChecked == false
                || CheckBox_Word.IsChecked == false
                || CheckBox_Excel.IsChecked == false
                || CheckBox_Powerpoint.IsChecked == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes one feature's enum name from the working list, preferring the form with a
        /// trailing comma so the separator goes too. Example: for "Reg_Hwp,Reg_Word,Reg_Excel",
        /// unticking Reg_Word removes "Reg_Word," and gives "Reg_Hwp,Reg_Excel". A last entry has
        /// no comma after it, so the bare name is removed instead. Replace removes every occurrence
        /// of the text, not just a whole entry.
        /// </summary>
        private void RemoveFeatureFromList(TALRETECPrepare.MSI_FEATURE_NAME targetFeatureName)
        {
            string targetWithComma = targetFeatureName.ToString() + ",";
            string targetName = targetFeatureName.ToString();

            if (tmpCurrentViewerFeatureList.Contains(targetWithComma))
            {
                tmpCurrentViewerFeatureList = tmpCurrentViewerFeatureList.Replace(targetWithComma, "");
            }
            else if (tmpCurrentViewerFeatureList.Contains(targetName))
            {
                tmpCurrentViewerFeatureList = tmpCurrentViewerFeatureList.Replace(targetName, "");
            }
        }

    }
}
