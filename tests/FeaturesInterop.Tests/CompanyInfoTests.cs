/*
 * Checks the company info editor entry points. The validation and document status codes and the
 * three payroll strings reach the managed model and view model singletons. UnRegisterAll zeroes
 * the three callback globals. The window procedure answers the given message with zero. ctor_d
 * copies the parent window handle from its source window.
 */
using System;
using HBUI.Model;
using Xunit;

public unsafe class CompanyInfoTests
{
    [Fact]
    public void EditorTakesTheHostsValuesAndDropsItsCallbacks()
    {
        CompanyInfoEditViewModel* viewModel = Module1.CompanyInfoEditViewModel_CreateInstance(Host.New<CompanyInfoEditViewModel>());
        Module1.SetFieldValidationStatus(viewModel, 2);
        Module1.SetChangeDocumentStatus(viewModel, 1);
        // The three strings arrive in the order contact, title, phone, and are read back in that
        // order.
        Module1.SetTaxationAndPayrollData(viewModel, NativeHost.NewString("Ann Lee"), NativeHost.NewString("Payroll lead"), NativeHost.NewString("555-0100"));
        HBUI.ViewModel.CompanyInfoEditViewModel managed = HBUI.ViewModel.CompanyInfoEditViewModel.Instance;
        Assert.Equal(2, CompanyInfoEditModel.Instance.FieldValidationStatus);
        Assert.Equal(1, CompanyInfoEditModel.Instance.DocumentAttachedState);
        Assert.Equal(new[] { "Ann Lee", "Payroll lead", "555-0100" }, new[] { managed.PayrollContact, managed.PayrollTitle, managed.PayrollPhone });

        // Nonzero values make the zeroing by UnRegisterAll visible.
        Module1.g_SaveCompanyInfo = 11;
        Module1.g_HandleButtonPress = 12;
        Module1.g_ValidateDataChange = 13;
        Module1.UnRegisterAll();
        Assert.Equal(new[] { 0, 0, 0 }, new[] { Module1.g_SaveCompanyInfo, Module1.g_HandleButtonPress, Module1.g_ValidateDataChange });

        bool handled = false;
        // For handle 0x1F40 and message 0x0010, the procedure is expected to return IntPtr.Zero.
        Assert.Equal(IntPtr.Zero, Module1.CompanyInfoEditWindowProc((IntPtr)0x1F40, 0x0010, IntPtr.Zero, IntPtr.Zero, ref handled));

        CompanyInfoEditWindow* window = Host.New<CompanyInfoEditWindow>();
        *(int*)window = 0x1F40;
        // The window's first int slot holds its handle. ctor_d copies it into the new block, where
        // parent_get reads it.
        CompanyInfoEditWindow* copy = Module1.ctor_d(Host.New<CompanyInfoEditWindow>(), window);
        Assert.True(Module1.parent_get(copy) == (HWND__*)0x1F40);
    }
}
