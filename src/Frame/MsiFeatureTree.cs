/*
 * Models one Windows Installer feature as a node of a WPF tree with a checkbox, and builds that
 * tree from a flat feature table. MakeChild links the nodes by matching each entry's
 * Feature_Parent to this node's Feature, recursing downward and recording the depth in node.
 * MakeTree then walks the same links and creates one TreeViewItem per node. It reads each
 * feature's own size from the package's Property table and sums sizes up the tree into AllByte.
 * The header checkbox binds two-way to IsChecked, so a click updates Checked, refreshes the
 * accessible name and pushes the same state to every descendant.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Data;
using Microsoft.Deployment.WindowsInstaller;

#pragma warning disable IDE1006

namespace Install_UI.Frame
{
    public class MsiFeatureTree : INotifyPropertyChanged
    {
        public String Feature;
        public String Feature_Parent;
        public String Title;
        public String Description;
        /// <summary>
        /// Zero hides the node: MakeTree collapses its own item, and its parent leaves it out of
        /// Items.
        /// </summary>
        public int Display;
        /// <summary>
        /// Own size, filled by Feature_Byte; AllByte is this size plus the AllByte of every child,
        /// filled by MakeTree.
        /// </summary>
        public double Byte;
        public double AllByte;
        private String UIA_Name;
        public MsiFeatureTree[] Child_Feature;
        /// <summary>
        /// Number of valid entries in Child_Feature; the loops use this count rather than the array
        /// length, and MakeChild counts up from the constructor's zero.
        /// </summary>
        public int Child_Cnt;

        public bool Checked = true;     // default install
        
        /// <summary>
        /// Depth below the node MakeChild was first called on; MakeChild sets each child to its
        /// parent's index plus one.
        /// </summary>
        public int node;
        public TreeViewItem treeItem;        
        
        private DataTemplate template;
        public MsiFeatureTree()
        {
            Feature = null;
            Feature_Parent = null;
            Title = null;
            Description = null;
            Display = 0;
            Byte = 0;
            Child_Cnt = 0;
            node = 0;
        }

        public void SetTreeViewItem()
        {
            treeItem = new TreeViewItem();
        }

        private DataTemplate GetHeaderTemplate()
        {
            DataTemplate dataTemplate = new DataTemplate();

            // The header is a horizontal panel holding a checkbox and then a text block; the panel
            // takes no focus, so keyboard focus stays on the TreeViewItem.
            FrameworkElementFactory factoryPanel = new FrameworkElementFactory(typeof(StackPanel));
            factoryPanel.Name = "ParentStackPanel";
            factoryPanel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            factoryPanel.SetValue(FrameworkElement.MarginProperty, new Thickness(0,0,0,0));
            factoryPanel.SetValue(UIElement.FocusableProperty, false);
            
            // The source is this node rather than the DataContext, because the header's
            // DataContext is the Title string; TwoWay makes a user click run the IsChecked setter
            // and its cascade.
            Binding bindingCheck = new Binding();
            bindingCheck.Path = new PropertyPath("IsChecked");
            bindingCheck.Mode = BindingMode.TwoWay;
            bindingCheck.Source = this;

            FrameworkElementFactory factoryCheck = new FrameworkElementFactory(typeof(CheckBox));
            factoryCheck.Name = "CheckBox";
            factoryCheck.SetValue(FrameworkElement.NameProperty, "CheckBox");
            factoryCheck.SetValue(FrameworkElement.TagProperty, new Binding());
            factoryCheck.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 2, 0, 0));
            factoryCheck.SetBinding(CheckBox.IsCheckedProperty, bindingCheck);
            // The checkbox is kept out of focus and tab order, leaving the TreeViewItem as the
            // focus target.
            factoryCheck.SetValue(UIElement.FocusableProperty, false);
            factoryCheck.SetValue(Control.IsTabStopProperty, false);
            factoryPanel.AppendChild(factoryCheck);

            FrameworkElementFactory factoryElement = new FrameworkElementFactory(typeof(TextBlock));
            // An empty binding takes the DataContext, which is the Header that MakeTree sets to
            // Title.
            factoryElement.SetBinding(TextBlock.TextProperty, new Binding());
            factoryElement.SetValue(FrameworkElement.ToolTipProperty, new Binding());
            factoryElement.SetValue(FrameworkElement.MarginProperty, new Thickness(5, 0, 0, 0));
            factoryElement.SetValue(TextBlock.PaddingProperty, new Thickness(0, 0, 0, 3));
            factoryElement.SetValue(UIElement.FocusableProperty, false);
            factoryPanel.AppendChild(factoryElement);

            dataTemplate.VisualTree = factoryPanel;
            return dataTemplate;
        }

        public bool IsChecked
        {
            get { return Checked; }
            // Order matters: the notification and the accessible name update this node before
            // ChildCheck recurses, so each descendant repeats the same three steps.
            // SetAutomationName writes to treeItem, so MakeTree or SetTreeViewItem must run before
            // this setter.
            set { Checked = value;
                NotifyPropertyChanged("IsChecked");
                SetAutomationName();
                ChildCheck(Checked);
            }
        }

        /// <summary>
        /// Sets IsChecked on each child, which in turn sets that child's own children, so a whole
        /// subtree follows one change.
        /// </summary>
        void ChildCheck(bool IsCheck)
        {
            for (int i = 0; i < Child_Cnt; i++)
            {
                Child_Feature[i].IsChecked = IsCheck;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public void Feature_Byte()
        {
            // open Database
            Database database = new Database(TALRETECPrepare.MsiFullPath, DatabaseOpenMode.ReadOnly);

            // Parameterized lookup of the property named FeatureSize_ followed by this Feature;
            // the ? is filled from the record passed to Execute.
            String query = "SELECT `Value` FROM `Property` WHERE `Property` = ?";

            // execute
            View view = database.OpenView(query);
            view.Execute(new Record("FeatureSize_" + Feature));

            foreach (Record record in view)
            {
                Byte = Convert.ToDouble(record.GetString(TALRETECPrepare.strUpperValue));
            }
            view.Close();

            database.Close();
        }

        public TreeViewItem MakeTree()
        {
            template = GetHeaderTemplate();
            SetTreeViewItem();
            double AbsByte = 0;
            // The Common feature skips the size lookup and keeps its current Byte, so its total
            // comes only from its children plus that value.
            if (Feature != "Common")
            {
                Feature_Byte();
            }

            treeItem.HeaderTemplate = template;
            treeItem.Header = this.Title;
            treeItem.ToolTip = this.Description;
            treeItem.Name = this.Feature;

            treeItem.Focusable = true;
            treeItem.IsTabStop = false;
            // Must follow SetTreeViewItem, because it writes the accessible name onto treeItem.
            SetAutomationName();

            if (this.Display == 0)
            {
                treeItem.Visibility = Visibility.Collapsed;
            }

            // Children are built first so their AllByte is ready to sum; hidden children still add
            // their size even though they are not added to Items.
            for (int idx = 0; idx < Child_Cnt; idx++)
            {
                TreeViewItem temp_treeitem = Child_Feature[idx].MakeTree();
                if (Child_Feature[idx].Display != 0)
                {
                    treeItem.Items.Add(temp_treeitem);                    
                }
                AbsByte += Child_Feature[idx].AllByte;
            }

            // In a custom install the node is unchecked unless its Feature appears, ignoring case,
            // in the comma-separated list; for example, the list "A,b" checks features A and B.
            // Checked is assigned directly, so there is no notification and no cascade, and each
            // child has already set its own state in its own MakeTree.
            if (TALRETECPrepare.IsCustomInstall)
            {
                Checked = false;
                if (!string.IsNullOrEmpty(TALRETECPrepare.IniFileSelectFeature))
                {
                    string[] selectFeatures = TALRETECPrepare.IniFileSelectFeature.Split(',');
                    foreach (var selectFeature in selectFeatures)
                    {
                        if (string.Compare(Feature, selectFeature, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Checked = true;
                        }
                    }
                }
            }
            // Example: an own Byte of 20 with children whose AllByte values are 100 and 50 gives a
            // Tag and AllByte of 170.
            treeItem.Tag = Byte + AbsByte;
            AllByte = Byte + AbsByte;
                       

            return this.treeItem;
        }

        public void SetAutomationName()
        {
            if (Checked)
            {
                // Chooses the checked or unchecked resource text and replaces each occurrence of
                // TALRETECPrepare.strPercentSierra in it with Title.
                UIA_Name = Properties.Resources.TALRETECCustomize_FeatureCheck.Replace(TALRETECPrepare.strPercentSierra, Title);
            }
            else
            {
                UIA_Name = Properties.Resources.TALRETECCustomize_FeatureUnCheck.Replace(TALRETECPrepare.strPercentSierra, Title);
            }

            treeItem.SetValue(AutomationProperties.NameProperty, UIA_Name);
        }

        public void MakeChild(MsiFeatureTree[] Temp,int Count, int index)
        {
            // Scratch list of the table indices of matching children, with room for 99 entries.
            int[] tmp = new int[99];

            // Only the first Count entries of Temp are scanned, and the children keep the order
            // they have there.
            for (int i = 0; i < Count; i++)
            {
                if (this.Feature == Temp[i].Feature_Parent)
                {
                    tmp[Child_Cnt] = i;
                    Child_Cnt++;
                }
            }
            Child_Feature = new MsiFeatureTree[Child_Cnt];
            for (int i = 0, j = 0; i < Child_Cnt; i++)
            {
                // Example: called with index 0, the children get node 1 and the grandchildren node
                // 2. The recursion assumes the parent links contain no cycle.
                Child_Feature[j] = Temp[tmp[i]];
                Child_Feature[j].node = index + 1;
                Child_Feature[j].MakeChild(Temp, Count, index + 1);
                j++;
            }
        }

        public void Init(String tmpFeature, String tmpFeature_Parent,
            String tmpTitle, String tmpDescription, int tmpDisplay, bool tmpInstalled)
        {
            this.Feature = tmpFeature;
            this.Feature_Parent = tmpFeature_Parent;
            this.Title = tmpTitle;
            this.Description = tmpDescription;
            this.Display = tmpDisplay;
            // Sets Checked directly, so no notification or cascade happens here and treeItem need
            // not exist yet.
            this.Checked = tmpInstalled;
        }

        private void MouseLeftButtonClick(object sender, EventArgs e)
        {
        }
        public String GetFeature()
        {
            return this.Feature;
        }
        public String GetFeature_Parent()
        {
            return Feature_Parent;
        }
        public String GetTitle()
        {
            return Title;
        }
        public String GetDescription()
        {
            return Description;
        }
        public int GetDisplay()
        {
            return Display;
        }
        public int GetByte()
        {
            // Truncates the fractional part of the double size.
            return (int)Byte;
        }
    }
}
