// Stand-in for IPNReconcileForm.dll, the window that shows the payments reconcile page. WPF:
// compiled here, never run.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace IPNReconcileForm
{
    public class IPNReconcileWPFWindow : Window
    {
        public IPNReconcileWPFWindow(string url)
        {
            Title = "Reconcile payments";
            Content = new WebBrowser { Source = new Uri(url) };
        }

        public IntPtr QBParent
        {
            set { new WindowInteropHelper(this).Owner = value; }
        }
    }
}
