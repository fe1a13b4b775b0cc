// Stand-in for DocCenterUI.dll, the doc center: its shared state, its view model, the documents
// it lists and its recommendation. The view is WPF: compiled here, never run.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DocCenterUI.ViewModel;

namespace DocCenterUI.ViewModel
{
    public class DocCenterCommonState
    {
        public static readonly DocCenterCommonState Instance = new DocCenterCommonState();

        public bool IsRecommendationEnabled { get; set; }
        public string ShowWindow { get; set; }
        public string IsSignInVisible { get; set; }
        public string MigrationStatusBarText { get; set; }
        public string MigrationCurrentFile { get; set; }
        public string MigrationProgressTotalFileCount { get; set; }
        public string MigrationFilesFailedCount { get; set; }
        public string MigrationProgressPercentageBytes { get; set; }
        public bool IsDocManActive { get; set; }
        public bool ShowOnlineAddAndScan { get; set; }
        public bool IsFilesMissingEnabled { get; set; }

        public void CleanUp()
        {
            IsRecommendationEnabled = false;
            ShowWindow = null;
            IsSignInVisible = null;
            MigrationStatusBarText = null;
            MigrationCurrentFile = null;
            MigrationProgressTotalFileCount = null;
            MigrationFilesFailedCount = null;
            MigrationProgressPercentageBytes = null;
            IsDocManActive = false;
            ShowOnlineAddAndScan = false;
            IsFilesMissingEnabled = false;
        }
    }

    public class DocCenterViewModel
    {
        public static readonly DocCenterViewModel Instance = new DocCenterViewModel();

        private string hapId;

        public string FTUBarTipsState { get; set; }

        // The view sets the help id of the element that has the focus.
        public void SetHapID(string id)
        {
            hapId = id;
        }

        public string GetHapID()
        {
            return hapId;
        }
    }

    public class DocItem
    {
        public string Description { get; set; }
        public string FileName { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string AddedBy { get; set; }
        public string Size { get; set; }
        public string Keywords { get; set; }
        public string Comments { get; set; }
        public string FileLink { get; set; }
        public string DateAttachedInSeconds { get; set; }
        public string ID { get; set; }
        public bool IsChecked { get; set; }
        public bool IsLocallyAttached { get; set; }
        public short EntityKind { get; set; }
        public short EntityType { get; set; }
        public int EntityIdent { get; set; }
        public string IPPRecordID { get; set; }
        public bool IsAttached { get; set; }
        public string AttachedTo { get; set; }
        public long SizeNumeric { get; set; }
        public string UpdateID { get; set; }
    }

    public class DocRecommendation
    {
    }
}

namespace DocCenterUI.View
{
    public class DocCenterView : UserControl
    {
        public DocCenterView()
        {
            Content = new TextBlock { Name = "FTUBarTips", Text = DocCenterViewModel.Instance.FTUBarTipsState, Focusable = true };
            AddHandler(Keyboard.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler((sender, e) =>
                DocCenterViewModel.Instance.SetHapID((e.NewFocus as FrameworkElement)?.Name)));
        }
    }
}
