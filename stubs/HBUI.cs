// Stand-in for HBUI.dll, the home base and the company information editor. The views are WPF:
// compiled here, never run.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using HBUI.ViewModel;

namespace HBUI.Model
{
    public class CompanyInfoEditModel
    {
        public static readonly CompanyInfoEditModel Instance = new CompanyInfoEditModel();

        public int FieldValidationStatus { get; set; }

        public int DocumentAttachedState { get; set; }
    }
}

namespace HBUI.ViewModel
{
    public class CompanyInfoEditViewModel
    {
        public static readonly CompanyInfoEditViewModel Instance = new CompanyInfoEditViewModel();

        public string PayrollContact { get; private set; }

        public string PayrollTitle { get; private set; }

        public string PayrollPhone { get; private set; }

        public void SetPayrollData(string contact, string title, string phone)
        {
            PayrollContact = contact;
            PayrollTitle = title;
            PayrollPhone = phone;
        }
    }

    public class HomeBaseViewModel
    {
        public static readonly HomeBaseViewModel Instance = new HomeBaseViewModel();

        public string CompanyInfo { get; private set; }

        public void SetCompanyInfo(string text)
        {
            CompanyInfo = text;
        }

        public void Cleanup()
        {
            CompanyInfo = null;
        }
    }
}

namespace HBUI.View
{
    public class HomeBaseView : UserControl
    {
        private readonly TextBlock registration = new TextBlock();
        private readonly ObservableCollection<string> refreshedServices = new ObservableCollection<string>();

        public HomeBaseView()
        {
            StackPanel panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = HomeBaseViewModel.Instance.CompanyInfo });
            panel.Children.Add(registration);
            panel.Children.Add(new ListBox { ItemsSource = refreshedServices });
            Content = panel;
        }

        public void Cleanup()
        {
            Content = null;
        }

        public void SetRegistrationStatus()
        {
            registration.Text = "Registration status changed.";
        }

        public void RefreshAppStatus(string serviceId)
        {
            refreshedServices.Remove(serviceId);
            refreshedServices.Add(serviceId);
        }
    }

    public class CompanyInfoEditView : UserControl
    {
        public CompanyInfoEditView()
        {
            CompanyInfoEditViewModel viewModel = CompanyInfoEditViewModel.Instance;
            StackPanel panel = new StackPanel();
            panel.Children.Add(new TextBox { Text = viewModel.PayrollContact });
            panel.Children.Add(new TextBox { Text = viewModel.PayrollTitle });
            panel.Children.Add(new TextBox { Text = viewModel.PayrollPhone });
            Content = panel;
        }
    }
}
