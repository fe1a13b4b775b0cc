// Stand-in for QBPayments.dll, the payments service and its sign-in. No payments or sign-in
// service is reached: the sign-in is a plain state that signs in, links the payments account,
// signs out and resets. Login status codes: 0 signed out, 1 signed in, 2 signed in with the
// payments account linked. The invoice window is WPF: compiled here, never run.
using System.Windows;

namespace QBPayments
{
    public class QBPaymentsPreMFAScreen
    {
        public static readonly QBPaymentsPreMFAScreen Instance = new QBPaymentsPreMFAScreen();

        // The row the pre-MFA screen holds locked while it is open.
        public bool IsRowLocked { get; set; }

        public void ReleaseRowLockForPaymentsPreMFA()
        {
            IsRowLocked = false;
        }
    }
}

namespace QBPayments.InvoiceIntuit
{
    public class InvoiceIntuitMgr
    {
        public static readonly InvoiceIntuitMgr Instance = new InvoiceIntuitMgr();

        public void ShowInvoiceIntuitWindow()
        {
            new Window { Title = "Online invoices" }.ShowDialog();
        }
    }
}

namespace QBPayments.PaymentsIdentity
{
    public class PaymentsIdentityManager
    {
        public const int SignedOut = 0;
        public const int SignedIn = 1;
        public const int SignedInAndLinked = 2;

        private static PaymentsIdentityManager instance;

        public static PaymentsIdentityManager Instance
        {
            get { return instance ?? (instance = new PaymentsIdentityManager()); }
        }

        public bool IsSignedIn { get; private set; }

        public bool IsLinked { get; private set; }

        public bool IsRealmAccessCheckScheduled { get; private set; }

        public string LastTriggerPoint { get; private set; }

        public int ShouldShowLoginIcon()
        {
            return IsSignedIn ? 1 : 0;
        }

        public int GetLoginStatus()
        {
            return !IsSignedIn ? SignedOut : IsLinked ? SignedInAndLinked : SignedIn;
        }

        // The setup signs in and links the payments account.
        public void ShowPaymentsIdentitySetupWindow(string triggerPoint)
        {
            PaymentsSignIn(triggerPoint);
            LinkPaymentsAccount(triggerPoint);
        }

        public void PaymentsSignIn(string triggerPoint)
        {
            LastTriggerPoint = triggerPoint;
            IsSignedIn = true;
        }

        // An account is linked only while signed in.
        public void LinkPaymentsAccount(string triggerPoint)
        {
            LastTriggerPoint = triggerPoint;
            IsLinked = IsSignedIn;
        }

        public void ScheduleRealmAccessCheck()
        {
            IsRealmAccessCheckScheduled = true;
        }

        public void ClearPaymentsIdentityManagerInstance()
        {
            instance = null;
        }

        public void PaymentsIdentityReset()
        {
            IsSignedIn = false;
            IsLinked = false;
            IsRealmAccessCheckScheduled = false;
            LastTriggerPoint = null;
        }

        public void PaymentsSignOut(string triggerPoint)
        {
            LastTriggerPoint = triggerPoint;
            IsSignedIn = false;
        }

        public void PTQSignOut()
        {
            IsSignedIn = false;
        }

        // With the prompt, a user who is signed out signs in there.
        public bool SignInUsingPaymentsIdentity(bool showLoginPrompt)
        {
            if (showLoginPrompt)
            {
                IsSignedIn = true;
            }
            return IsSignedIn;
        }
    }
}
