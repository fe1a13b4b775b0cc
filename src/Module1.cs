/*
 * Connects native callers to managed view models and WPF windows for batch delete, company info,
 * feature setup and the document center. Each native struct keeps a GCHandle, stored as an int in
 * its first slot, that points at a managed object. The handle must go through three steps in
 * order: `*_ref_init` or `*_InitializeGcHandle` allocates it empty, `*_init` or
 * `*_InitWithAObject` sets its target, and `*_ref_cleanup` or `*_Destruct` frees it and zeroes the
 * slot. The setter functions copy native UTF-16 strings into managed strings and push them onto
 * singleton view models. The window functions host WPF content under a native parent HWND and
 * record running state in static fields.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

using System.Windows.Interop;
using Intuit.QBWindows;
using BDTUI.ViewModel;
using BDTUI.Model;
using HBUI.ViewModel;
using HBUI.Model;
using DocCenterUI.ViewModel;
using SetUp.ViewModel;
using SetUp.Windows;
using BDTUI;

internal unsafe partial class Module1
{
    /// <summary>
    /// Hands back the same pointer and releases nothing, because this view-model struct holds no
    /// handle of its own here.
    /// </summary>
    internal static unsafe BatchDeleteTransactionViewModel* __delete_d(BatchDeleteTransactionViewModel* e) { return e; }

     internal static unsafe void NotifyTransCategorize(BatchDeleteTransactionViewModel* e)
     {
     }

     /// <summary>
     /// `new string(char*)` copies the null-terminated UTF-16 text into a managed string, so the
     /// native buffer is not kept after the call returns.
     /// </summary>
     internal static unsafe void SetMoneyBarXML(BatchDeleteTransactionViewModel* e, char* batchDeleteTransactionXML)
     {
         BDTUI.ViewModel.QBBDTViewModel.Instance.MoneyBarXML = new string(batchDeleteTransactionXML);
     }

     internal static unsafe void SetAllEntityXML(BatchDeleteTransactionViewModel* e, char* allEntityXml)
     {
         BDTUI.ViewModel.QBBDTViewModel.Instance.AllEntityNameXML = new string(allEntityXml);
     }

     /// <summary>
     /// The result is marshalled as a one-byte bool so that it matches a native single-byte
     /// boolean.
     /// </summary>
     [return: MarshalAs(UnmanagedType.U1)]
     internal static unsafe bool IsEstimateUIPanelClosed(BatchDeleteTransactionViewModel* e)
     {
         return BDTUI.ViewModel.QBBDTViewModel.Instance.IsEstimateUIPanelClosed();
     }

     [return: MarshalAs(UnmanagedType.U1)]
     internal static unsafe bool IsSOUIPanelClosed(BatchDeleteTransactionViewModel* e)
     {
         return BDTUI.ViewModel.QBBDTViewModel.Instance.IsSoPanelClosed();
     }

     [return: MarshalAs(UnmanagedType.U1)]
     internal static unsafe bool IsTimeandExpenseUIPanelClosed(BatchDeleteTransactionViewModel* e)
     {
         return BDTUI.ViewModel.QBBDTViewModel.Instance.IsTimeAndExpenseClosed();
     }

     /// <summary>
     /// Writes to the expense tracker singleton instead of the batch delete singleton that the
     /// neighbouring setters use.
     /// </summary>
     internal static unsafe void SetMoneyBarWPFXML(BatchDeleteTransactionViewModel* e, char* moneybarXML)
     {
         QBExpenseTracker.ViewModel.QBExpenseTrackerViewModal.Instance.MoneyBarXML = new string(moneybarXML);
     }

     /// <summary>
     /// The model wrapper's first int holds a pointer to a view-model event wrapper. If that
     /// pointer is non-null, the event wrapper's GCHandle is freed and then its memory. A null slot
     /// makes the call do nothing.
     /// </summary>
     internal static unsafe void __delete_d(QBBatchDeleteTransactionModelEventWrapper* e)
     {
         QBBatchDeleteTransactionViewModelEventWrapper* ptrBatchDeleteVM = (QBBatchDeleteTransactionViewModelEventWrapper*)*(int*)e;
         if (ptrBatchDeleteVM != null)
         {
             QBBatchDeleteTransactionViewModelEventWrapper_ref_cleanup(ptrBatchDeleteVM);
             delete((void*)ptrBatchDeleteVM, 4u);
         }
     }

     /// <summary>
     /// Bit 1 of deleteFlag decides whether the struct's memory is released. The handle cleanup
     /// runs either way. For example, flag 1 frees the handle and deletes the struct, while flag 0
     /// only frees the handle. The pointer is returned unchanged in both cases.
     /// </summary>
     internal static unsafe void* __delete_d(QBBatchDeleteTransactionViewModelEventWrapper* e, uint deleteFlag)
     {
         QBBatchDeleteTransactionViewModelEventWrapper_ref_cleanup(e);
         if ((deleteFlag & 1u) != 0u)
         {
             delete((void*)e, 4u);
         }
         return (void*)e;
     }

     /// <summary>
     /// Frees only the managed handle and zeroes the slot. The struct's own memory stays with the
     /// caller.
     /// </summary>
     internal static unsafe void QBBatchDeleteTransactionViewModelEventWrapper_Destruct(QBBatchDeleteTransactionViewModelEventWrapper* e)
     {
         QBBatchDeleteTransactionViewModelEventWrapper_ref_cleanup(e);
     }

     /// <summary>
     /// A null entity pointer is skipped without error. Otherwise the managed entity is taken from
     /// the wrapper's handle and cast to the income transaction entity type. A target of a
     /// different type makes the cast throw InvalidCastException.
     /// </summary>
     internal static unsafe void AddTransactionEntity(BatchDeleteTransactionViewModel* e, QBWPFTransactionWrapper* ptrQbTxnEntity)
     {
         if (ptrQbTxnEntity != null)
         {
             WPFTransactionsCommon.DataAccess.WPFEntityLoaderFactory.WPFEntityLoaderBDT.AddNewTxnEntity( (QBMoneyBar.Model.QBAllIncomeTransactionEntity)QBWPFTransactionWrapper_GetTxnModel(ptrQbTxnEntity));
         }
     }

     /// <summary>
     /// Tells the batch delete entity loader to rebuild its cached list after a linked transaction
     /// has changed.
     /// </summary>
     internal static unsafe void RefreshTransactionEntityList(BatchDeleteTransactionViewModel* e)
     {
         WPFTransactionsCommon.DataAccess.WPFEntityLoaderFactory.WPFEntityLoaderBDT.RefreshCacheListOnLinkedTransChange();
     }

     /// <summary>
     /// Follows the same path as AddTransactionEntity: a null pointer is skipped, and the handle
     /// target is cast before it is passed on for update.
     /// </summary>
     internal static unsafe void UpdateTransactionEntity(BatchDeleteTransactionViewModel* e, QBWPFTransactionWrapper* ptrQbTxnEntity)
     {
         if (ptrQbTxnEntity != null)
         {
             WPFTransactionsCommon.DataAccess.WPFEntityLoaderFactory.WPFEntityLoaderBDT.UpdateTxnEntity((QBMoneyBar.Model.QBAllIncomeTransactionEntity)QBWPFTransactionWrapper_GetTxnModel(ptrQbTxnEntity));
         }
     }

     /// <summary>
     /// Removal goes by transaction id alone, so no wrapper or handle is involved.
     /// </summary>
     internal static unsafe void DeleteTxnEntity(BatchDeleteTransactionViewModel* e, int txnId)
     {
         WPFTransactionsCommon.DataAccess.WPFEntityLoaderFactory.WPFEntityLoaderBDT.DeleteTxnEntity(txnId);

     }

     /// <summary>
     /// The name XML is stored on the singleton first, and only then are type and operation passed.
     /// Swapping the two lines would run the update before the new XML is in place.
     /// </summary>
     internal static unsafe void NotifyAddUpdateDelete(BatchDeleteTransactionViewModel* e, int type, char* nameXML, int operation)
     {
         BDTUI.ViewModel.QBBDTViewModel.Instance.AddUpdateDeleteNameXml = new string(nameXML);
         BDTUI.ViewModel.QBBDTViewModel.Instance.AddUpdateDeleteName(type, operation);
     }

     /// <summary>
     /// Clears the time and expense data held by the income tracker on the batch delete singleton.
     /// </summary>
     internal static unsafe void NotifyTimeAndExpenseTxnChecked(BatchDeleteTransactionViewModel* e)
     {
         BDTUI.ViewModel.QBBDTViewModel.Instance.ClearTimeAndExpenseDatainIncomeTracker();
     }

     /// <summary>
     /// bComplete arrives as a one-byte native bool and is passed through unchanged with the
     /// resolved entity.
     /// </summary>
     internal static unsafe void AddTimeAndExpenseTransactionEntity(BatchDeleteTransactionViewModel* e, QBWPFTransactionWrapper* ptrQbTxnEntity, [MarshalAs(UnmanagedType.U1)] bool bComplete)
     {
         if (ptrQbTxnEntity != null)
         {
             WPFTransactionsCommon.DataAccess.WPFEntityLoaderFactory.WPFEntityLoaderBDT.AddTimeAndExpenseTxnEntity((QBMoneyBar.Model.QBAllIncomeTransactionEntity)QBWPFTransactionWrapper_GetTxnModel(ptrQbTxnEntity), bComplete);
         }
     }
 
     /// <summary>
     /// Releases the batch delete entity loader that the add, update and delete functions above
     /// reach through the factory.
     /// </summary>
     internal static unsafe void NotifyForBatchDeleteTransaction(BatchDeleteTransactionViewModel* e)
     {
         WPFTransactionsCommon.DataAccess.WPFEntityLoaderFactory.ReleaseBDTEntityLoader();
     }

     /// <summary>
     /// Reads the int in the wrapper's first slot, widens it to an IntPtr and converts that to a
     /// GCHandle, then returns the handle's target. A zero slot, as left by cleanup, makes the
     /// GCHandle conversion throw InvalidOperationException. A handle that was allocated but never
     /// given a target yields null.
     /// </summary>
     [SecuritySafeCritical]
     internal static unsafe WPFTransactionsCommon.Model.WPFTransactionEntity QBWPFTransactionWrapper_GetTxnModel(QBWPFTransactionWrapper* e)
     {
         IntPtr target = new IntPtr(*(int*)e);
         GCHandle gCHandle = (GCHandle)(target);
         return (WPFTransactionsCommon.Model.WPFTransactionEntity)gCHandle.Target;

     }

     /// <summary>
     /// Requires QBWPFTransactionWrapper_ref_init to have run first. The local GCHandle is a copy,
     /// but setting Target changes the shared handle, so later reads through the slot see t.
     /// </summary>
     [DebuggerStepThrough]
     [SecurityCritical]
     internal static unsafe QBWPFTransactionWrapper* QBWPFTransactionWrapper_init(QBWPFTransactionWrapper* e, WPFTransactionsCommon.Model.WPFTransactionEntity t)
     {
         GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)e));
         gCHandle.Target = t;
         return e;
     }

     /// <summary>
     /// Frees the handle, then writes zero into the slot. A second call would find zero, and the
     /// conversion would throw, so call this once for each ref_init.
     /// </summary>
     [DebuggerStepThrough]
     [SecurityCritical]
     internal static unsafe void QBWPFTransactionWrapper_ref_cleanup(QBWPFTransactionWrapper* e)
     {
         GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)e));
         gCHandle.Free();
         *(int*)e = 0;
     }

     /// <summary>
     /// Allocates a Normal handle with a null target and stores it as an int in the first slot.
     /// Unless cleanup runs later, the handle stays allocated.
     /// </summary>
     [DebuggerStepThrough]
     [SecuritySafeCritical]
     internal static unsafe QBWPFTransactionWrapper* QBWPFTransactionWrapper_ref_init(QBWPFTransactionWrapper* e)
     {
         GCHandle value = GCHandle.Alloc((object)null);
         *(int*)e = (int)((IntPtr)value).ToPointer();
         return e;
     }

     /// <summary>
     /// Sets the event object as the target of the handle that ref_init placed in the slot. The
     /// wrapper pointer is returned for chaining.
     /// </summary>
     [DebuggerStepThrough]
     [SecurityCritical]
     internal static unsafe QBBatchDeleteTransactionViewModelEventWrapper* QBBatchDeleteTransactionViewModelEventWrapper_init(QBBatchDeleteTransactionViewModelEventWrapper* e, QBBatchDeleteTransactionViewModelEvent t)
     {
         GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)e));
         gCHandle.Target = t;
         return e;
     }

     /// <summary>
     /// Frees the event wrapper's handle and zeroes the slot. Both `__delete_d` overloads and
     /// `_Destruct` above come through here.
     /// </summary>
     [DebuggerStepThrough]
     [SecurityCritical]
     internal static unsafe void QBBatchDeleteTransactionViewModelEventWrapper_ref_cleanup(QBBatchDeleteTransactionViewModelEventWrapper* e)
     {
         GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)e));
         gCHandle.Free();
         *(int*)e = 0;
     }

     /// <summary>
     /// Allocates an empty handle for the event wrapper. This must come before `_init`, which only
     /// sets a target on a handle that already exists.
     /// </summary>
     [DebuggerStepThrough]
     [SecuritySafeCritical]
     internal static unsafe QBBatchDeleteTransactionViewModelEventWrapper* QBBatchDeleteTransactionViewModelEventWrapper_ref_init(QBBatchDeleteTransactionViewModelEventWrapper* e)
     {
         GCHandle value = GCHandle.Alloc((object)null);
         *(int*)e = (int)((IntPtr)value).ToPointer();
         return e;
     }

    /// <summary>
    /// The window struct keeps the parent HWND as an int in its first slot.
    /// </summary>
    internal static unsafe HWND__* parent_HWND_HWND_get(BatchDeleteTransactionWindow* e)
    {
        return (HWND__*)*(int*)e;
    }

    /// <summary>
    /// Copying the struct copies only the first int, which is the parent HWND. The copy and the
    /// original then refer to the same window.
    /// </summary>
    internal static unsafe BatchDeleteTransactionWindow* __ctor_d(BatchDeleteTransactionWindow* e, BatchDeleteTransactionWindow* other)
    {
        *(int*)e = *(int*)other;
        return e;
    }

    internal static unsafe BatchDeleteTransactionWindow* __delete_d(BatchDeleteTransactionWindow* e)
    {
        return e;
    }

    /// <summary>
    /// A new summary window gets the native parent as its owner through WindowInteropHelper and the
    /// message text as its result XML. ShowDialog blocks until the user closes the window. The
    /// returned value is the parent handle passed in, not the summary window's handle.
    /// </summary>
    internal static unsafe HWND__* SaveSummaryWindow(HWND__* parent, int x, int y, int width, int height, sbyte* message)
    {
        BDTUI.QBBDTDeleteVoidSummary qBBDTDeleteVoidSummary = new BDTUI.QBBDTDeleteVoidSummary();
        WindowInteropHelper windowInteropHelper = new WindowInteropHelper(qBBDTDeleteVoidSummary);
        windowInteropHelper.Owner = (IntPtr)parent;
        if (qBBDTDeleteVoidSummary != null)
        {
             qBBDTDeleteVoidSummary.DeleteVoidResultXML = new string(message);          
            qBBDTDeleteVoidSummary.QBParent = (IntPtr)parent;
           
            qBBDTDeleteVoidSummary.Width = width;
            qBBDTDeleteVoidSummary.Height = height;
            qBBDTDeleteVoidSummary.ShowDialog();
        }

        return parent;

    }

    /// <summary>
    /// Focus moves to the main grid through the repository singleton, not through a window handle.
    /// </summary>
    internal static void SetFocusOnQuickBooksMainWindow()
    {
        QBBDTDataRepository.Instance.SetFocusOnMainGrid();
    }

    /// <summary>
    /// The parent handle is stored in the repository before the view is shown. After Show,
    /// BDTIsRunning is set to true. The handle returned is the bridge's host window, which is the
    /// one native code should size and destroy.
    /// </summary>
    internal static unsafe HWND__* ShowWindow(HWND__* parent, int x, int y, int width, int height)
    {
        QB2WPFBridge qB2WPFBridge = new QB2WPFBridge((IntPtr)parent, x, y, width, height);
        QBBDTDataRepository.Instance.QBParent = (IntPtr)parent;
        qB2WPFBridge.Show(new QBBDTView());
        BDTIsRunning = true;
        return (HWND__*)qB2WPFBridge.GetHostWnd();
    }

    /// <summary>
    /// The integer filter value is stored on the repository as is, with no range check here.
    /// </summary>
    internal static void BDT_DefaultFilterOptionView(
		       int defaultFilterValue)
    {
        QBBDTDataRepository.Instance.BatchDeleteTxnFilter = defaultFilterValue;
    }

    internal static void ShowRightClickSelectOption()
    {
        // Only ever turns the option on. Nothing in this file sets it back to false.
        QBBDTDataRepository.Instance.ShowRightClickSelect = true;
    }

    internal static void UnLoadBillsOffUIData()
    {
        // Only ever turns the bills data off. Nothing in this file sets it back to true.
        QBBDTDataRepository.Instance.EnableBillsOnUI = false;
    }

    /// <summary>
    /// Set to true by ShowWindow. Only SetBDTISRunning can set it back to false. BDTIsWindowRunning
    /// reads it.
    /// </summary>
    internal static bool BDTIsRunning;

    internal static void SetBDTISRunning([MarshalAs(UnmanagedType.U1)] bool isRunning)
    {
        BDTIsRunning = isRunning;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool BDTIsWindowRunning()
    {
        return BDTIsRunning;
    }


    /// <summary>
    /// The flag goes onto the static view state rather than a singleton instance.
    /// </summary>
    internal static void ShowRestoreDeletedTxnDialog([MarshalAs(UnmanagedType.U1)] bool restoreEnable)
    {
        QBBDTViewState.Restore = restoreEnable;
    }



    /// <summary>
    /// Returns e unchanged without copying anything from other.
    /// </summary>
    internal static unsafe CompanyInfoEditViewModel* ctor_d(CompanyInfoEditViewModel* e, CompanyInfoEditViewModel* other)
    {
        return e;
    }

    /// <summary>
    /// The status integer is stored on the company info model singleton without any check here.
    /// </summary>
    internal static unsafe void SetFieldValidationStatus(CompanyInfoEditViewModel* e, int status)
    {
        HBUI.Model.CompanyInfoEditModel.Instance.FieldValidationStatus = status;
    }

    internal static unsafe void SetChangeDocumentStatus(CompanyInfoEditViewModel* e, int status)
    {
        HBUI.Model.CompanyInfoEditModel.Instance.DocumentAttachedState = status;
    }

    /// <summary>
    /// All three native strings are copied first and then passed together in contact, title, phone
    /// order.
    /// </summary>
    internal static unsafe void SetTaxationAndPayrollData(CompanyInfoEditViewModel* e, char* payrollContact, char* payrollTitle, char* payrollPhone)
    {
        string s;
        string qPayrollTitle;
        string qPayrollPhone;

        s = new string(payrollContact);
        qPayrollTitle = new string(payrollTitle);
        qPayrollPhone = new string(payrollPhone);
        
        HBUI.ViewModel.CompanyInfoEditViewModel.Instance.SetPayrollData(s, qPayrollTitle, qPayrollPhone);
    }

    /// <summary>
    /// Returns e unchanged; no handle or instance is set up here.
    /// </summary>
    internal static unsafe CompanyInfoEditViewModel* CompanyInfoEditViewModel_CreateInstance(CompanyInfoEditViewModel* e)
    {
        return e;
    }

    internal static unsafe void CompanyInfoEditViewModel_BeforeDestruct(CompanyInfoEditViewModel* e)
    {
    }

    /// <summary>
    /// These three registration fields are not read anywhere in this file. UnRegisterAll resets all
    /// three to zero.
    /// </summary>
    internal static int g_SaveCompanyInfo;
    internal static int g_HandleButtonPress;
    internal static int g_ValidateDataChange;

    internal static unsafe void UnRegisterAll()
    {
        g_SaveCompanyInfo = 0;
        g_HandleButtonPress = 0;
        g_ValidateDataChange = 0;
    }

    /// <summary>
    /// Reads the event wrapper pointer from the first int. If it is non-null, the wrapper's handle
    /// is freed and then its memory. The slot in e itself is left as it was.
    /// </summary>
    internal static unsafe void __delete_d(CompanyInfoEditVMEventWrapper* e)
    {
        CompanyInfoEditViewModelEventWrapper* ptrCompInfoVM = (CompanyInfoEditViewModelEventWrapper*)*(int*)e;
        if (ptrCompInfoVM != null)
        {
            CompanyInfoEditViewModelEventWrapper_ref_cleanup(ptrCompInfoVM);
            delete((void*)ptrCompInfoVM, 4u);
        }
    }

    /// <summary>
    /// Handle cleanup always runs. The struct is deleted only when bit 1 of deleteFlag is set. The
    /// same pointer is returned either way.
    /// </summary>
    internal static unsafe void* __delete_d(CompanyInfoEditViewModelEventWrapper* e, uint deleteFlag)
    {
        CompanyInfoEditViewModelEventWrapper_ref_cleanup(e);
        if ((deleteFlag & 1u) != 0u)
        {
            delete((void*)e, 4u);
        }
        return (void*)e;
    }

    /// <summary>
    /// Frees the handle only. The caller keeps ownership of the struct's memory.
    /// </summary>
    internal static unsafe void CompanyInfoEditViewModelEventWrapper_Destruct(CompanyInfoEditViewModelEventWrapper* e)
    {
        CompanyInfoEditViewModelEventWrapper_ref_cleanup(e);
    }

    /// <summary>
    /// Points the existing handle at the event object. The handle must already have been allocated
    /// by `_ref_init`.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe CompanyInfoEditViewModelEventWrapper* CompanyInfoEditViewModelEventWrapper_init(
        CompanyInfoEditViewModelEventWrapper* pWrapper,
        CompanyInfoEditViewModelEvent t)
    {
        GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)pWrapper));
        gCHandle.Target = t;
        return pWrapper;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void CompanyInfoEditViewModelEventWrapper_ref_cleanup(CompanyInfoEditViewModelEventWrapper* e)
    {
        // The slot is zeroed after Free so that a stale handle value cannot be read back as live.
        GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)e));
        gCHandle.Free();
        *(int*)e = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe CompanyInfoEditViewModelEventWrapper* CompanyInfoEditViewModelEventWrapper_ref_init(CompanyInfoEditViewModelEventWrapper* e)
    {
        // Allocates an empty Normal handle and stores it as an int in the first slot, ready for
        // `_init`.
        GCHandle value = GCHandle.Alloc((object)null);
        *(int*)e = (int)((IntPtr)value).ToPointer();
        return e;
    }

    /// <summary>
    /// Returns the parent HWND kept in the first int of the window struct.
    /// </summary>
    internal static unsafe HWND__* parent_get(CompanyInfoEditWindow* e)
    {
        return (HWND__*)*(int*)e;
    }

    /// <summary>
    /// Copies only the first int, which is the parent HWND, into the new struct.
    /// </summary>
    internal static unsafe CompanyInfoEditWindow* ctor_d(CompanyInfoEditWindow* e, CompanyInfoEditWindow* other)
    {
        *(int*)e = *(int*)other;
        return e;
    }

    internal static unsafe CompanyInfoEditWindow* __delete_d(CompanyInfoEditWindow* e)
    {
        return e;
    }

    /// <summary>
    /// Returns zero and never sets handled. Every message therefore continues to the default
    /// processing of the hosted window.
    /// </summary>
    internal static IntPtr CompanyInfoEditWindowProc(IntPtr hwnd,
        int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        return System.IntPtr.Zero;
    }

    /// <summary>
    /// Hosts the company info view in a child window of parent and returns the native handle of the
    /// new HwndSource.
    /// </summary>
    internal static unsafe HWND__* CompanyInfoEditWindow_Create(HWND__* parent, int x, int y, int width, int height)
    {
        HwndSource hwndSource = CreateChildHwndSource(parent, x, y, width, height, CompanyInfoEditWindowProc, new HBUI.View.CompanyInfoEditView());
        return (HWND__*)hwndSource.Handle.ToPointer();
    }

    /// <summary>
    /// Hosts a view in a visible child window of the native parent, with hook receiving its messages.
    /// </summary>
    internal static unsafe HwndSource CreateChildHwndSource(HWND__* parent, int x, int y, int width, int height, HwndSourceHook hook, System.Windows.Media.Visual rootVisual)
    {
        // The window class name is taken from the root visual's type name; for example, a
        // CompanyInfoEditView root yields "CompanyInfoEditView".
        HwndSourceParameters parameters = new HwndSourceParameters(rootVisual.GetType().Name, width, height);
        parameters.ParentWindow = (IntPtr)parent;
        parameters.PositionX = x;
        parameters.PositionY = y;
        // WS_CHILD | WS_VISIBLE
        parameters.WindowStyle = 0x50000000;
        HwndSource hwndSource = new HwndSource(parameters);
        // The HwndSource constructor has already created the window. Messages sent while it was
        // being created therefore miss the hook, and only later ones reach it.
        hwndSource.AddHook(hook);
        hwndSource.RootVisual = rootVisual;
        return hwndSource;
    }

    ///**********************************************
    //            ConfigureFeaturesWindow Functions
    //***********************************************

    internal static unsafe ConfigureFeaturesWindow* ConfigureFeaturesWindow_CreateInstance(ConfigureFeaturesWindow* e, ConfigureFeaturesWindow* other)
    {
        return e;
    }

    //Function to create the Configure Features Window
    internal static unsafe HWND__* CreateConfigureFeaturesDialog(HWND__* parent, int x, int y, int width, int height)
    {
        QB2WPFBridge wPFBridge = new QB2WPFBridge((System.IntPtr)parent, x, y, width, height);

        SubscriptionFeaturesSetup spUC = SubscriptionFeaturesManager.Instance.GetSubscriptionFeatureWindow((IntPtr)parent);

        ConfigureFeaturesGlobals.m_subscriptionFeaturesSetupUserControl = spUC;

        ConfigureFeaturesGlobals.m_featuresSetupHostWindow = (IntPtr)parent;

        wPFBridge.Show(spUC);

        IntPtr hostWnd = wPFBridge.GetHostWnd();
        return (HWND__*)hostWnd.ToPointer();
    }

    /// <summary>
    /// Win32 IsWindow returns nonzero when the handle still identifies an existing window.
    /// </summary>
    [DllImport("user32.dll")]
    internal static extern unsafe int IsWindow(HWND__* hWnd);

    /// <summary>
    /// Win32 IsWindowVisible returns nonzero when the window has the visible style set.
    /// </summary>
    [DllImport("user32.dll")]
    internal static extern unsafe int IsWindowVisible(HWND__* hWnd);

    /// <summary>
    /// Returns 1 only if all of these hold: the stored handle is non-null, it is still a window, it
    /// is visible, and the view model reports advanced inventory setup in progress. Otherwise it
    /// returns 0. A handle whose window has been destroyed fails IsWindow and gives 0.
    /// </summary>
    internal static unsafe int AdvancedInventorySetupInProgress()
    {
        HWND__* ptrWindow = (HWND__*)ConfigureFeaturesGlobals.m_featuresSetupHostWindow.ToPointer();
        if (ptrWindow != null)
        {
            if (0 != IsWindow(ptrWindow))
            {
                if (0 != IsWindowVisible(ptrWindow))
                {
                    return ConfigureFeaturesGlobals.m_subscriptionFeaturesSetupUserControl.ViewModel.IsAdvancedInventorySetupInProgress ? 1 : 0;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Makes the same three window checks as AdvancedInventorySetupInProgress, but reads the
    /// advanced pricing flag instead.
    /// </summary>
    internal static unsafe int AdvancedPricingSetupInProgress()
    {
        HWND__* ptrWindow = (HWND__*)ConfigureFeaturesGlobals.m_featuresSetupHostWindow.ToPointer();
        if (ptrWindow != null)
        {
            if (0 != IsWindow(ptrWindow))
            {
                if (0 != IsWindowVisible(ptrWindow))
                {
                    return ConfigureFeaturesGlobals.m_subscriptionFeaturesSetupUserControl.ViewModel.IsAdvancedPricingSetupInProgress ? 1 : 0;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Does nothing until CreateConfigureFeaturesDialog has stored a control. After that it asks
    /// the control's view model to close, passing null as the argument.
    /// </summary>
    internal static void ExitProgressbyForceClose()
    {
        if (ConfigureFeaturesGlobals.m_subscriptionFeaturesSetupUserControl != null)
            ConfigureFeaturesGlobals.m_subscriptionFeaturesSetupUserControl.ViewModel.HandleClose(null);
    }

    /// <summary>
    /// Stores the wrapper pointer in the first int. The recommendation then owns the wrapper, and
    /// DocRecommendation_Destruct releases it.
    /// </summary>
    internal static unsafe DocRecommendation* DocRecommendation_DocRecommendation(DocRecommendation* e, DocRecommendationWrapper* pWrapper)
    {

        *(int*)e = (int)pWrapper;
        return e;
    }

    /// <summary>
    /// Frees the wrapper's handle and then the wrapper's memory. Nothing happens if the slot is
    /// null.
    /// </summary>
    internal static unsafe void DocRecommendation_Destruct(DocRecommendation* e)
    {
        DocRecommendationWrapper* ptrWrapper = (DocRecommendationWrapper*)*(int*)e;
        if (ptrWrapper != null)
        {
            DocRecommendationWrapper_Destruct(ptrWrapper);
            delete((void*)ptrWrapper, 4u);
        }
    }




    /// <summary>
    /// DocCenterCommonState keeps two pointers. The first int holds its state wrapper, and the int
    /// 4 bytes in holds its recommendation, which is returned here.
    /// </summary>
    internal static unsafe DocRecommendation* getDocCenterCommonStateRecommendation(DocCenterCommonState* e)
    {
        return (DocRecommendation*)*(int*)((byte*)e + 4);
    }

    /// <summary>
    /// Allocates the empty handle that the state wrapper needs before a target can be set.
    /// </summary>
    internal static unsafe DocCenterCommonStateWrapper* DocCenterCommonStateWrapper_DocCenterCommonState(DocCenterCommonStateWrapper* e)
    {
        DocCenterCommonStateWrapper_InitializeGcHandle(e);
        return e;
    }

    /// <summary>
    /// Allocates the empty handle that the recommendation wrapper needs before a target can be set.
    /// </summary>
    internal static unsafe DocRecommendationWrapper* DocRecommendationWrapper_DocRecommendation_(DocRecommendationWrapper* e)
    {
        DocRecommendationWrapper_InitializeGcHandle(e);
        return e;
    }


    /// <summary>
    /// Releases both owned objects. First the state wrapper at offset 0 has its handle freed and
    /// memory deleted. Then the recommendation at offset 4 is destructed, which frees its own
    /// wrapper, and deleted. A null pointer at either offset is skipped.
    /// </summary>
    internal static unsafe void DocCenterCommonState_BeforeDestruct(DocCenterCommonState* e)
    {
        DocCenterCommonStateWrapper* ptrWrapper = (DocCenterCommonStateWrapper*)*(int*)e;
        if (ptrWrapper != null)
        {
            DocCenterCommonStateWrapper_ref_cleanup(ptrWrapper);
            delete((void*)ptrWrapper, 4u);
        }
        DocRecommendation* ptrWrapperReco = (DocRecommendation*)*(int*)((byte*)e + 4);
        if (ptrWrapperReco != null)
        {
            DocRecommendation_Destruct(ptrWrapperReco);
            delete((void*)ptrWrapperReco, 4u);
        }
    }

    /// <summary>
    /// Handle cleanup always runs. Memory is deleted only when bit 1 of deleteFlag is set.
    /// </summary>
    internal static unsafe void* destruct_d(DocCenterCommonStateWrapper* e, uint deleteFlag)
    {
        DocCenterCommonStateWrapper_ref_cleanup(e);
        if ((deleteFlag & 1u) != 0u)
        {
            delete((void*)e, 4u);
        }
        return (void*)e;
    }

    /// <summary>
    /// Destructs the recommendation, which releases its wrapper. The recommendation itself is
    /// deleted only if bit 1 of deleteFlag is set.
    /// </summary>
    internal static unsafe void* __delete_d(DocRecommendation* e, uint deleteFlag)
    {
        DocRecommendation_Destruct(e);
        if ((deleteFlag & 1u) != 0u)
        {
            delete((void*)e, 4u);
        }
        return (void*)e;
    }

    /// <summary>
    /// Frees only the handle. The struct's memory stays with the caller.
    /// </summary>
    internal static unsafe void DocCenterCommonStateWrapper_Destruct(DocCenterCommonStateWrapper* e)
    {
        DocCenterCommonStateWrapper_ref_cleanup(e);
    }

    /// <summary>
    /// This setter and the ones after it all go to the document center common state singleton,
    /// ignoring e. The strings are copied as they are, so migration counts and percentages stay
    /// text and are not parsed here.
    /// </summary>
    internal static unsafe void SetIsRecommendationEnabled(DocCenterCommonState* e, [MarshalAs(UnmanagedType.U1)] bool aValue)
    {
        DocCenterUI.ViewModel.DocCenterCommonState.Instance.IsRecommendationEnabled = aValue;
    }

    internal static unsafe void SetShowWindow(DocCenterCommonState* e, char* aValue)
    {
        DocCenterUI.ViewModel.DocCenterCommonState.Instance.ShowWindow = new string(aValue);
    }


    internal static unsafe void SetSignInVisiblityFlag(DocCenterCommonState* e, char* text)
    {
        DocCenterUI.ViewModel.DocCenterCommonState.Instance.IsSignInVisible = new string(text);
    }

    internal static unsafe void SetMigrationStatusBarText(DocCenterCommonState* e, char* text)
    {
        DocCenterUI.ViewModel.DocCenterCommonState.Instance.MigrationStatusBarText = new string(text);
    }

    internal static unsafe void SetMigrationCurrentFile(DocCenterCommonState* e, char* text)
    {
        DocCenterUI.ViewModel.DocCenterCommonState.Instance.MigrationCurrentFile = new string(text);
    }

    internal static unsafe void SetMigrationProgressTotalFileCount(DocCenterCommonState* e, char* text)
    {
        DocCenterUI.ViewModel.DocCenterCommonState.Instance.MigrationProgressTotalFileCount = new string(text);
    }


    internal static unsafe void SetMigrationFilesFailedCount(DocCenterCommonState* e, char* text)
    {
        DocCenterUI.ViewModel.DocCenterCommonState.Instance.MigrationFilesFailedCount = new string(text);
    }

    internal static unsafe void SetMigrationProgressPercentageBytes(DocCenterCommonState* e, char* text)
    {
        DocCenterUI.ViewModel.DocCenterCommonState.Instance.MigrationProgressPercentageBytes = new string(text);
    }

    internal static unsafe void SetIsDocManActive(DocCenterCommonState* e, [MarshalAs(UnmanagedType.U1)] bool aValue)
    {
        DocCenterUI.ViewModel.DocCenterCommonState.Instance.IsDocManActive = aValue;
    }

    internal static unsafe void SetShowOnlineAddAndScan(DocCenterCommonState* e, [MarshalAs(UnmanagedType.U1)] bool aValue)
    {
        DocCenterUI.ViewModel.DocCenterCommonState.Instance.ShowOnlineAddAndScan = aValue;
    }

    /// <summary>
    /// Hands cleanup to the singleton's CleanUp method.
    /// </summary>
    internal static unsafe void CleanUp(DocCenterCommonState* e)
    {
        DocCenterUI.ViewModel.DocCenterCommonState.Instance.CleanUp();
    }

    internal static unsafe void SetIsFilesMissingEnabled(DocCenterCommonState* e, [MarshalAs(UnmanagedType.U1)] bool aValue)
    {
        DocCenterUI.ViewModel.DocCenterCommonState.Instance.IsFilesMissingEnabled = aValue;
    }

    /// <summary>
    /// Sets the common state singleton as the handle's target. The handle must already have been
    /// allocated by InitializeGcHandle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe DocCenterCommonStateWrapper* DocCenterCommonStateWrapper_DocCenterCommonStateWrapper_InitWithAObject(DocCenterCommonStateWrapper* pWrapper, DocCenterUI.ViewModel.DocCenterCommonState t)
    {
        GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)pWrapper));
        gCHandle.Target = t;
        return pWrapper;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. This runs from BeforeDestruct, destruct_d and
    /// `_Destruct`.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void DocCenterCommonStateWrapper_ref_cleanup(DocCenterCommonStateWrapper* e)
    {
        GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)e));
        gCHandle.Free();
        *(int*)e = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe DocCenterCommonStateWrapper* DocCenterCommonStateWrapper_InitializeGcHandle(DocCenterCommonStateWrapper* e)
    {
        GCHandle value = GCHandle.Alloc((object)null);
        *(int*)e = (int)((IntPtr)value).ToPointer();
        return e;
    }
    /// <summary>
    /// Points the recommendation wrapper's existing handle at the managed recommendation object.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe DocRecommendationWrapper* DocRecommendationWrapper_DocRecommendationWrapper_InitWithAObject(DocRecommendationWrapper* pWrapper, DocCenterUI.ViewModel.DocRecommendation t)
    {
        GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)pWrapper));
        gCHandle.Target = t;
        return pWrapper;
    }

    /// <summary>
    /// Works as the other cleanup functions do: free the handle, then zero the slot. A second call
    /// would throw when it converts zero.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void DocRecommendationWrapper_Destruct(DocRecommendationWrapper* pDocRecWrapper)
    {
        GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)pDocRecWrapper));
        gCHandle.Free();
        *(int*)pDocRecWrapper = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe DocRecommendationWrapper* DocRecommendationWrapper_InitializeGcHandle(DocRecommendationWrapper* e)
    {
        GCHandle value = GCHandle.Alloc((object)null);
        *(int*)e = (int)((IntPtr)value).ToPointer();
        return e;
    }


    /// <summary>
    /// The view model struct keeps the document item collection pointer in its first int.
    /// </summary>
    internal static unsafe DocItemCollection* getDocItems(DocCenterViewModel* e)
    {
        return (DocItemCollection*)*(int*)e;
    }

    /// <summary>
    /// Destructs the collection and frees its memory when the pointer is non-null.
    /// </summary>
    internal static unsafe void DeleteDocItems(DocCenterViewModel* e)
    {
        DocItemCollection* ptrDocItemCollection = (DocItemCollection*)*(int*)e;
        if (ptrDocItemCollection != null)
        {
            DestructDocItemCollection(ptrDocItemCollection);
            delete((void*)ptrDocItemCollection, 4u);
        }
    }

    /// <summary>
    /// The tips state is passed as a string and copied onto the view model singleton.
    /// </summary>
    internal static unsafe void SetFTUBarTipsState(DocCenterViewModel* e, char* text)
    {
        DocCenterUI.ViewModel.DocCenterViewModel.Instance.FTUBarTipsState = new string(text);
    }

    /// <summary>
    /// The parameter's first int holds a pointer to the events wrapper. That wrapper's handle is
    /// freed before its memory.
    /// </summary>
    internal static unsafe void __delete_d(DocCenterViewModelEventWrapper* e)
    {
        DocCenterViewModelEventsWrapper* ptDocCenterViewModelEvtsWrapper = (DocCenterViewModelEventsWrapper*)*(int*)e;
        if (ptDocCenterViewModelEvtsWrapper != null)
        {
            DocCenterViewModelEventsWrapper_ref_cleanup(ptDocCenterViewModelEvtsWrapper);
            delete((void*)ptDocCenterViewModelEvtsWrapper, 4u);
        }
    }

    /// <summary>
    /// Handle cleanup always runs. Memory is deleted only when bit 1 of deleteFlag is set.
    /// </summary>
    internal static unsafe void* __delete_d(DocCenterViewModelEventsWrapper* e, uint deleteFlag)
    {
        DocCenterViewModelEventsWrapper_ref_cleanup(e);
        if ((deleteFlag & 1u) != 0u)
        {
            delete((void*)e, 4u);
        }
        return (void*)e;
    }

    internal static unsafe void DocCenterViewModelEventsWrapper_Destruct(DocCenterViewModelEventsWrapper* e)
    {
        DocCenterViewModelEventsWrapper_ref_cleanup(e);
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe DocCenterViewModelEventsWrapper* DocCenterViewModelEventsWrapper_init(
        DocCenterViewModelEventsWrapper* pWrapper,
        DocCenterViewModelEvents t)
    {
        // The handle must already exist from `_ref_init`. Setting its Target makes the events
        // object reachable through the slot.
        GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)pWrapper));
        gCHandle.Target = t;
        return pWrapper;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void DocCenterViewModelEventsWrapper_ref_cleanup(DocCenterViewModelEventsWrapper* e)
    {
        GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)e));
        gCHandle.Free();
        *(int*)e = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe DocCenterViewModelEventsWrapper* DocCenterViewModelEventsWrapper_ref_init(DocCenterViewModelEventsWrapper* e)
    {
        // Allocates an empty handle for the events wrapper and stores it in the first slot.
        GCHandle value = GCHandle.Alloc((object)null);
        *(int*)e = (int)((IntPtr)value).ToPointer();
        return e;
    }

    /// <summary>
    /// Returns e unchanged without copying anything from other.
    /// </summary>
    internal static unsafe DocCenterWindow* DocCenterWindow_DocCenterWindow(DocCenterWindow* e, DocCenterWindow* other)
    {
        return e;
    }

    internal static unsafe DocCenterWindow* ctor_d(DocCenterWindow* e, DocCenterWindow* other)
    {
        return e;
    }

    internal static unsafe DocCenterWindow* DocCenterWindow_DocCenterWindow_(DocCenterWindow* e)
    {
        return e;
    }

    /// <summary>
    /// Holds the HWND of the last document center window created. It is set by
    /// DocCenterWindow_Create and returned by TestWindowHwnd.
    /// </summary>
    internal static unsafe HWND__* ptrDocCenterWindows;
    /// <summary>
    /// Set to true when the document center window is created. It is set to false when that window
    /// receives message 2 or when native code calls SetIsRunning.
    /// </summary>
    internal static bool IsRunning;
    /// <summary>
    /// Caches the message id used for HapID requests. A value of zero means it has not been fetched
    /// yet.
    /// </summary>
    internal static int mHapIdMessage;

    /// <summary>
    /// Hosts the document center view with DocCenterWindow_Proc as its hook, records the window
    /// handle and marks the window as running.
    /// </summary>
    internal static unsafe HWND__* DocCenterWindow_Create(HWND__* parent, int x, int y, int width, int height)
    {
        HwndSource hwndSource = CreateChildHwndSource(parent, x, y, width, height, DocCenterWindow_Proc, new DocCenterUI.View.DocCenterView());
        ptrDocCenterWindows = (HWND__*)hwndSource.Handle.ToPointer();
        IsRunning = true;
        return ptrDocCenterWindows;
    }

    internal static unsafe HWND__* TestWindowHwnd()
    {
        return ptrDocCenterWindows;
    }

    internal static void SetIsRunning([MarshalAs(UnmanagedType.U1)] bool isRunning)
    {
        IsRunning = isRunning;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DocCenterIsWindowRunning()
    {
        return IsRunning;
    }

    /// <summary>
    /// Message 2 clears IsRunning and runs the closed-form cleanup. For any other message, the
    /// HapID message id is fetched once and cached; if the fetch returns 0, it is tried again on
    /// the next message. When msg matches, the ID's characters are copied into the buffer at
    /// lParam. Exactly Length UTF-16 chars are written with nothing appended, so a 5-char ID writes
    /// 10 bytes. handled is never set, so default processing continues.
    /// </summary>
    internal static IntPtr DocCenterWindow_Proc(IntPtr hwnd,
        int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        if (msg == 2)
        {
            IsRunning = false;
            DocFormClosedCleanUp();
        }
        else
        {
            if (mHapIdMessage == 0)
            {
                mHapIdMessage = GetDocWindowsHapIdMessage();
            }

            if (mHapIdMessage == msg)
            {
                string strHapID = DocCenterUI.ViewModel.DocCenterViewModel.Instance.GetHapID();
                if (strHapID != null && strHapID.Length > 0)
                {
                    Marshal.Copy(strHapID.ToCharArray(), 0, lParam, strHapID.Length);
                }
            }
        }
        return System.IntPtr.Zero;
    }

    /// <summary>
    /// The DocItem struct stores the wrapper pointer in its first int, and every accessor below
    /// reads it from there.
    /// </summary>
    internal static unsafe DocItem* DocItem_DocItem(DocItem* e, DocItemWrapper* dItem)
    {
        *(int*)e = (int)dItem;
        return e;
    }

    /// <summary>
    /// Frees the wrapper's handle and then its memory. A null slot is skipped.
    /// </summary>
    internal static unsafe void DocItem_BeforeDestruct(DocItem* e)
    {
        DocItemWrapper* ptrdocItemWrapper = (DocItemWrapper*)*(int*)e;
        if (ptrdocItemWrapper != null)
        {
            DocItemWrapper_ref_cleanup(ptrdocItemWrapper);
            delete((void*)ptrdocItemWrapper, 4u);
        }


    }

    /// <summary>
    /// Handle cleanup always runs. Memory is deleted only when bit 1 of deleteFlag is set.
    /// </summary>
    internal static unsafe void* destruct_d(DocItemWrapper* e, uint deleteFlag)
    {
        DocItemWrapper_ref_cleanup(e);
        if ((deleteFlag & 1u) != 0u)
        {
            delete((void*)e, 4u);
        }
        return e;
    }

    internal static unsafe void DocItemWrapper_Destruct(DocItemWrapper* e)
    {
        DocItemWrapper_ref_cleanup(e);
    }

    /// <summary>
    /// Every DocItem accessor follows the same path. It reads the wrapper pointer from the first
    /// int of e, GetDocItem resolves that wrapper's handle to the managed item, and the property is
    /// read or written. Strings are copied from native memory.
    /// </summary>
    internal static unsafe void SetDescription(DocItem* e, char* value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).Description = new string(value);
    }

    internal static unsafe void SetFileName(DocItem* e, char* value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).FileName = new string(value);
    }

    internal static unsafe void SetName(DocItem* e, char* value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).Name = new string(value);

    }

    internal static unsafe void SetTitle(DocItem* e, char* value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).Title = new string(value);

    }

    internal static unsafe void SetAddedBy(DocItem* e, char* value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).AddedBy = new string(value);


    }

    internal static unsafe void SetSize(DocItem* e, char* value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).Size = new string(value);
    }

    internal static unsafe void SetKeywords(DocItem* e, char* value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).Keywords = new string(value);
    }

    internal static unsafe void SetComments(DocItem* e, char* value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).Comments = new string(value);

    }

    internal static unsafe void SetFileLink(DocItem* e, char* value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).FileLink = new string(value);

    }

    internal static unsafe void SetDateAttached(DocItem* e, char* value)
    {
        // The date is passed as text in the DateAttachedInSeconds string and is not converted
        // here.
        GetDocItem((DocItemWrapper*)*(int*)e).DateAttachedInSeconds = new string(value);

    }

    internal static unsafe void SetID(DocItem* e, char* value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).ID = new string(value);

    }

    /// <summary>
    /// The flag arrives as a one-byte native bool and is written directly onto the managed item.
    /// </summary>
    internal static unsafe void SetIsChecked(DocItem* e, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).IsChecked = value;

    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsChecked(DocItem* e)
    {
        return GetDocItem((DocItemWrapper*)*(int*)e).IsChecked;
    }

    internal static unsafe void SetIsLocallyAttached(DocItem* e, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).IsLocallyAttached = value;

    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLocallyAttached(DocItem* e)
    {
        return GetDocItem((DocItemWrapper*)*(int*)e).IsLocallyAttached;

    }

    /// <summary>
    /// EntityKind and EntityType travel as 16-bit shorts in both directions.
    /// </summary>
    internal static unsafe void SetEntityKind(DocItem* e, short value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).EntityKind = value;


    }

    internal static unsafe short EntityKind(DocItem* e)
    {
        return GetDocItem((DocItemWrapper*)*(int*)e).EntityKind;
    }

    internal static unsafe void SetEntityType(DocItem* e, short value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).EntityType = value;


    }

    internal static unsafe short EntityType(DocItem* e)
    {
        return GetDocItem((DocItemWrapper*)*(int*)e).EntityType;

    }

    internal static unsafe void SetEntityID(DocItem* e, int value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).EntityIdent = value;
    }

    /// <summary>
    /// The identifier is cast to int on the way out, matching the int that SetEntityID accepts.
    /// </summary>
    internal static unsafe int EntityID(DocItem* e)
    {
        return (int)GetDocItem((DocItemWrapper*)*(int*)e).EntityIdent;

    }

    internal static unsafe void SetIPPRecordID(DocItem* e, char* value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).IPPRecordID = new string(value);

    }

    internal static unsafe void SetIsAttached(DocItem* e, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).IsAttached = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAttached(DocItem* e)
    {
        return GetDocItem((DocItemWrapper*)*(int*)e).IsAttached;

    }

    internal static unsafe void SetAttachedTo(DocItem* e, char* value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).AttachedTo = new string(value);

    }

    /// <summary>
    /// SizeNumeric carries the size as a number, while SetSize stores the text form separately.
    /// </summary>
    internal static unsafe void SetSizeNumeric(DocItem* e, int value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).SizeNumeric = value;

    }

    internal static unsafe int SizeNumeric(DocItem* e)
    {
        return (int)GetDocItem((DocItemWrapper*)*(int*)e).SizeNumeric;
    }

    internal static unsafe void SetUpdateID(DocItem* e, char* value)
    {
        GetDocItem((DocItemWrapper*)*(int*)e).UpdateID = new string(value);

    }

    /// <summary>
    /// Converts the int in the wrapper's first slot to a GCHandle and casts its target to the
    /// managed DocItem. A zero slot makes the conversion throw InvalidOperationException. A handle
    /// with no target set yields null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe DocCenterUI.ViewModel.DocItem GetDocItem(DocItemWrapper* e)
    {
        IntPtr target = new IntPtr(*(int*)e);
        GCHandle gCHandle = (GCHandle)(target);
        return (DocCenterUI.ViewModel.DocItem)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe DocItemWrapper* DocItemWrapper_DocItemWrapper_initWithAObject(
        DocItemWrapper* pWrapper,
        DocCenterUI.ViewModel.DocItem t)
    {
        // Sets the managed item as the target of the handle that DocItemWrapper_ref_init
        // allocated.
        GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)pWrapper));
        gCHandle.Target = t;
        return pWrapper;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void DocItemWrapper_ref_cleanup(DocItemWrapper* e)
    {
        // Frees the item's handle and zeroes the slot, so a later GetDocItem on this wrapper
        // throws instead of reading a freed handle.
        GCHandle gCHandle = (GCHandle)((IntPtr)(*(int*)e));
        gCHandle.Free();
        *(int*)e = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe DocItemWrapper* DocItemWrapper_ref_init(DocItemWrapper* e)
    {
        // Allocates an empty Normal handle for the item wrapper. This must run before
        // `_initWithAObject` and before any accessor.
        GCHandle value = GCHandle.Alloc((object)null);
        *(int*)e = (int)((IntPtr)value).ToPointer();
        return e;
    }
}
