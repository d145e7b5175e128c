/*
 * Lets the user pick which installer features to install or modify, choose an install folder, and
 * then move on to setup progress or go back. Window_Loaded takes the feature arrays, their counts
 * and the install path from TALRETECPrepare, labels the page for INSTALL or MODIFY, and queues
 * work that builds the tree on the UI thread. Every check change and the Next button apply the
 * same two rules: at least one main-app feature and at least one item must stay checked. Next
 * turns the checked features into a comma-separated list in TALRETECPrepare.SelectFeature and then
 * sets MainWindow's install state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using WixSharp.UI;
using System.Threading;

namespace Install_UI.Frame
{
    /// <summary>
    /// TALRETECCustomize.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class TALRETECCustomize : Page
    {
        /// <summary>
        /// Top-level features. This is the same array object that TALRETECPrepare holds, assigned
        /// in Window_Loaded.
        /// </summary>
        public static MsiFeatureTree[] Parent_Feature;
        public static MsiFeatureTree[] Child_Feature;

        /// <summary>
        /// Loops run up to these counts rather than to the array Length, so each array must have at
        /// least this many entries.
        /// </summary>
        public static int Parent_Feature_Count = 0;
        public static int Child_Feature_Count = 0;

        // 선택 컴포넌트 path 
        public static System.Windows.Forms.FolderBrowserDialog SelectFolder = new System.Windows.Forms.FolderBrowserDialog();

        /// <summary>
        /// Static handle to this page's tree, set in Window_Loaded. MakeFeatureTree adds its items
        /// here.
        /// </summary>
        public static TreeView FeatureTreeControl;
        /// <summary>
        /// Kept so that the static GetFocus can reach the button. It is null until Window_Loaded
        /// has run.
        /// </summary>
        public static Button prev_button;


        /// <summary>
        /// Set to true once the tree has been built, and cleared by the first FeatureTree_GotFocus
        /// so that the automatic top-item selection happens at most once.
        /// </summary>
        private bool IsFirstActive = false;

        private void AddHotKey()
        {
            try
            {
                if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
                {
                    RoutedCommand prevCommand = new RoutedCommand();
                    prevCommand.InputGestures.Add(new KeyGesture(Key.B, ModifierKeys.Alt));
                    this.CommandBindings.Add(new CommandBinding(prevCommand, Prev_Button_Click));

                    RoutedCommand nextCommand = new RoutedCommand();
                    nextCommand.InputGestures.Add(new KeyGesture(Key.I, ModifierKeys.Alt));
                    this.CommandBindings.Add(new CommandBinding(nextCommand, Next_Button_Click));
                }
                else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY)
                {
                    RoutedCommand prevCommand = new RoutedCommand();
                    prevCommand.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Alt));
                    this.CommandBindings.Add(new CommandBinding(prevCommand, Prev_Button_Click));

                    RoutedCommand nextCommand = new RoutedCommand();
                    nextCommand.InputGestures.Add(new KeyGesture(Key.M, ModifierKeys.Alt));
                    this.CommandBindings.Add(new CommandBinding(nextCommand, Next_Button_Click));
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString(), "HotKeyTest", MessageBoxButton.OK);
            }
        }

        public TALRETECCustomize()
        {
            InitializeComponent();
            // AddHotKey reads MainWindow.installOperationType, so that value must be set before
            // this page is constructed.
            AddHotKey();

            if (App.is_RTL_culture)
            {
                this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            FeatureTreeControl = this.FeatureTree;

            // These are references to the arrays held by TALRETECPrepare, so changes to Checked
            // are seen there as well.
            Parent_Feature = TALRETECPrepare.PrepareParent_Feature;
            Child_Feature = TALRETECPrepare.PrepareChild_Feature;

            // The counts are copied by value, so changes made later in TALRETECPrepare are not
            // seen here.
            Parent_Feature_Count = TALRETECPrepare.PrepareParent_Feature_Count;
            Child_Feature_Count = TALRETECPrepare.PrepareChild_Feature_Count;


            DirPath.Text = TALRETECPrepare.InstallPath;
            prev_button = Prev_Button;

            // Forces a layout pass so the ActualWidth values below are measured. The path box then
            // gets the space that is left, e.g. panel 500 − (title 100 + button 80 + margin 10) =
            // 310.
            UpdateLayout();
            DirPath.Width = InstallPath_Panel.ActualWidth - (DirPath_Title.ActualWidth + DirButton.ActualWidth + DirButton.Margin.Left);

            if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL)
            {
                InstallPath_Panel.Visibility = Visibility.Visible;
                Main_Text.Text = Install_UI.Properties.Resources.TALRETECCustomize_Desc1;
                Prev_Button.Content = Install_UI.Properties.Resources.Button_Back;
                Next_Button.Content = Install_UI.Properties.Resources.Button_Install;
                Title = Install_UI.Properties.Resources.TALRETECCustomize_Title1;
            }
            else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY)
            {
                InstallPath_Panel.Visibility = Visibility.Collapsed;
                Main_Text.Text = Install_UI.Properties.Resources.TALRETECCustomize_Desc2;
                Prev_Button.Content = Install_UI.Properties.Resources.Button_Cancel;
                Next_Button.Content = Install_UI.Properties.Resources.Button_Modify;
                Title = Install_UI.Properties.Resources.TALRETECCustomize_Title2;
            }

            // ProcessThread does nothing on the pool thread except post back to the Dispatcher.
            // The tree is therefore built after Loaded returns, and Focus on the next line runs
            // before the items exist and before IsFirstActive is set.
            ThreadPool.QueueUserWorkItem(new WaitCallback(ProcessThread), null);
            FeatureTree.Focus();
        }

        /// <summary>
        /// Clears Checked on every top-level feature whose name matches DramezaIME, ignoring case.
        /// Only the model objects are changed here.
        /// </summary>
        private void UncheckDramezaIME()
        {
            for (int i = 0; i < Parent_Feature_Count; i++)
            {
                if (Parent_Feature[i].Feature.Equals(TALRETECPrepare.MSI_FEATURE_NAME.DramezaIME.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    Parent_Feature[i].Checked = false;
                }
            }
        }

        private void ProcessThread(object obj)
        {
            // Everything inside touches controls, so it runs through the Dispatcher on the UI
            // thread.
            Dispatcher.BeginInvoke((Action)(() =>
            {
                MakeFeatureTree();

                LoadText.Visibility = Visibility.Collapsed;
                Prev_Button.IsEnabled = true;
                Next_Button.IsEnabled = true;
                // Arms FeatureTree_GotFocus to select the first visible item the next time the
                // tree gets focus.
                IsFirstActive = true;

                // Runs after MakeFeatureTree, so the tree has already been built from the state
                // before this uncheck.
                if (TALRETECPrepare.IsDisableDramezaIME)
                {
                    UncheckDramezaIME();
                }

                // While a concurrent install is flagged, the folder cannot be changed from this
                // page.
                if (TALRETECPrepare.IsConcurrentlyInstall)
                {
                    DirButton.IsEnabled = false;
                }
                else
                {
                    DirButton.IsEnabled = true;
                }
            }));
        }

        /// <summary>
        /// Appends one root item per top-level feature, built by that feature's MakeTree. Items are
        /// added, never cleared, so calling this twice would list every feature twice.
        /// </summary>
        private void MakeFeatureTree()
        {
            for (int i = 0; i < Parent_Feature_Count; i++)
            {
                FeatureTreeControl.Items.Add(Parent_Feature[i].MakeTree());
            }
        }

        // 선택된 체크박스에 있는 항목들을 찾아 
        // 짧은 문자열에서 긴 문자열 순으로 리턴
        private List<string> GetSelectedCheckBoxes(ItemCollection items)
        {
            // Walks the tree depth-first. Each item's name is added before the names of its
            // descendants, so a parent always comes before its children. A checkbox in the
            // indeterminate state (IsChecked null) is not counted.
            List<string> ListSelectedItems = new List<string>();

            foreach (TreeViewItem item in items)
            {
                // Finds the item's template checkbox by its element name. This only works once the
                // item has been generated and templated.
                UIElement uiElement = GetChildControl(item, "CheckBox");

                if (uiElement != null)
                {
                    CheckBox checkBox = (CheckBox)uiElement;
                    if (checkBox.IsChecked != null)
                    {
                        if (checkBox.IsChecked.Value)
                        {
                            ListSelectedItems.Add(item.Name);
                        }
                    }
                }

                // Recurses even when this item has no checkbox or is unchecked, so checked
                // descendants of an unchecked parent are still listed. The foreach cast means
                // every entry in Items must be a TreeViewItem.
                List<string> subItems = GetSelectedCheckBoxes(item.Items);
                ListSelectedItems = ListSelectedItems.Concat(subItems).ToList();
            }

            return ListSelectedItems;
        }

        // 컨트롤 찾기, 컨트롤명으로
        private UIElement GetChildControl(DependencyObject parentObject, string childName)
        {
            UIElement childControl = null;

            if (parentObject != null)
            {
                int intChild = VisualTreeHelper.GetChildrenCount(parentObject);

                for (int i = 0; i < intChild; i++)
                {
                    DependencyObject vChildContent = VisualTreeHelper.GetChild(parentObject, i);

                    if (vChildContent is FrameworkElement && (vChildContent as FrameworkElement).Name == childName)
                    {
                        childControl = vChildContent as UIElement;
                        break;
                    }
                    else
                    {
                        childControl = GetChildControl(vChildContent, childName);
                        if (childControl != null)
                            break;
                    }
                }
            }

            return childControl;
        }

        private void FeatureTree_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void FeatureTree_CheckboxChanged(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            // The main-app rule is checked before the empty-tree rule, so when both fail only the
            // main-app message is shown. Either way the sender is forced back to checked.
            if (IsOutOfMainAppItem())
            {
                System.Windows.MessageBox.Show(GetErrorMessageOutOfMainApp(), Install_UI.Properties.Resources.AppTitle);
                cb.IsChecked = true;
            }
            else if (IsOutOfCheckedItem())
            {
                System.Windows.MessageBox.Show(Install_UI.Properties.Resources.TALRETECCustomize_UncheckAllProducts, Install_UI.Properties.Resources.AppTitle);
                cb.IsChecked = true;
            }
        }

        // 주제품 리스트에 포함되는 대상에 체크되지 않은 경우
        private bool IsOutOfMainAppItem()
        {
            // Returns false as soon as any name in mainAppFeatureList is found among the checked
            // item names, ignoring case. If that list is empty the loop never runs and the result
            // is true.
            ItemCollection items = this.FeatureTree.Items;
            List<string> listCheckedItems = GetSelectedCheckBoxes(items);

            foreach (string mainItem in TALRETECPrepare.mainAppFeatureList)
            {
                if (listCheckedItems.Contains(mainItem, StringComparer.OrdinalIgnoreCase))
                {
                    return false;
                }
            }

            return true;
        }

        private string GetErrorMessageOutOfMainApp()
        {
            string ErrorMsg = string.Empty;
            string MainAppTitle = string.Empty;
            string OtherMainAppTitle = string.Empty;

            // Collects the headers of all top-level main-app items, whatever their check state.
            // The caller only reaches this after IsOutOfMainAppItem returned true, so none of them
            // is checked.
            List<string> unselectedItemText = new List<string>();

            foreach (TreeViewItem item in this.FeatureTree.Items)
            {
                if (TALRETECPrepare.mainAppFeatureList.Contains(item.Name, StringComparer.OrdinalIgnoreCase))
                {
                    unselectedItemText.Add(item.Header.ToString());
                }
            }

            if (unselectedItemText.Count >= 1)
            {
                // The last header is kept apart so the message can read like "A, B and C".
                MainAppTitle = unselectedItemText.Last();
            }
            if (unselectedItemText.Count >= 2)
            {
                // Joins every header but the last with ", ". For [A, B, C], cnt 1 adds "A, ", cnt
                // 2 equals Count−1 and adds "B", and cnt 3 breaks, giving "A, B" with MainAppTitle
                // "C". For [A, B] it gives "A".
                int cnt = 1;
                foreach (string OtherMainTitle in unselectedItemText)
                {
                    if (cnt == (unselectedItemText.Count - 1))
                    {
                        OtherMainAppTitle += OtherMainTitle;
                    }
                    else if (cnt == unselectedItemText.Count)
                    {
                        break;
                    }
                    else
                    {
                        OtherMainAppTitle += (OtherMainTitle + ", ");
                    }
                    ++cnt;
                }
            }

            // Two or more names use the Multiple format as ({0} others, {1} last). One name uses
            // the Single format. With no main-app item at the top level the message stays empty.
            if (unselectedItemText.Count >= 2)
            {
                ErrorMsg = string.Format(Install_UI.Properties.Resources.TALRETECCustomize_UncheckMainProducts_Multiple, OtherMainAppTitle, MainAppTitle);
            }
            else if (unselectedItemText.Count == 1)
            {
                ErrorMsg = string.Format(Install_UI.Properties.Resources.TALRETECCustomize_UncheckMainProducts_Single, MainAppTitle);
            }

            return ErrorMsg;
        }

        // 체크되지 않은 아이템이 있으면 참
        private bool IsOutOfCheckedItem()
        {
            // Returns true when no checkbox anywhere in the tree is checked.
            ItemCollection items = this.FeatureTree.Items;
            List<string> listCheckedItems = GetSelectedCheckBoxes(items);

            if (listCheckedItems.Count <= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the feature name plus a trailing comma, then recurses into each child that is
        /// Checked or has Display 0. For example, P with C1 checked, C2 unchecked and C3 with
        /// Display 0 gives "P,C1,C3,", plus whatever C1 and C3 add for their own children.
        /// </summary>
        private string GetAddLocal(MsiFeatureTree temp)
        {
            string tempLocal = null;

            int i = temp.Child_Cnt;

            tempLocal += temp.Feature + ",";

            for (int j = 0; j < i; j++)
            {
                if (temp.Child_Feature[j].Checked || temp.Child_Feature[j].Display == 0)
                {
                    tempLocal += GetAddLocal(temp.Child_Feature[j]);
                }
            }

            if (tempLocal != null)
            {
                return tempLocal;
            }
            else
            {
                return "";
            }
        }

        // 아이템 선택됨
        private void FeatureTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            TreeViewItem selectedItem = e.NewValue as TreeViewItem;
            if (selectedItem != null)
            {
                // Tag holds the size and ToolTip holds the description text for the item.
                string size = selectedItem.Tag.ToString();
                this.Feature_Information.Text = selectedItem.ToolTip.ToString();

                // The size text shows the quotient by 1000 with "MB". When that quotient is 0, it
                // shows the remainder, which is the raw value, with "KB" instead.
                double tempVal = size.ToInt() / 1000;
                if (tempVal == 0)
                {
                    tempVal = size.ToInt() % 1000;
                    this.Feature_Byte.Text = tempVal.ToString() + " KB";
                }
                else
                {
                    this.Feature_Byte.Text = tempVal.ToString() + " MB";
                }

                // Each title becomes fully opaque only when it has text, once an item has been
                // selected.
                if (!string.IsNullOrEmpty(this.Feature_Title.Text))
                {
                    this.Feature_Title.Opacity = 1;
                }
                if (!string.IsNullOrEmpty(this.Feature_Byte_Title.Text))
                {
                    this.Feature_Byte_Title.Opacity = 1;
                }
            }
        }

        private void Next_Button_Click(object sender, RoutedEventArgs e)
        {
            string route = null;

            // Applies the same two rules as the checkbox handler. On a failure it only shows the
            // message and stays on this page.
            if (IsOutOfMainAppItem())
            {
                System.Windows.MessageBox.Show(GetErrorMessageOutOfMainApp(), Install_UI.Properties.Resources.AppTitle);
                return;
            }
            else if (IsOutOfCheckedItem())
            {
                System.Windows.MessageBox.Show(Install_UI.Properties.Resources.TALRETECCustomize_UncheckAllProducts, Install_UI.Properties.Resources.AppTitle);
                return;
            }
            else
            {
                // This uses the Checked flags of the model objects, not the tree's checkboxes, and
                // joins the GetAddLocal output of each checked top-level feature.
                for (int i = 0; i < Parent_Feature_Count; i++)
                {
                    if (Parent_Feature[i].Checked == true)
                    {
                        route += GetAddLocal(Parent_Feature[i]);
                    }
                }

                // Every GetAddLocal piece ends in a comma, so one trailing comma is removed:
                // "P,C1,Q," becomes "P,C1,Q".
                TALRETECPrepare.SelectFeature = route.Remove(route.Length - 1);
                TALRETECPrepare.IsCustomInstall = true;

                // Closes this page, sets the next state to setup progress, and then asks
                // MainWindow to change pages, in that order.
                MainWindow.TALRETECPageClose();
                MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECSetupProgress;
                MainWindow.TALRETECPageChange();
            }
        }

        private void Prev_Button_Click(object sender, RoutedEventArgs e)
        {
            // Install without IsDramezaDN goes back to setup-type selection. Install with it, or
            // modify, asks for cancel confirmation instead. Any other operation type also goes
            // back.
            if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL && !TALRETECPrepare.IsDramezaDN)
            {
                MainWindow.TALRETECPageClose();
                MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECSelectSetupType;
                MainWindow.TALRETECPageChange();
            }
            else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.INSTALL && TALRETECPrepare.IsDramezaDN)
            {
                TALRETECCancelConfirm talreTecCancelConfirm = new TALRETECCancelConfirm();
                // The frame is disabled while the modal cancel dialog is shown. This method does
                // not enable it again.
                MainWindow.TALRETECCustomizeFrame.IsEnabled = false;

                talreTecCancelConfirm.ShowDialog();
                this.Prev_Button.Focus();
            }
            else if (MainWindow.installOperationType == MainWindow.OPERATION_TYPE.MODIFY)
            {
                // MODIFY takes the same path as INSTALL with IsDramezaDN.
                TALRETECCancelConfirm talreTecCancelConfirm = new TALRETECCancelConfirm();
                MainWindow.TALRETECCustomizeFrame.IsEnabled = false;

                talreTecCancelConfirm.ShowDialog();
                this.Prev_Button.Focus();
            }
            else
            {
                MainWindow.TALRETECPageClose();
                MainWindow.InstallState = MainWindow.INSTALL_STATE.TALRETECSelectSetupType;
                MainWindow.TALRETECPageChange();
            }
        }

        /// <summary>
        /// The dialog is one static instance, so it stays the same across visits to this page. The
        /// install path and the text box change only when the user confirms with OK.
        /// </summary>
        private void DirButton_Click(object sender, RoutedEventArgs e)
        {
            DirButton.Focus();
            if (SelectFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                TALRETECPrepare.InstallPath = SelectFolder.SelectedPath;
                this.DirPath.Text = TALRETECPrepare.InstallPath;
            }
        }

        /// <summary>
        /// Static entry point for focusing this page's Back button. It depends on Window_Loaded
        /// having stored prev_button.
        /// </summary>
        public static void GetFocus()
        {
            prev_button.Focus();
        }

        private void DirPath_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (null == e)
            {
                return;
            }
            // Swallows every key except Home, End, Left, Right and Tab, so the path can be
            // scrolled and left with the keyboard but not typed into. Changes come through
            // DirButton_Click.
            if (e.Key != Key.Home && e.Key != Key.End && e.Key != Key.Right && e.Key != Key.Left && e.Key != Key.Tab)
            {
                e.Handled = true;
            }
        }

        private void FeatureTree_GotFocus(object sender, RoutedEventArgs e)
        {
            // The flag is cleared before anything else, so even a failed attempt is never retried.
            if (this.IsFirstActive)
            {
                this.IsFirstActive = false;
                try
                {
                    var treeView = (System.Windows.Controls.TreeView)sender;
                    var treeViewItem = (System.Windows.Controls.TreeViewItem)treeView.SelectedItem;
                    if (treeViewItem == null)
                    {
                        // When nothing is selected yet, the first visible top-level item is
                        // selected.
                        foreach (System.Windows.Controls.TreeViewItem item in treeView.Items)
                        {
                            if (item.IsVisible)
                            {
                                item.IsSelected = true;
                                break;                  // 가장 위에꺼만 선택
                            }
                        }
                    }
                }
                catch (Exception) { }
            }
        }

        private void FeatureTree_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (null == e)
            {
                return;
            }
            // Space toggles the selected item's checkbox: unchecked becomes checked, while checked
            // or indeterminate becomes unchecked. The two rules are then applied as they are for a
            // mouse click.
            if (e.Key == Key.Space)
            {
                try
                {
                    TreeViewItem itemSelected = (TreeViewItem)((TreeView)sender).SelectedItem;
                    UIElement uiElement = GetChildControl(itemSelected, "CheckBox");
                    if (uiElement != null)
                    {
                        CheckBox checkBox = (CheckBox)uiElement;

                        if (checkBox.IsChecked == false)
                        {
                            checkBox.IsChecked = true;
                        }
                        else
                        {
                            checkBox.IsChecked = false;
                        }

                        if (IsOutOfMainAppItem())
                        {
                            System.Windows.MessageBox.Show(GetErrorMessageOutOfMainApp(), Install_UI.Properties.Resources.AppTitle);
                            // A failed rule forces the box back to checked, undoing an uncheck
                            // made by this key press.
                            checkBox.IsChecked = true;
                        }
                        else if (IsOutOfCheckedItem())
                        {
                            System.Windows.MessageBox.Show(Install_UI.Properties.Resources.TALRETECCustomize_UncheckAllProducts, Install_UI.Properties.Resources.AppTitle);
                            checkBox.IsChecked = true;
                        }
                    }
                }
                catch (Exception) { }
            }
        }
    }
}
