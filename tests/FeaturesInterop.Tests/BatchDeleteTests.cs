/*
 * Drives the batch delete entry points on Module1 through a native view model pointer, then reads
 * the results back from managed singletons: QBBDTViewModel, QBExpenseTrackerViewModal, the
 * WPFEntityLoaderBDT cache and QBBDTDataRepository. Entity names arrive first as one XML list and
 * are then edited by NotifyAddUpdateDelete, where mode 0 adds, 1 renames through OldName and 2
 * deletes. The cache tests follow each add, update and delete into CacheList and count
 * CacheListChanged events. The window running flags and singletons are static, so the tests share
 * them.
 */
using System;
using System.Linq;
using BDTUI.Model;
using BDTUI.ViewModel;
using QBExpenseTracker.ViewModel;
using QBMoneyBar.Model;
using WPFTransactionsCommon.DataAccess;
using WPFTransactionsCommon.Model;
using Xunit;

public unsafe class BatchDeleteTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test gets its own native view
    /// model block from Host.New.
    /// </summary>
    private readonly BatchDeleteTransactionViewModel* viewModel = Host.New<BatchDeleteTransactionViewModel>();

    /// <summary>
    /// Wraps an income entity in a native transaction wrapper, the only entity type the cache
    /// accepts, as OnlyIncomeTransactionsAreCached shows.
    /// </summary>
    private static QBWPFTransactionWrapper* Income(long id, string name)
    {
        return NativeHost.NewTransactionWrapper(new QBAllIncomeTransactionEntity { TxnID = id, Name = name });
    }

    [Fact]
    public void NamesMoneyBarsAndPanelsReachTheViewModels()
    {
        QBBDTViewModel model = QBBDTViewModel.Instance;
        Module1.SetMoneyBarXML(viewModel, NativeHost.NewString("<MoneyBar Open=\"3\" />"));
        Module1.SetMoneyBarWPFXML(viewModel, NativeHost.NewString("<MoneyBar Overdue=\"1\" />"));
        Module1.SetAllEntityXML(viewModel, NativeHost.NewString("<Entities><Entity Type=\"2\" Name=\"Acme\" /><Entity Type=\"2\" Name=\"Bolt\" /><Entity Type=\"3\" Name=\"Cara\" /></Entities>"));
        // Type 2 starts as Acme, Bolt. Adding Dyne, renaming Acme to Acme Ltd and deleting Bolt
        // leaves Acme Ltd, Dyne, while type 3 keeps only Cara.
        Module1.NotifyAddUpdateDelete(viewModel, 2, NativeHost.NewString("<Entity Name=\"Dyne\" />"), 0);
        Module1.NotifyAddUpdateDelete(viewModel, 2, NativeHost.NewString("<Entity Name=\"Acme Ltd\" OldName=\"Acme\" />"), 1);
        Module1.NotifyAddUpdateDelete(viewModel, 2, NativeHost.NewString("<Entity Name=\"Bolt\" />"), 2);

        Assert.Equal("<MoneyBar Open=\"3\" />", model.MoneyBarXML);
        Assert.Equal("<MoneyBar Overdue=\"1\" />", QBExpenseTrackerViewModal.Instance.MoneyBarXML);
        Assert.Equal(new[] { "Acme Ltd", "Dyne" }, model.Names(2));
        Assert.Equal(new[] { "Cara" }, model.Names(3));

        // The panel flags are set on the managed model and read back through Module1, so these
        // checks run from managed to native.
        model.EstimatePanelClosed = true;
        model.SoPanelClosed = false;
        model.TimeAndExpensePanelClosed = true;
        Assert.True(Module1.IsEstimateUIPanelClosed(viewModel));
        Assert.False(Module1.IsSOUIPanelClosed(viewModel));
        Assert.True(Module1.IsTimeandExpenseUIPanelClosed(viewModel));

        // An entry added with true is expected to be gone from TimeAndExpenseList once the checked
        // notice has run.
        Module1.AddTimeAndExpenseTransactionEntity(viewModel, Income(8, "Hours"), true);
        Module1.NotifyTimeAndExpenseTxnChecked(viewModel);
        Assert.Empty(WPFEntityLoaderFactory.WPFEntityLoaderBDT.TimeAndExpenseList);
    }

    [Fact]
    public void TheCacheFollowsTheHostAndStartsAnewAfterTheNotice()
    {
        // The notice comes first so the loader the test subscribes to is the one the calls below
        // fill.
        Module1.NotifyForBatchDeleteTransaction(viewModel);
        WPFEntityLoader loader = WPFEntityLoaderFactory.WPFEntityLoaderBDT;
        int changes = 0;
        loader.CacheListChanged += (sender, e) => changes++;
        Module1.AddTransactionEntity(viewModel, Income(1, "Acme"));
        Module1.AddTransactionEntity(viewModel, Income(2, "Bolt"));
        // A null wrapper is expected to be ignored without an exception and adds nothing to the
        // cache.
        Module1.AddTransactionEntity(viewModel, null);
        // Matched by TxnID 1, so the entity's name changes in place instead of being added as a
        // second entry.
        Module1.UpdateTransactionEntity(viewModel, Income(1, "Acme Ltd"));
        Module1.DeleteTxnEntity(viewModel, 2);
        // With false the entry stays in TimeAndExpenseList and TimeAndExpenseComplete stays false,
        // as the asserts below expect.
        Module1.AddTimeAndExpenseTransactionEntity(viewModel, Income(3, "Hours"), false);
        Module1.RefreshTransactionEntityList(viewModel);

        Assert.Equal(new[] { "Acme Ltd" }, loader.CacheList.Select(entity => entity.Name));
        Assert.Equal(new[] { "Hours" }, loader.TimeAndExpenseList.Select(entity => entity.Name));
        Assert.False(loader.TimeAndExpenseComplete);
        // Six cache calls, counting the null add, produced exactly one CacheListChanged event in
        // this sequence.
        Assert.Equal(1, changes);

        // A second notice starts the cache over, so only Cara, added after it, is in the factory's
        // loader.
        Module1.NotifyForBatchDeleteTransaction(viewModel);
        Module1.AddTransactionEntity(viewModel, Income(4, "Cara"));
        Assert.Equal(new[] { "Cara" }, WPFEntityLoaderFactory.WPFEntityLoaderBDT.CacheList.Select(entity => entity.Name));
        Assert.Single(loader.CacheList);
    }

    [Fact]
    public void OnlyIncomeTransactionsAreCached()
    {
        QBWPFTransactionWrapper* other = NativeHost.NewTransactionWrapper(new WPFTransactionEntity { TxnID = 5 });
        // A plain WPFTransactionEntity is not an income entity and is expected to be refused with
        // InvalidCastException.
        Assert.Throws<InvalidCastException>(() => Module1.AddTransactionEntity(viewModel, other));
        Module1.QBWPFTransactionWrapper_ref_cleanup(other);
        // After QBWPFTransactionWrapper_ref_cleanup, the same pointer is expected to fail with
        // InvalidOperationException instead.
        Assert.Throws<InvalidOperationException>(() => Module1.AddTransactionEntity(viewModel, other));
    }

    [Fact]
    public void OptionsReachTheRepository()
    {
        QBBDTDataRepository repository = QBBDTDataRepository.Instance;
        int focusRequests = 0;
        repository.FocusOnMainGridRequested += (sender, e) => focusRequests++;
        // Filter 3 lands in BatchDeleteTxnFilter. ShowRestoreDeletedTxnDialog sets the static
        // QBBDTViewState.Restore. The focus call raises FocusOnMainGridRequested once.
        Module1.BDT_DefaultFilterOptionView(3);
        Module1.ShowRightClickSelectOption();
        Module1.UnLoadBillsOffUIData();
        Module1.ShowRestoreDeletedTxnDialog(true);
        Module1.SetFocusOnQuickBooksMainWindow();

        Assert.Equal(3, repository.BatchDeleteTxnFilter);
        Assert.True(repository.ShowRightClickSelect);
        Assert.False(repository.EnableBillsOnUI);
        Assert.True(QBBDTViewState.Restore);
        Assert.Equal(1, focusRequests);
    }

    [Fact]
    public void EachWindowKeepsItsOwnRunningFlag()
    {
        // Five windows get the pattern true, false, true, false, true and then its inverse. If two
        // getters shared a flag, one of the two array checks would fail. SetIsRunning pairs with
        // DocCenterIsWindowRunning.
        Module1.SetBDTISRunning(true);
        Module1.ExpenseTrackerWindowSetRunning(false);
        Module1.MergeVendorsWindowSetRunning(true);
        Module1.SetIsRunning(false);
        Module1.HomePageInsightsWindowSetRunning(true);
        Assert.Equal(new[] { true, false, true, false, true }, new[] { Module1.BDTIsWindowRunning(), Module1.ExpenseTrackerWindowIsRunning(),
            Module1.MergeVendorsWindowIsRunning(), Module1.DocCenterIsWindowRunning(), Module1.HomePageInsightsWindowIsRunning() });
        Module1.SetBDTISRunning(false);
        Module1.ExpenseTrackerWindowSetRunning(true);
        Module1.MergeVendorsWindowSetRunning(false);
        Module1.SetIsRunning(true);
        Module1.HomePageInsightsWindowSetRunning(false);
        Assert.Equal(new[] { false, true, false, true, false }, new[] { Module1.BDTIsWindowRunning(), Module1.ExpenseTrackerWindowIsRunning(),
            Module1.MergeVendorsWindowIsRunning(), Module1.DocCenterIsWindowRunning(), Module1.HomePageInsightsWindowIsRunning() });
    }
}
