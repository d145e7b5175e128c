// Stand-in for the ad window; see AdWindow.xaml.
using System.Windows;

namespace Install_UI
{
    public partial class AdWindow : Window
    {
        public AdWindow()
        {
            InitializeComponent();
        }
    }
}
