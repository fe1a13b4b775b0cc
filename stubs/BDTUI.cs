// Stand-in for BDTUI.dll, the batch delete and void transactions tool. The names of the entities
// arrive as <Entities><Entity Type="2" Name="Acme" /></Entities>; the add, rename and delete
// notices are those of WPFTransactionsCommon.NameListXml. A delete and void summary arrives as
// <Results><Result>Invoice 12 deleted</Result></Results>. The views are WPF: compiled here, never run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Xml.Linq;
using BDTUI.Model;
using BDTUI.ViewModel;
using WPFTransactionsCommon.DataAccess;

namespace BDTUI
{
    public class QBBDTView : UserControl
    {
        private readonly DataGrid mainGrid = new DataGrid();

        public QBBDTView()
        {
            StackPanel panels = new StackPanel();
            panels.Children.Add(PanelExpander("Estimates", closed => QBBDTViewModel.Instance.EstimatePanelClosed = closed));
            panels.Children.Add(PanelExpander("Sales orders", closed => QBBDTViewModel.Instance.SoPanelClosed = closed));
            panels.Children.Add(PanelExpander("Time and expense", closed => QBBDTViewModel.Instance.TimeAndExpensePanelClosed = closed));
            mainGrid.ItemsSource = WPFEntityLoaderFactory.WPFEntityLoaderBDT.CacheList;
            panels.Children.Add(mainGrid);
            Content = panels;
            QBBDTDataRepository.Instance.FocusOnMainGridRequested += (sender, e) => mainGrid.Focus();
        }

        private static Expander PanelExpander(string header, Action<bool> setClosed)
        {
            Expander expander = new Expander { Header = header, IsExpanded = true };
            expander.Expanded += (sender, e) => setClosed(false);
            expander.Collapsed += (sender, e) => setClosed(true);
            return expander;
        }
    }

    public class QBBDTDeleteVoidSummary : Window
    {
        private readonly ListBox results = new ListBox();

        public QBBDTDeleteVoidSummary()
        {
            Title = "Delete and void summary";
            Content = results;
        }

        public string DeleteVoidResultXML
        {
            set { results.ItemsSource = XElement.Parse(value).Elements().Select(result => result.Value).ToList(); }
        }

        public IntPtr QBParent
        {
            set { new WindowInteropHelper(this).Owner = value; }
        }
    }
}

namespace BDTUI.ViewModel
{
    public class QBBDTViewModel
    {
        public static readonly QBBDTViewModel Instance = new QBBDTViewModel();

        public readonly Dictionary<int, List<string>> NamesByType = new Dictionary<int, List<string>>();

        public string MoneyBarXML { get; set; }

        public string AddUpdateDeleteNameXml { get; set; }

        public bool EstimatePanelClosed { get; set; }

        public bool SoPanelClosed { get; set; }

        public bool TimeAndExpensePanelClosed { get; set; }

        public string AllEntityNameXML
        {
            set
            {
                NamesByType.Clear();
                foreach (XElement entity in NameListXml.Entries(value))
                {
                    Names((int)entity.Attribute("Type")).Add((string)entity.Attribute("Name"));
                }
            }
        }

        public List<string> Names(int type)
        {
            List<string> names;
            if (!NamesByType.TryGetValue(type, out names))
            {
                NamesByType.Add(type, names = new List<string>());
            }
            return names;
        }

        public void AddUpdateDeleteName(int type, int operation)
        {
            NameListXml.Apply(Names(type), AddUpdateDeleteNameXml, operation);
        }

        public bool IsEstimateUIPanelClosed()
        {
            return EstimatePanelClosed;
        }

        public bool IsSoPanelClosed()
        {
            return SoPanelClosed;
        }

        public bool IsTimeAndExpenseClosed()
        {
            return TimeAndExpensePanelClosed;
        }

        public void ClearTimeAndExpenseDatainIncomeTracker()
        {
            WPFEntityLoaderFactory.WPFEntityLoaderBDT.ClearTimeAndExpenseTxnEntities();
        }
    }

    public static class QBBDTViewState
    {
        public static bool Restore { get; set; }
    }
}

namespace BDTUI.Model
{
    public class QBBDTDataRepository
    {
        public static readonly QBBDTDataRepository Instance = new QBBDTDataRepository();

        public IntPtr QBParent { get; set; }

        public int BatchDeleteTxnFilter { get; set; }

        public bool ShowRightClickSelect { get; set; }

        public bool EnableBillsOnUI { get; set; } = true;

        public event EventHandler FocusOnMainGridRequested;

        public void SetFocusOnMainGrid()
        {
            FocusOnMainGridRequested?.Invoke(this, EventArgs.Empty);
        }
    }
}
