// Stand-in for SetUp.dll, the setup of the features a subscription brings. The view is WPF:
// compiled here, never run.
using System;
using System.Windows;
using System.Windows.Controls;
using SetUp.ViewModel;
using SetUp.Windows;

namespace SetUp.ViewModel
{
    public class SubscriptionFeaturesManager
    {
        public static readonly SubscriptionFeaturesManager Instance = new SubscriptionFeaturesManager();

        public SubscriptionFeaturesSetup GetSubscriptionFeatureWindow(IntPtr parent)
        {
            return new SubscriptionFeaturesSetup(parent);
        }
    }

    public class SubscriptionFeaturesSetupViewModel
    {
        public bool IsAdvancedInventorySetupInProgress { get; set; }

        public bool IsAdvancedPricingSetupInProgress { get; set; }

        public event EventHandler CloseRequested;

        public void HandleClose(object sender)
        {
            IsAdvancedInventorySetupInProgress = false;
            IsAdvancedPricingSetupInProgress = false;
            CloseRequested?.Invoke(sender, EventArgs.Empty);
        }
    }
}

namespace SetUp.Windows
{
    public class SubscriptionFeaturesSetup : UserControl
    {
        public SubscriptionFeaturesSetup(IntPtr parent)
        {
            QBParent = parent;
            ViewModel = new SubscriptionFeaturesSetupViewModel();
            CheckBox inventory = new CheckBox { Content = "Set up advanced inventory" };
            inventory.Click += (sender, e) => ViewModel.IsAdvancedInventorySetupInProgress = inventory.IsChecked == true;
            CheckBox pricing = new CheckBox { Content = "Set up advanced pricing" };
            pricing.Click += (sender, e) => ViewModel.IsAdvancedPricingSetupInProgress = pricing.IsChecked == true;
            StackPanel panel = new StackPanel();
            panel.Children.Add(inventory);
            panel.Children.Add(pricing);
            Content = panel;
            ViewModel.CloseRequested += (sender, e) => Visibility = Visibility.Collapsed;
        }

        public IntPtr QBParent { get; private set; }

        public SubscriptionFeaturesSetupViewModel ViewModel { get; private set; }
    }
}
