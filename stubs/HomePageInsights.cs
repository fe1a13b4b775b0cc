// Stand-in for HomePageInsights.dll, the insights tab of the home page: widgets that are
// refreshed when dirty, and only while the user has the permission. Its widget ids: 1 profit and
// loss, 2 income, 3 expenses, 4 prior year income. The tab view is WPF: compiled here, never run.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using HomePageInsights.Model;
using HomePageInsights.View;

namespace HomePageInsights.Model
{
    public class InsightsRepository
    {
        public static readonly InsightsRepository Instance = new InsightsRepository();

        public readonly Dictionary<int, Widget> Widgets = new Dictionary<int, Widget>
        {
            { 1, new Widget { Title = "Profit and loss" } },
            { 2, new Widget { Title = "Income" } },
            { 3, new Widget { Title = "Expenses" } },
            { 4, new Widget { Title = "Prior year income" } }
        };

        public static bool HasPermission { get; private set; }

        public static bool IsLeftNavVisible { get; private set; }

        public static bool IsCoFileOpen { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public static void SetPermissionsFlag(bool permissionFlag)
        {
            HasPermission = permissionFlag;
        }

        public static void SetLeftNavStatus(bool isVisible)
        {
            IsLeftNavVisible = isVisible;
        }

        public static void CoFileOpen()
        {
            IsCoFileOpen = true;
        }

        // Without force, only the widgets that are dirty or were never loaded are refreshed.
        public void RefreshAllWidgets(bool force)
        {
            foreach (Widget widget in Widgets.Values)
            {
                if (force || widget.IsDirty || widget.RefreshCount == 0)
                {
                    Refresh(widget);
                }
            }
        }

        public void RefreshDirtyWidgets()
        {
            foreach (Widget widget in Widgets.Values)
            {
                if (widget.IsDirty)
                {
                    Refresh(widget);
                }
            }
        }

        public void MarkWidgetDirty(int widgetId)
        {
            Widget widget;
            if (!Widgets.TryGetValue(widgetId, out widget))
            {
                throw new KeyNotFoundException("No insights widget has the id " + widgetId + ".");
            }
            widget.IsDirty = true;
        }

        public void CoFileClose()
        {
            IsCoFileOpen = false;
            foreach (Widget widget in Widgets.Values)
            {
                widget.IsDirty = false;
                widget.RefreshCount = 0;
            }
        }

        public void UpdateWpfDimensions(int width, int height)
        {
            Width = width;
            Height = height;
        }

        private static void Refresh(Widget widget)
        {
            if (HasPermission)
            {
                widget.IsDirty = false;
                widget.RefreshCount++;
            }
        }
    }

    public class Widget
    {
        public string Title { get; set; }

        public bool IsDirty { get; set; }

        public int RefreshCount { get; set; }
    }
}

namespace HomePageInsights.ViewModel
{
    public static class InsightsViewModelFactory
    {
        private static InsightsTabView insightsTabView;

        public static InsightsTabView GetInsightsTabView()
        {
            return insightsTabView ?? (insightsTabView = new InsightsTabView());
        }
    }
}

namespace HomePageInsights.View
{
    public class InsightsTabView : UserControl
    {
        public InsightsTabView()
        {
            Content = new ItemsControl { ItemsSource = InsightsRepository.Instance.Widgets.Values, DisplayMemberPath = "Title" };
        }

        // The user picks a PDF printer in the print dialog.
        public void PrintAsPdf()
        {
            PrintDialog printDialog = new PrintDialog();
            if (printDialog.ShowDialog() == true)
            {
                printDialog.PrintVisual(this, "Insights");
            }
        }

        public void DoPreview()
        {
            Rectangle page = new Rectangle { Width = ActualWidth, Height = ActualHeight, Fill = new VisualBrush(this) };
            new Window { Title = "Insights preview", Content = page, SizeToContent = SizeToContent.WidthAndHeight }.ShowDialog();
        }
    }
}
