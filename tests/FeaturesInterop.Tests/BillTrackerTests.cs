/*
 * Feeds the bill tracker entry points on Module1 with XML strings and wrapped income transactions,
 * then checks the expense tracker singleton and the WPFEntityLoaderBT cache. The first test
 * installs a new loader before any entity call, so the cache starts empty and its change events
 * can be counted. Vendor names start from one XML list and are then edited with mode 0 add, 1
 * rename and 2 delete. The second test sets the loader to null and expects every entity call to
 * return quietly and leave it null.
 */
using System.Linq;
using QBExpenseTracker.ViewModel;
using QBMoneyBar.Model;
using WPFTransactionsCommon.DataAccess;
using Xunit;

public unsafe class BillTrackerTests
{
    private readonly BillTrackerViewModel* viewModel = Host.New<BillTrackerViewModel>();

    [Fact]
    public void VendorsMoneyBarAndCacheFollowTheHost()
    {
        Module1.BillTrackerViewModelSetMoneyBarXML(viewModel, NativeHost.NewString("<Bills Open=\"2\" />"));
        // Assigns a fresh loader into the factory and keeps the same reference, so the asserts
        // read the cache the calls fill.
        WPFEntityLoader loader = WPFEntityLoaderFactory.WPFEntityLoaderBT = new WPFEntityLoader();
        int changes = 0;
        loader.CacheListChanged += (sender, e) => changes++;
        Module1.BillTrackerViewModelSetAllVendorNameXML(viewModel, NativeHost.NewString("<Vendors><Vendor Name=\"Acme\" /><Vendor Name=\"Bolt\" /></Vendors>"));
        // Starting from Acme and Bolt, adding Cara, renaming Acme to Acme Ltd and deleting Bolt
        // gives Acme Ltd, Cara.
        Module1.BillTrackerViewModelAddUpdateDeleteVendorName(viewModel, NativeHost.NewString("<Vendor Name=\"Cara\" />"), 0);
        Module1.BillTrackerViewModelAddUpdateDeleteVendorName(viewModel, NativeHost.NewString("<Vendor Name=\"Acme Ltd\" OldName=\"Acme\" />"), 1);
        Module1.BillTrackerViewModelAddUpdateDeleteVendorName(viewModel, NativeHost.NewString("<Vendor Name=\"Bolt\" />"), 2);
        Module1.BillTrackerViewModelAddNewXMLEntity(viewModel, NativeHost.NewString("<Txn TxnID=\"5\" TxnType=\"Bill\" Name=\"Acme\" Amount=\"120.50\" />"));
        // Same TxnID 5, so the amount 120.50 is replaced and the expected line reads 99.00.
        Module1.BillTrackerViewModelUpdateXMLEntity(viewModel, NativeHost.NewString("<Txn TxnID=\"5\" TxnType=\"Bill\" Name=\"Acme\" Amount=\"99.00\" />"));
        Module1.BillTrackerViewModelAddNewTxnEntity(viewModel, NativeHost.NewTransactionWrapper(new QBAllIncomeTransactionEntity { TxnID = 6, Name = "Bolt" }));
        // Matched by TxnID 6, so Bolt becomes Bolt Inc. This entity carries no amount and appears
        // as 0 in the expected line.
        Module1.BillTrackerViewModelUpdateTxnEntity(viewModel, NativeHost.NewTransactionWrapper(new QBAllIncomeTransactionEntity { TxnID = 6, Name = "Bolt Inc" }));
        Module1.BillTrackerViewModelAddNewTxnEntity(viewModel, NativeHost.NewTransactionWrapper(new QBAllIncomeTransactionEntity { TxnID = 7, Name = "Cara" }));
        // Deleting TxnID 7 removes Cara's transaction and leaves entries 5 and 6.
        Module1.BillTrackerViewModelDeleteTxnEntity(viewModel, 7);
        Module1.BillTrackerViewModelDeleteTxnCompleted(viewModel);
        Module1.BillTrackerViewModelRefreshCacheList(viewModel);

        Assert.Equal("<Bills Open=\"2\" />", QBExpenseTrackerViewModal.Instance.MoneyBarXML);
        Assert.Equal(new[] { "Acme Ltd", "Cara" }, QBExpenseTrackerViewModal.Instance.VendorNames);
        Assert.Equal(new[] { "5 Acme 99.00", "6 Bolt Inc 0" }, loader.CacheList.Select(entity => entity.TxnID + " " + entity.Name + " " + entity.Amount));
        // Of the eight cache calls, the test expects exactly two CacheListChanged events.
        Assert.Equal(2, changes);
    }

    [Fact]
    public void EntityCallsDoNothingBeforeTheTrackerHasALoader()
    {
        // With no loader, every call below is expected to return without throwing.
        WPFEntityLoaderFactory.WPFEntityLoaderBT = null;
        Module1.BillTrackerViewModelAddNewTxnEntity(viewModel, NativeHost.NewTransactionWrapper(new QBAllIncomeTransactionEntity { TxnID = 1 }));
        Module1.BillTrackerViewModelUpdateTxnEntity(viewModel, NativeHost.NewTransactionWrapper(new QBAllIncomeTransactionEntity { TxnID = 1 }));
        Module1.BillTrackerViewModelAddNewXMLEntity(viewModel, NativeHost.NewString("<Txn TxnID=\"1\" />"));
        Module1.BillTrackerViewModelUpdateXMLEntity(viewModel, NativeHost.NewString("<Txn TxnID=\"1\" />"));
        Module1.BillTrackerViewModelDeleteTxnEntity(viewModel, 1);
        Module1.BillTrackerViewModelDeleteTxnCompleted(viewModel);
        Module1.BillTrackerViewModelRefreshCacheList(viewModel);
        // None of the calls created a loader on its own.
        Assert.Null(WPFEntityLoaderFactory.WPFEntityLoaderBT);
    }
}
