/*
 * Walks the payments identity view model through sign in, account linking, sign out, PTQ sign out
 * and reset. The state is read back through the login status getters and
 * PaymentsIdentityManager.Instance. ClearInstance at the start gives the test a fresh manager, and
 * at the end the test checks that clearing replaces the instance. The second test expects
 * activation to be refused and migration validation to return 1.
 */
using InProductRegistration;
using QBPayments;
using QBPayments.PaymentsIdentity;
using Xunit;

public unsafe class PaymentsTests
{
    [Fact]
    public void SignInLinkSignOutAndResetShowInTheLoginStatus()
    {
        PaymentsIdentityViewModel* viewModel = Module1.PaymentsIdentityViewModelConstruct(Host.New<PaymentsIdentityViewModel>());
        Module1.PaymentsIdentityViewModelClearInstance(viewModel);
        PaymentsIdentityManager manager = PaymentsIdentityManager.Instance;
        // Before any sign in, the call with false is expected to return false.
        Assert.False(Module1.PaymentsIdentityViewModelSignInUsingPaymentsIdentity(viewModel, false));
        Module1.PaymentsIdentityViewModelSignIn(viewModel, NativeHost.NewString("HomePage"));
        // After signing in, both the login status and the login icon are expected to be 1.
        Assert.Equal(new[] { 1, 1 }, new[] { Module1.PaymentsIdentityViewModelGetLoginStatus(viewModel), Module1.PaymentsIdentityViewModelShouldShowLoginIcon(viewModel) });
        Module1.PaymentsIdentityViewModelLinkAccount(viewModel, NativeHost.NewString("Invoice"));
        Module1.PaymentsIdentityViewModelScheduleRealmAccessCheck(viewModel);
        // Linking and scheduling the realm check give SignedInAndLinked, record the trigger point
        // Invoice and set the scheduled flag.
        Assert.Equal(PaymentsIdentityManager.SignedInAndLinked, Module1.PaymentsIdentityViewModelGetLoginStatus(viewModel));
        Assert.Equal("Invoice", manager.LastTriggerPoint);
        Assert.True(manager.IsRealmAccessCheckScheduled);
        Module1.PaymentsIdentityViewModelSignOut(viewModel, NativeHost.NewString("Menu"));
        // Signing out sets both the status and the icon back to 0.
        Assert.Equal(new[] { 0, 0 }, new[] { Module1.PaymentsIdentityViewModelGetLoginStatus(viewModel), Module1.PaymentsIdentityViewModelShouldShowLoginIcon(viewModel) });
        Assert.True(Module1.PaymentsIdentityViewModelSignInUsingPaymentsIdentity(viewModel, true));
        Module1.PaymentsIdentityViewModelPTQSignOut(viewModel);
        Assert.Equal(PaymentsIdentityManager.SignedOut, Module1.PaymentsIdentityViewModelGetLoginStatus(viewModel));
        // Reset clears both the link and the scheduled realm check.
        Module1.PaymentsIdentityViewModelReset(viewModel);
        Assert.False(manager.IsLinked || manager.IsRealmAccessCheckScheduled);
        Module1.PaymentsIdentityViewModelClearInstance(viewModel);
        Assert.NotSame(manager, PaymentsIdentityManager.Instance);

        QBPaymentsPreMFAScreen.Instance.IsRowLocked = true;
        // A fresh EInvoiceViewModel block is enough for this call, which is expected to release
        // the managed row lock.
        Module1.EInvoiceViewModelReleaseRowLockForPaymentsPreMFA(Host.New<EInvoiceViewModel>());
        Assert.False(QBPaymentsPreMFAScreen.Instance.IsRowLocked);
    }

    [Fact]
    public void ActivationAndMigrationAreRefused()
    {
        Assert.Equal(RegistrationMgr.ActivationRefused, Module1.ProductRegistrationActivateProduct());
        Assert.Equal(1, Module1.ProductRegistrationValidateForMigration(NativeHost.NewString("1234-5678"), NativeHost.NewString("EOC1")));
    }
}
