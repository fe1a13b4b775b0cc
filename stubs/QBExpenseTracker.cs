// Stand-in for QBExpenseTracker.dll, the bill tracker. The vendor names arrive as
// <Vendors><Vendor Name="Acme" /></Vendors>; the add, rename and delete notices are those of
// WPFTransactionsCommon.NameListXml. The view is WPF: compiled here, never run.
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml.Linq;
using QBExpenseTracker.ViewModel;
using WPFTransactionsCommon.DataAccess;

namespace QBExpenseTracker
{
    public class QBExpenseTrackerView : UserControl
    {
        public QBExpenseTrackerView()
        {
            StackPanel panel = new StackPanel();
            panel.Children.Add(new ListBox { ItemsSource = QBExpenseTrackerViewModal.Instance.VendorNames });
            panel.Children.Add(new DataGrid { ItemsSource = WPFEntityLoaderFactory.WPFEntityLoaderBT.CacheList });
            Content = panel;
        }
    }
}

namespace QBExpenseTracker.Model
{
    public class QBExpenseTrackerDataRepository
    {
        public static readonly QBExpenseTrackerDataRepository Instance = new QBExpenseTrackerDataRepository();

        public IntPtr QBParent { get; set; }
    }
}

namespace QBExpenseTracker.ViewModel
{
    public class QBExpenseTrackerViewModal
    {
        private static QBExpenseTrackerViewModal instance;

        public readonly List<string> VendorNames = new List<string>();

        private QBExpenseTrackerViewModal()
        {
            WPFEntityLoaderFactory.WPFEntityLoaderBT = new WPFEntityLoader();
        }

        public static QBExpenseTrackerViewModal Instance
        {
            get { return instance ?? (instance = new QBExpenseTrackerViewModal()); }
        }

        public string MoneyBarXML { get; set; }

        public string AddUpdateDeleteVendorXml { get; set; }

        public string AllVendorNameXML
        {
            set
            {
                VendorNames.Clear();
                foreach (XElement vendor in NameListXml.Entries(value))
                {
                    VendorNames.Add((string)vendor.Attribute("Name"));
                }
            }
        }

        public void AddUpdateDeleteVendorName(int operation)
        {
            NameListXml.Apply(VendorNames, AddUpdateDeleteVendorXml, operation);
        }
    }
}
