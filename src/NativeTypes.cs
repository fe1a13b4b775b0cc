/*
 * Declares empty value types that represent the host's native C++ classes, so that Program and
 * Module1 can pass typed pointers to them. None has fields; each fixes only a byte size through
 * StructLayout Size. Program's New<T> reads that size with Marshal.SizeOf and allocates that many
 * bytes. DocCenterCommonState is 8 bytes and std.basic_string is 24; every other type is 4 bytes,
 * the width of one 32-bit pointer. The std namespace keeps the C++ names so the pointer types read
 * like their native counterparts.
 */
using System.Runtime.InteropServices;

// Native C++ classes of the host application that Module1 only reaches through pointers. Each has
// the size of the 32-bit native object; Module1 reads and writes its fields by offset.

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct BatchDeleteTransactionViewModel
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct BatchDeleteTransactionWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct BillTrackerViewModel
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CompanyInfoEditViewModel
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CompanyInfoEditViewModelEventWrapper
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CompanyInfoEditVMEventWrapper
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct CompanyInfoEditWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ConfigureFeaturesWindow
{
}

/// <summary>
/// Program writes the address of a DocCenterCommonStateWrapper into the first four of these eight
/// bytes; the other four it leaves unwritten.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DocCenterCommonState
{
}

/// <summary>
/// Program takes this from DocCenterCommonStateWrapper_DocCenterCommonState and binds it to the
/// shared managed state before storing its address.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DocCenterCommonStateWrapper
{
}

/// <summary>
/// In Program the first field holds the address of a DocItemCollection, which is where
/// DeleteDocItems starts.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DocCenterViewModel
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DocCenterViewModelEventsWrapper
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DocCenterViewModelEventWrapper
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DocCenterWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DocItem
{
}

/// <summary>
/// Program stores here the address of an 8-byte buffer: the int 1, then a DocItem pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DocItemCollection
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DocItemWrapper
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DocRecommendation
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DocRecommendationWrapper
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct EInvoiceViewModel
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ExpenseTrackerWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HomeBaseWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HomePageInsightsWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HWND__
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IAMHydration
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IFeaturesSync
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct InvoiceIntuitViewModel
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IPDFact
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IPNReconcileFormWindow
{
}

/// <summary>
/// Program passes it through IUSHelperConstruct before any other IUSHelper call.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IUSHelper
{
}

// Holds the GCHandle of the IUSIntegratorClass that IUSHelperGetIntegrator reads.
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IUSIntegratorHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct MergeVendorsWindow
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct PaymentsIdentityViewModel
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ProductRegistration
{
}

/// <summary>
/// Program writes the address of a QBBatchDeleteTransactionViewModelEventWrapper into the first
/// field before deleting this wrapper.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct QBBatchDeleteTransactionModelEventWrapper
{
}

/// <summary>
/// The first field holds the GCHandle value that Program reads back after init.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct QBBatchDeleteTransactionViewModelEventWrapper
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct QBDTAppShellEnvironmentConfig
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct QBExpenseTrackerModelEventWrapper
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct QBExpenseTrackerViewModelEventWrapper
{
}

/// <summary>
/// Program gets these from NativeHost.NewTransactionWrapper, each around one transaction entity.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct QBWPFTransactionWrapper
{
}

namespace std
{
    // A 32-bit std::string: a 16-byte buffer (the text inline, or a pointer to it), size at 16,
    // capacity at 20.
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct basic_string
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct kk
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct kl
    {
    }
}
