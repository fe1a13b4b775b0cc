/*
 * Drives the managed side the way the host would, one scenario per method, run once each in the
 * order Main lists them. Each scenario allocates objects of native size with Module1.@new. It
 * fills them through setter entry points, or links them by writing one pointer into an object's
 * first four bytes. Then it prints what the managed singletons, entity loaders or NativeHost
 * report afterwards. Pointers are cast to int for those writes, so the code assumes a 32-bit
 * process. State kept in static instances such as QBBDTViewModel.Instance or the entity loaders
 * stays for the rest of the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using BDTUI.Model;
using BDTUI.ViewModel;
using HBServiceEngine;
using HomePageInsights.Model;
using IUSIntegrator;
using IUSWrapper;
using ManagedCommon.Utils;
using QBExpenseTracker.ViewModel;
using QBMoneyBar.Model;
using QBPayments;
using QBPayments.PaymentsIdentity;
using WPFTransactionsCommon.DataAccess;
using ManagedCommonState = DocCenterUI.ViewModel.DocCenterCommonState;
using ManagedDocCenter = DocCenterUI.ViewModel.DocCenterViewModel;
using ManagedDocItem = DocCenterUI.ViewModel.DocItem;

// Plays the host application: builds its native objects in the stand-in heap, calls the entry
// points of Module1 as the host does, and prints a line of what the managed side then holds.
internal static unsafe class Program
{
    /// <summary>
    /// Lets each call site pass a C# literal where an entry point wants a char* string; the result
    /// comes from NativeHost.NewString.
    /// </summary>
    private static char* Text(string text)
    {
        return NativeHost.NewString(text);
    }

    /// <summary>
    /// The byte count is the StructLayout Size of T read through Marshal.SizeOf: for example 8 for
    /// DocCenterCommonState and 4 for a one-pointer type such as DocItem.
    /// </summary>
    private static T* New<T>() where T : unmanaged
    {
        return (T*)Module1.@new((uint)Marshal.SizeOf(typeof(T)));
    }

    /// <summary>
    /// Formats a sequence for the console as "[a, b, c]"; an empty sequence prints "[]".
    /// </summary>
    private static string Join<T>(IEnumerable<T> items)
    {
        return "[" + string.Join(", ", items) + "]";
    }

    /// <summary>
    /// Wraps a new income entity with only TxnID and Name set; BatchDelete and BillTracker use it
    /// to pass transactions by id and name.
    /// </summary>
    private static QBWPFTransactionWrapper* Income(long id, string name)
    {
        return NativeHost.NewTransactionWrapper(new QBAllIncomeTransactionEntity { TxnID = id, Name = name });
    }

    /// <summary>
    /// FeaturesSync blocks in GetContext until a request reaches its listener, so Licence starts
    /// only after that request has arrived.
    /// </summary>
    private static void Main()
    {
        BatchDelete();
        EventSinks();
        CompanyInfo();
        DocCenter();
        Payments();
        BillTracker();
        HomeBase();
        FeaturesSync();
        Licence();
    }

    private static void BatchDelete()
    {
        BatchDeleteTransactionViewModel* viewModel = New<BatchDeleteTransactionViewModel>();
        Module1.SetMoneyBarXML(viewModel, Text("<MoneyBar Open=\"4\" />"));
        // Both entities are type 1, as are the three notices below, so every change lands in the
        // list that Names(1) prints.
        Module1.SetAllEntityXML(viewModel, Text("<Entities><Entity Type=\"1\" Name=\"Harbor Foods\" /><Entity Type=\"1\" Name=\"Pine Hardware\" /></Entities>"));
        // The last argument is the operation, 0, 1 and 2 in turn: a new name, a name carrying
        // OldName, and a name already in the list, so the printed customers show the effect of
        // each.
        Module1.NotifyAddUpdateDelete(viewModel, 1, Text("<Entity Name=\"Lake Cafe\" />"), 0);
        Module1.NotifyAddUpdateDelete(viewModel, 1, Text("<Entity Name=\"Harbor Foods Inc\" OldName=\"Harbor Foods\" />"), 1);
        Module1.NotifyAddUpdateDelete(viewModel, 1, Text("<Entity Name=\"Pine Hardware\" />"), 2);
        Console.WriteLine("batch delete data: money bar {0}, customers {1}, estimates panel closed {2}", QBBDTViewModel.Instance.MoneyBarXML,
            Join(QBBDTViewModel.Instance.Names(1)), Module1.IsEstimateUIPanelClosed(viewModel));

        // Id 102 is added and then updated, and 103 is added and then deleted by id, so the cache
        // print shows what each of the update and delete calls did to the loader's list.
        Module1.AddTransactionEntity(viewModel, Income(101, "Harbor Foods Inc"));
        Module1.AddTransactionEntity(viewModel, Income(102, "Lake Cafe"));
        Module1.UpdateTransactionEntity(viewModel, Income(102, "Lake Cafe West"));
        Module1.AddTransactionEntity(viewModel, Income(103, "Pine Hardware"));
        Module1.DeleteTxnEntity(viewModel, 103);
        // Goes through the time-and-expense entry point with true; the second print lists this
        // entity from TimeAndExpenseList rather than CacheList.
        Module1.AddTimeAndExpenseTransactionEntity(viewModel, Income(104, "Consulting hours"), true);
        // WPFEntityLoaderBDT is the same loader that QBBDTView binds its main grid to.
        WPFEntityLoader loader = WPFEntityLoaderFactory.WPFEntityLoaderBDT;
        Console.WriteLine("batch delete cache: {0}, time and expense {1}", Join(loader.CacheList.Select(entity => entity.TxnID + " " + entity.Name)),
            Join(loader.TimeAndExpenseList.Select(entity => entity.Name)));
        Module1.NotifyForBatchDeleteTransaction(viewModel);

        // These option calls take no view model; the print reads their results back from the
        // QBBDTDataRepository singleton, QBBDTViewState and BDTIsWindowRunning.
        Module1.BDT_DefaultFilterOptionView(2);
        Module1.ShowRightClickSelectOption();
        Module1.UnLoadBillsOffUIData();
        Module1.ShowRestoreDeletedTxnDialog(true);
        Module1.SetBDTISRunning(true);
        QBBDTDataRepository repository = QBBDTDataRepository.Instance;
        Console.WriteLine("batch delete options: filter {0}, right-click select {1}, bills on UI {2}, restore {3}, running {4}", repository.BatchDeleteTxnFilter,
            repository.ShowRightClickSelect, repository.EnableBillsOnUI, QBBDTViewState.Restore, Module1.BDTIsWindowRunning());
    }

    private static void EventSinks()
    {
        QBBatchDeleteTransactionViewModelEventWrapper* inner = New<QBBatchDeleteTransactionViewModelEventWrapper>();
        // ref_init runs before init, and init receives the managed sink that the wrapper is to
        // hold.
        Module1.QBBatchDeleteTransactionViewModelEventWrapper_ref_init(inner);
        Module1.QBBatchDeleteTransactionViewModelEventWrapper_init(inner, new QBBatchDeleteTransactionViewModelEvent());
        // The wrapper's first four bytes are read back as a GCHandle value. The print then names
        // the type of the object that init stored there. GCHandle.FromIntPtr throws if that slot
        // holds no valid handle.
        object held = GCHandle.FromIntPtr((IntPtr)(*(int*)inner)).Target;
        QBBatchDeleteTransactionModelEventWrapper* outer = New<QBBatchDeleteTransactionModelEventWrapper>();
        *(int*)outer = (int)inner;
        // The line above stored the inner wrapper's address in the outer wrapper's first field.
        // The print therefore checks that deleting the outer wrapper also leaves the inner one no
        // longer live.
        Module1.__delete_d(outer);
        // The alloc call takes the fresh block and returns the wrapper pointer that the assign and
        // delete calls below both use.
        QBExpenseTrackerViewModelEventWrapper* expense = Module1.ExpenseTrackerEventHandleAlloc(New<QBExpenseTrackerViewModelEventWrapper>());
        Module1.ExpenseTrackerEventHandleAssign(expense, new QBExpenseTrackerViewModelEvent());
        Module1.QBExpenseTrackerViewModelEventWrapperDelete(expense, 1);
        Console.WriteLine("event sinks: batch delete wrapper held {0}, released with its outer wrapper {1}; expense tracker wrapper deleted {2}",
            held.GetType().Name, !NativeHost.IsLive(inner), !NativeHost.IsLive(expense));
    }

    private static void CompanyInfo()
    {
        // Statuses 1 and 2 are read back from CompanyInfoEditModel as FieldValidationStatus and
        // DocumentAttachedState.
        CompanyInfoEditViewModel* viewModel = New<CompanyInfoEditViewModel>();
        Module1.SetFieldValidationStatus(viewModel, 1);
        Module1.SetChangeDocumentStatus(viewModel, 2);
        Module1.SetTaxationAndPayrollData(viewModel, Text("Rita Gomez"), Text("Office manager"), Text("555-0142"));
        // UnRegisterAll runs before the print, so the line shows the values that are still held
        // after it.
        Module1.UnRegisterAll();
        HBUI.ViewModel.CompanyInfoEditViewModel managed = HBUI.ViewModel.CompanyInfoEditViewModel.Instance;
        Console.WriteLine("company info: validation {0}, document state {1}, payroll {2} / {3} / {4}", HBUI.Model.CompanyInfoEditModel.Instance.FieldValidationStatus,
            HBUI.Model.CompanyInfoEditModel.Instance.DocumentAttachedState, managed.PayrollContact, managed.PayrollTitle, managed.PayrollPhone);
    }

    private static void DocCenter()
    {
        // The state is 8 bytes. Only its first four are written here, with the address of a
        // wrapper bound to ManagedCommonState.Instance. The three setters below are then checked
        // by reading that singleton.
        DocCenterCommonState* state = New<DocCenterCommonState>();
        DocCenterCommonStateWrapper* wrapper = Module1.DocCenterCommonStateWrapper_DocCenterCommonState(New<DocCenterCommonStateWrapper>());
        Module1.DocCenterCommonStateWrapper_DocCenterCommonStateWrapper_InitWithAObject(wrapper, ManagedCommonState.Instance);
        *(int*)state = (int)wrapper;
        Module1.SetShowWindow(state, Text("Inbox"));
        Module1.SetMigrationCurrentFile(state, Text("receipt-0312.pdf"));
        Module1.SetIsDocManActive(state, true);
        Console.WriteLine("doc center state: window {0}, migrating {1}, doc manager active {2}", ManagedCommonState.Instance.ShowWindow,
            ManagedCommonState.Instance.MigrationCurrentFile, ManagedCommonState.Instance.IsDocManActive);
        // Runs after the print, so the values shown were read before this teardown call.
        Module1.DocCenterCommonState_BeforeDestruct(state);

        // The same value is passed as the message id to the window proc below; the first
        // DocCenterWindow_Proc call only matches HapIdMessage because both use 0xC0DE.
        NativeHost.HapIdMessage = 0xC0DE;
        ManagedDocCenter.Instance.SetHapID("HAP_DOCCENTER_INBOX");
        // 64 bytes hold 32 UTF-16 chars. "HAP_DOCCENTER_INBOX" needs 19 plus a terminator, and new
        // string(char*) reads up to the first null char.
        char* buffer = (char*)Module1.@new(64);
        bool handled = false;
        Module1.SetIsRunning(true);
        Module1.DocCenterWindow_Proc(IntPtr.Zero, 0xC0DE, IntPtr.Zero, (IntPtr)buffer, ref handled);
        // After message 2 the print reads DocCenterIsWindowRunning and
        // NativeHost.DocFormClosedCount, which was set true by SetIsRunning before the messages.
        Module1.DocCenterWindow_Proc(IntPtr.Zero, 2, IntPtr.Zero, IntPtr.Zero, ref handled);
        Console.WriteLine("doc center window: HapID {0}, running after close {1}, closed forms {2}", new string(buffer),
            Module1.DocCenterIsWindowRunning(), NativeHost.DocFormClosedCount);

        ManagedDocItem managed = new ManagedDocItem();
        // Builds the chain from managed DocItem to DocItemWrapper to native DocItem, so the native
        // setters below can be checked on the managed object's properties.
        DocItemWrapper* itemWrapper = Module1.DocItemWrapper_ref_init(New<DocItemWrapper>());
        Module1.DocItemWrapper_DocItemWrapper_initWithAObject(itemWrapper, managed);
        DocItem* item = Module1.DocItem_DocItem(New<DocItem>(), itemWrapper);
        Module1.SetFileName(item, Text("receipt-0312.pdf"));
        Module1.SetAddedBy(item, Text("Rita"));
        Module1.SetSizeNumeric(item, 48213);
        Module1.SetIsAttached(item, true);
        // An 8-byte buffer holding the int 1 at offset 0 and the item's address at offset 4. The
        // collection's first field points at it, and the view model's first field points at the
        // collection.
        int* items = (int*)Module1.@new(8);
        items[0] = 1;
        items[1] = (int)item;
        DocItemCollection* collection = New<DocItemCollection>();
        *(int*)collection = (int)items;
        DocCenterViewModel* viewModel = New<DocCenterViewModel>();
        *(int*)viewModel = (int)collection;
        // Write, not WriteLine: the line is finished after DeleteDocItems, and shows whether the
        // item is still live.
        Console.Write("doc items: {0} added by {1}, {2} bytes, attached {3}", managed.FileName, managed.AddedBy, Module1.SizeNumeric(item), Module1.IsAttached(item));
        Module1.DeleteDocItems(viewModel);
        Console.WriteLine("; after DeleteDocItems item freed {0}", !NativeHost.IsLive(item));
    }

    private static void Payments()
    {
        PaymentsIdentityViewModel* viewModel = New<PaymentsIdentityViewModel>();
        Module1.PaymentsIdentityViewModelSignIn(viewModel, Text("ReceivePayments"));
        Module1.PaymentsIdentityViewModelLinkAccount(viewModel, Text("ReceivePayments"));
        // Captures the status between linking and signing out; the print then reads it again after
        // SignOut for comparison.
        int linked = Module1.PaymentsIdentityViewModelGetLoginStatus(viewModel);
        Module1.PaymentsIdentityViewModelSignOut(viewModel, Text("FileMenu"));
        // Set true beforehand, so the print shows whether the release call cleared it.
        QBPaymentsPreMFAScreen.Instance.IsRowLocked = true;
        Module1.EInvoiceViewModelReleaseRowLockForPaymentsPreMFA(New<EInvoiceViewModel>());
        Console.WriteLine("payments: status after link {0}, after sign out {1} (from {2}), pre-MFA row locked {3}", linked,
            Module1.PaymentsIdentityViewModelGetLoginStatus(viewModel), PaymentsIdentityManager.Instance.LastTriggerPoint, QBPaymentsPreMFAScreen.Instance.IsRowLocked);
    }

    private static void BillTracker()
    {
        BillTrackerViewModel* viewModel = New<BillTrackerViewModel>();
        Module1.BillTrackerViewModelSetMoneyBarXML(viewModel, Text("<Bills Overdue=\"1\" />"));
        Module1.BillTrackerViewModelSetAllVendorNameXML(viewModel, Text("<Vendors><Vendor Name=\"City Power\" /><Vendor Name=\"Paper Co\" /></Vendors>"));
        // Operation 0 with a name not in the vendor list set just above.
        Module1.BillTrackerViewModelAddUpdateDeleteVendorName(viewModel, Text("<Vendor Name=\"Water Works\" />"), 0);
        // Txn 201 arrives as XML; 202 arrives as a wrapped entity and is then deleted by id, and
        // the cache print lists name and amount of each entry left in WPFEntityLoaderBT.
        Module1.BillTrackerViewModelAddNewXMLEntity(viewModel, Text("<Txn TxnID=\"201\" TxnType=\"Bill\" Name=\"City Power\" Amount=\"86.40\" />"));
        Module1.BillTrackerViewModelAddNewTxnEntity(viewModel, Income(202, "Paper Co"));
        Module1.BillTrackerViewModelDeleteTxnEntity(viewModel, 202);
        Console.WriteLine("bill tracker: money bar {0}, vendors {1}, cache {2}", QBExpenseTrackerViewModal.Instance.MoneyBarXML,
            Join(QBExpenseTrackerViewModal.Instance.VendorNames), Join(WPFEntityLoaderFactory.WPFEntityLoaderBT.CacheList.Select(entity => entity.Name + " " + entity.Amount)));
    }

    private static void HomeBase()
    {
        // All three arguments are built as std::string objects by NativeHost, unlike the char*
        // strings used elsewhere.
        Module1.HomeBaseWindowLoadServiceAndLaunch(NativeHost.NewStdString("Time tracking"), NativeHost.NewStdString("svc-time-tracking-2024"), NativeHost.NewStdString("3"));
        // Single throws unless exactly one service is loaded, so this also checks that one call
        // yields one entry.
        LoadedService service = QBServiceManager.Instance.Services.Values.Single();
        Console.WriteLine("home base services: loaded {0} ({1}, subtype {2}), launched {3} time(s)", service.Name, service.Id, service.SubtypeId, service.LaunchCount);
        // Unloads only after the print has read the service.
        Module1.HomeBaseWindowUnloadServices();

        Module1.HomePageInsightsWindowCoFileOpened();
        Module1.HomePageInsightsWindowHomePageLoad(false, true);
        // Widget 3 is marked dirty before the refresh, and the print lists each widget's title
        // with its refresh count.
        Module1.HomePageInsightsWindowMarkWidgetDirty(3);
        Module1.HomePageInsightsWindowRefreshDirtyWidgets(true);
        // Read back as InsightsRepository Width and Height: 1024x640.
        Module1.HomePageInsightsWindowHomePageResized(1024, 640);
        Console.WriteLine("home page insights: refreshes {0}, size {1}x{2}, file open {3}",
            Join(InsightsRepository.Instance.Widgets.Values.Select(widget => widget.Title + " " + widget.RefreshCount)),
            InsightsRepository.Instance.Width, InsightsRepository.Instance.Height, InsightsRepository.IsCoFileOpen);
    }

    private static void FeaturesSync()
    {
        // Port 0 makes the OS choose a free loopback port. The probe is stopped before
        // HttpListener binds the same port under the "/sync/" prefix.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/sync/";
        probe.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        // The URL, the body "plan=Plus&users=5" and "60" are handed over; GetContext below blocks
        // until one request arrives at this prefix.
        Module1.IFeaturesSyncSetHttpWebRequestParams(Text(url), Text("plan=Plus&users=5"), Text("60"));
        HttpListenerContext context = listener.GetContext();
        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
        // Closing the response sends the reply; resources are freed only afterwards.
        context.Response.Close();
        Module1.IFeaturesSyncFreeAllResources();
        listener.Close();
        // Method, URL and body were all captured from the request before the listener closed.
        Console.WriteLine("features sync: {0} {1} received {2}", context.Request.HttpMethod, url, body);
    }

    private static void Licence()
    {
        Console.WriteLine("registration: activation returns {0}, migration validation returns {1}", Module1.ProductRegistrationActivateProduct(),
            Module1.ProductRegistrationValidateForMigration(Text("4821-0937-5512-604"), Text("EOC-7")));

        // The connection string and multi-user flag are set before the notify call, so the status
        // it hands over can carry them.
        NativeHost.ConnectionString = "Data Source=Harbor Foods.QBW";
        ProxyToQb.MultiUserMode = false;
        Module1.IPDFactInvokeNotifyQBStatus(true, true, false, false, false);
        // The facts engine is loaded by path from the directory of Module1's assembly. Its static
        // LastStatus field is read by reflection, and the cast assumes it holds a
        // Dictionary<string, string>.
        string engine = Path.Combine(Path.GetDirectoryName(typeof(Module1).Assembly.Location), IPDFactConstants.AssemblyName);
        Dictionary<string, string> status = (Dictionary<string, string>)Assembly.LoadFile(engine).GetType(IPDFactConstants.TypeName).GetField("LastStatus").GetValue(null);
        Console.WriteLine("IPD facts: {0}", Join(status.Select(pair => pair.Key + "=" + pair.Value)));

        // A fresh realm first, so the Single below sees only the tax identifier that this update
        // adds; Single throws on zero or several.
        RealmServer.CompanyRealm = new IRealm();
        Module1.IUSHelperUpdateEINToRealm(Module1.IUSHelperConstruct(New<IUSHelper>()), Text("274819305"));
        IRealm._taxIdentifier ein = RealmServer.CompanyRealm.taxIdentifier.Single();
        Console.WriteLine("IUS EIN update: realm holds {0} {1} {2}", ein.taxRegion, ein.taxIdentifierType, ein.taxIdentifierValue);
    }
}
