// Stand-in for the host application's WPF bridge assembly: hosts a WPF element in a child window
// of a native window. WPF: compiled here, never run.
using System;
using System.Windows;
using System.Windows.Interop;

namespace Intuit.QBWindows
{
    public class QB2WPFBridge
    {
        // WS_CHILD | WS_VISIBLE
        private const int ChildWindowStyle = 0x50000000;

        private readonly HwndSource hwndSource;

        public QB2WPFBridge(IntPtr parent, int x, int y, int width, int height)
        {
            HwndSourceParameters parameters = new HwndSourceParameters("QB2WPFBridge", width, height);
            parameters.ParentWindow = parent;
            parameters.PositionX = x;
            parameters.PositionY = y;
            parameters.WindowStyle = ChildWindowStyle;
            hwndSource = new HwndSource(parameters);
        }

        public void Show(UIElement element)
        {
            hwndSource.RootVisual = element;
        }

        public IntPtr GetHostWnd()
        {
            return hwndSource.Handle;
        }
    }
}
