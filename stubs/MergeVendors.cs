// Stand-in for MergeVendors.dll, the wizard that merges vendors. WPF: compiled here, never run.
using System;
using System.Windows;
using System.Windows.Controls;
using MergeVendors.View;

namespace MergeVendors
{
    public static class LaunchMergeVendorsWindow
    {
        public static void LaunchWindow()
        {
            Window window = new Window { Title = "Merge vendors", Content = new MergeVendorsUIWizard() };
            window.ShowDialog();
        }
    }
}

namespace MergeVendors.Model
{
    public class MergeVendorsDataRepository
    {
        public static readonly MergeVendorsDataRepository Instance = new MergeVendorsDataRepository();

        public IntPtr QBParent { get; set; }
    }
}

namespace MergeVendors.View
{
    public class MergeVendorsUIWizard : UserControl
    {
        public MergeVendorsUIWizard()
        {
            Content = new TextBlock { Text = "Choose the vendors to merge." };
        }
    }
}
