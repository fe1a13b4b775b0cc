/*
 * Bridges native callers to managed features. Each static method takes raw pointers,
 * zero-terminated character buffers or native string objects, converts them to .NET strings and
 * passes them to a feature's singleton, repository or window. Native wrapper objects use only a
 * 32-bit slot at offset 0. That slot holds a window handle, a GCHandle, or the address of a native
 * block that holds a GCHandle, so the Construct, Assign, Alloc and Free helpers must agree on that
 * layout. Windows are hosted through QB2WPFBridge, whose host window handle goes back to the
 * native side, and static flags record whether the expense tracker, merge vendors and insights
 * windows are running. The home base calls share Globals.m_homebaseview, which
 * HomeBaseWindowCreate sets and HomeBaseWindowCleanup clears.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using HBServiceEngine;
using HBUI.View;
using HBUI.ViewModel;
using HomePageInsights.Model;
using HomePageInsights.ViewModel;
using InProductRegistration;
using InstallMigrationHelper;
using Intuit.QBWindows;
using IPNReconcileForm;
using IUSIntegrator;
using IUSWrapper;
using ManagedCommon.Utils;
using ManagedCommon.Utils.Tracing;
using MergeVendors;
using MergeVendors.Model;
using MergeVendors.View;
using QBExpenseTracker;
using QBExpenseTracker.Model;
using QBExpenseTracker.ViewModel;
using QBMoneyBar.Model;
using QBPayments;
using QBPayments.InvoiceIntuit;
using QBPayments.PaymentsIdentity;
using WPFTransactionsCommon.DataAccess;

internal unsafe partial class Module1
{
    /// <summary>
    /// The view-model pointer is not read; the lock is released on the pre-MFA screen singleton.
    /// </summary>
    internal static void EInvoiceViewModelReleaseRowLockForPaymentsPreMFA(EInvoiceViewModel* @object)
    {
        QBPaymentsPreMFAScreen.Instance.ReleaseRowLockForPaymentsPreMFA();
    }

    /// <summary>
    /// Construct and Destruct leave the native object untouched, since every call below goes to
    /// PaymentsIdentityManager.Instance and not to the object.
    /// </summary>
    internal static PaymentsIdentityViewModel* PaymentsIdentityViewModelConstruct(PaymentsIdentityViewModel* @object)
    {
        return @object;
    }

    internal static void PaymentsIdentityViewModelDestruct(PaymentsIdentityViewModel* @object)
    {
    }

    /// <summary>
    /// The manager's int result goes back to the native caller unchanged.
    /// </summary>
    internal static int PaymentsIdentityViewModelShouldShowLoginIcon(PaymentsIdentityViewModel* @object)
    {
        return PaymentsIdentityManager.Instance.ShouldShowLoginIcon();
    }

    internal static int PaymentsIdentityViewModelGetLoginStatus(PaymentsIdentityViewModel* @object)
    {
        return PaymentsIdentityManager.Instance.GetLoginStatus();
    }

    /// <summary>
    /// triggerPoint is read as a zero-terminated UTF-16 buffer. By the String(char*) rules a null
    /// pointer becomes an empty string, so the manager never receives null.
    /// </summary>
    internal static void PaymentsIdentityViewModelShowSetupWindow(PaymentsIdentityViewModel* @object, char* triggerPoint)
    {
        PaymentsIdentityManager.Instance.ShowPaymentsIdentitySetupWindow(new string(triggerPoint));
    }

    internal static void PaymentsIdentityViewModelSignIn(PaymentsIdentityViewModel* @object, char* triggerPoint)
    {
        PaymentsIdentityManager.Instance.PaymentsSignIn(new string(triggerPoint));
    }

    internal static void PaymentsIdentityViewModelLinkAccount(PaymentsIdentityViewModel* @object, char* triggerPoint)
    {
        PaymentsIdentityManager.Instance.LinkPaymentsAccount(new string(triggerPoint));
    }

    internal static void PaymentsIdentityViewModelScheduleRealmAccessCheck(PaymentsIdentityViewModel* @object)
    {
        PaymentsIdentityManager.Instance.ScheduleRealmAccessCheck();
    }

    internal static void PaymentsIdentityViewModelClearInstance(PaymentsIdentityViewModel* @object)
    {
        PaymentsIdentityManager.Instance.ClearPaymentsIdentityManagerInstance();
    }

    internal static void PaymentsIdentityViewModelReset(PaymentsIdentityViewModel* @object)
    {
        PaymentsIdentityManager.Instance.PaymentsIdentityReset();
    }

    internal static void PaymentsIdentityViewModelSignOut(PaymentsIdentityViewModel* @object, char* triggerPoint)
    {
        PaymentsIdentityManager.Instance.PaymentsSignOut(new string(triggerPoint));
    }

    internal static void PaymentsIdentityViewModelPTQSignOut(PaymentsIdentityViewModel* @object)
    {
        PaymentsIdentityManager.Instance.PTQSignOut();
    }

    /// <summary>
    /// Both the flag and the result are marshalled as one-byte booleans (U1), so native code passes
    /// and reads a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool PaymentsIdentityViewModelSignInUsingPaymentsIdentity(PaymentsIdentityViewModel* @object, [MarshalAs(UnmanagedType.U1)] bool showLoginPrompt)
    {
        return PaymentsIdentityManager.Instance.SignInUsingPaymentsIdentity(showLoginPrompt);
    }

    internal static InvoiceIntuitViewModel* InvoiceIntuitViewModelConstruct(InvoiceIntuitViewModel* @object)
    {
        return @object;
    }

    internal static void InvoiceIntuitViewModelDestruct(InvoiceIntuitViewModel* @object)
    {
    }

    /// <summary>
    /// Opens the window through the InvoiceIntuitMgr singleton; the wrapper pointer is not read.
    /// </summary>
    internal static void InvoiceIntuitViewModelShowWindow(InvoiceIntuitViewModel* @object)
    {
        InvoiceIntuitMgr.Instance.ShowInvoiceIntuitWindow();
    }

    internal static QBDTAppShellEnvironmentConfig* QBDTAppShellEnvironmentConfigConstruct(QBDTAppShellEnvironmentConfig* @object)
    {
        return @object;
    }

    internal static void QBDTAppShellEnvironmentConfigDestruct(QBDTAppShellEnvironmentConfig* @object)
    {
    }

    internal static BillTrackerViewModel* BillTrackerViewModelCopy(BillTrackerViewModel* @object, BillTrackerViewModel* other)
    {
        return @object;
    }

    /// <summary>
    /// The model wrapper's first 32 bits hold the address of a separate view-model event wrapper.
    /// When that address is set, the wrapper's GCHandle is freed before its 4-byte block is
    /// deleted; after the delete the handle value could no longer be read.
    /// </summary>
    internal static void QBExpenseTrackerModelEventWrapperDestruct(QBExpenseTrackerModelEventWrapper* @object)
    {
        QBExpenseTrackerViewModelEventWrapper* ptr = (QBExpenseTrackerViewModelEventWrapper*)*(int*)@object;
        if (ptr != null)
        {
            ExpenseTrackerEventHandleFree(ptr);
            delete(ptr, 4U);
        }
    }

    /// <summary>
    /// Frees the GCHandle first, then deletes the 4-byte block only when bit 0 of deleteFlag is
    /// set. With 0 only the handle is released; with 1 the memory goes too. The original pointer is
    /// returned either way.
    /// </summary>
    internal static void* QBExpenseTrackerViewModelEventWrapperDelete(QBExpenseTrackerViewModelEventWrapper* @object, uint deleteFlag)
    {
        ExpenseTrackerEventHandleFree(@object);
        if ((deleteFlag & 1U) != 0U)
        {
            delete(@object, 4U);
        }
        return @object;
    }

    /// <summary>
    /// Only the handle is freed; the wrapper's memory stays with the caller.
    /// </summary>
    internal static void QBExpenseTrackerViewModelEventWrapperDestruct(QBExpenseTrackerViewModelEventWrapper* @object)
    {
        ExpenseTrackerEventHandleFree(@object);
    }

    /// <summary>
    /// The XML is stored on the singleton before AddUpdateDeleteVendorName runs, because that call
    /// takes only the operation code. Swapping the two lines would apply the operation to the
    /// previously stored XML.
    /// </summary>
    internal static void BillTrackerViewModelAddUpdateDeleteVendorName(BillTrackerViewModel* @object, char* vendorName, int operation)
    {
        QBExpenseTrackerViewModal.Instance.AddUpdateDeleteVendorXml = new string(vendorName);
        QBExpenseTrackerViewModal.Instance.AddUpdateDeleteVendorName(operation);
    }

    internal static BillTrackerViewModel* BillTrackerViewModelConstruct(BillTrackerViewModel* @object)
    {
        return @object;
    }

    internal static void BillTrackerViewModelDestruct(BillTrackerViewModel* @object)
    {
    }

    /// <summary>
    /// Converts the buffer and stores it on the view-model singleton; a null pointer is stored as
    /// an empty string.
    /// </summary>
    internal static void BillTrackerViewModelSetMoneyBarXML(BillTrackerViewModel* @object, char* ExpenseTrackerXML)
    {
        QBExpenseTrackerViewModal.Instance.MoneyBarXML = new string(ExpenseTrackerXML);
    }

    internal static void BillTrackerViewModelSetAllVendorNameXML(BillTrackerViewModel* @object, char* allVendorNameXml)
    {
        QBExpenseTrackerViewModal.Instance.AllVendorNameXML = new string(allVendorNameXml);
    }

    /// <summary>
    /// Does nothing when the wrapper pointer is null or the bill-tracker loader has not been
    /// created. The model returned by QBWPFTransactionWrapper_GetTxnModel is cast to
    /// QBAllIncomeTransactionEntity, so any other model type throws InvalidCastException here.
    /// </summary>
    internal static void BillTrackerViewModelAddNewTxnEntity(BillTrackerViewModel* @object, QBWPFTransactionWrapper* ptrQbTxnEntity)
    {
        if (ptrQbTxnEntity != null)
        {
            if (WPFEntityLoaderFactory.WPFEntityLoaderBT != null)
            {
                WPFEntityLoaderFactory.WPFEntityLoaderBT.AddNewTxnEntity((QBAllIncomeTransactionEntity)QBWPFTransactionWrapper_GetTxnModel(ptrQbTxnEntity));
            }
        }
    }

    /// <summary>
    /// Unlike the setters above, a null buffer is skipped rather than turned into an empty string.
    /// The call is also skipped when no loader exists.
    /// </summary>
    internal static void BillTrackerViewModelAddNewXMLEntity(BillTrackerViewModel* @object, char* moneybarXML)
    {
        if (moneybarXML != null)
        {
            if (WPFEntityLoaderFactory.WPFEntityLoaderBT != null)
            {
                WPFEntityLoaderFactory.WPFEntityLoaderBT.AddNewXMLEntity(new string(moneybarXML));
            }
        }
    }

    internal static void BillTrackerViewModelUpdateXMLEntity(BillTrackerViewModel* @object, char* moneybarXML)
    {
        if (moneybarXML != null)
        {
            if (WPFEntityLoaderFactory.WPFEntityLoaderBT != null)
            {
                WPFEntityLoaderFactory.WPFEntityLoaderBT.UpdateXMLEntity(new string(moneybarXML));
            }
        }
    }

    /// <summary>
    /// Does nothing when no loader exists.
    /// </summary>
    internal static void BillTrackerViewModelRefreshCacheList(BillTrackerViewModel* @object)
    {
        if (WPFEntityLoaderFactory.WPFEntityLoaderBT != null)
        {
            WPFEntityLoaderFactory.WPFEntityLoaderBT.RefreshCacheListOnLinkedTransChange();
        }
    }

    /// <summary>
    /// Uses the same null checks and cast as BillTrackerViewModelAddNewTxnEntity.
    /// </summary>
    internal static void BillTrackerViewModelUpdateTxnEntity(BillTrackerViewModel* @object, QBWPFTransactionWrapper* ptrQbTxnEntity)
    {
        if (ptrQbTxnEntity != null)
        {
            if (WPFEntityLoaderFactory.WPFEntityLoaderBT != null)
            {
                WPFEntityLoaderFactory.WPFEntityLoaderBT.UpdateTxnEntity((QBAllIncomeTransactionEntity)QBWPFTransactionWrapper_GetTxnModel(ptrQbTxnEntity));
            }
        }
    }

    /// <summary>
    /// The int id is widened to long for the loader, and negative ids keep their sign.
    /// </summary>
    internal static void BillTrackerViewModelDeleteTxnEntity(BillTrackerViewModel* @object, int txnId)
    {
        if (WPFEntityLoaderFactory.WPFEntityLoaderBT != null)
        {
            WPFEntityLoaderFactory.WPFEntityLoaderBT.DeleteTxnEntity((long)txnId);
        }
    }

    /// <summary>
    /// Does nothing when no loader exists.
    /// </summary>
    internal static void BillTrackerViewModelDeleteTxnCompleted(BillTrackerViewModel* @object)
    {
        if (WPFEntityLoaderFactory.WPFEntityLoaderBT != null)
        {
            WPFEntityLoaderFactory.WPFEntityLoaderBT.DeleteTxnCompleted();
        }
    }

    /// <summary>
    /// The wrapper's first 32 bits hold a handle made by ExpenseTrackerEventHandleAlloc. Only its
    /// Target is replaced, so the handle value stays the same and nothing new is allocated. The
    /// wrapper is returned for chained assignment.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static QBExpenseTrackerViewModelEventWrapper* ExpenseTrackerEventHandleAssign(QBExpenseTrackerViewModelEventWrapper* @object, QBExpenseTrackerViewModelEvent value)
    {
        var intPtr = new IntPtr(*(int*)@object);
        var gCHandle = (GCHandle)intPtr;
        gCHandle.Target = value;
        return @object;
    }

    /// <summary>
    /// Frees the handle and sets the slot to 0. Converting 0 back to a GCHandle throws
    /// InvalidOperationException, so Free or Assign must not run again until a new Alloc.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static void ExpenseTrackerEventHandleFree(QBExpenseTrackerViewModelEventWrapper* @object)
    {
        var intPtr = new IntPtr(*(int*)@object);
        var gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)@object = 0;
    }

    /// <summary>
    /// Allocates a normal handle with a null target, which ExpenseTrackerEventHandleAssign fills
    /// later. The handle is stored as a 32-bit value in the 4-byte slot that the other helpers
    /// read.
    /// </summary>
    [SecuritySafeCritical, DebuggerStepThrough]
    internal static QBExpenseTrackerViewModelEventWrapper* ExpenseTrackerEventHandleAlloc(QBExpenseTrackerViewModelEventWrapper* @object)
    {
        var intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)@object = (int)intPtr;
        return @object;
    }

    internal static ExpenseTrackerWindow* ExpenseTrackerWindowCopy(ExpenseTrackerWindow* @object, ExpenseTrackerWindow* other)
    {
        return @object;
    }

    internal static ExpenseTrackerWindow* ExpenseTrackerWindowAssign(ExpenseTrackerWindow* @object, ExpenseTrackerWindow* other)
    {
        return @object;
    }

    internal static ExpenseTrackerWindow* ExpenseTrackerWindowConstruct(ExpenseTrackerWindow* @object)
    {
        return @object;
    }

    /// <summary>
    /// Shared flag. ExpenseTrackerWindowCreate sets it true, and otherwise it changes only through
    /// ExpenseTrackerWindowSetRunning; ExpenseTrackerWindowIsRunning reports it.
    /// </summary>
    internal static bool ExpenseTrackerIsRunning;

    /// <summary>
    /// The parent handle is stored on QBExpenseTrackerDataRepository before the view is shown, so
    /// it is in place from the view's first use. The running flag is set once Show returns. The
    /// handle returned is the bridge's host window, not the parent.
    /// </summary>
    internal static HWND__* ExpenseTrackerWindowCreate(HWND__* parent, int x, int y, int width, int height)
    {
        var qb2WPFBridge = new QB2WPFBridge(new IntPtr(parent), x, y, width, height);
        QBExpenseTrackerDataRepository.Instance.QBParent = new IntPtr(parent);
        qb2WPFBridge.Show(new QBExpenseTrackerView());
        ExpenseTrackerIsRunning = true;
        var hostWnd = qb2WPFBridge.GetHostWnd();
        return (HWND__*)hostWnd.ToPointer();
    }

    internal static void ExpenseTrackerWindowSetRunning([MarshalAs(UnmanagedType.U1)] bool isRunning)
    {
        ExpenseTrackerIsRunning = isRunning;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ExpenseTrackerWindowIsRunning()
    {
        return ExpenseTrackerIsRunning;
    }

    internal static MergeVendorsWindow* MergeVendorsWindowCopy(MergeVendorsWindow* @object, MergeVendorsWindow* other)
    {
        return @object;
    }

    internal static MergeVendorsWindow* MergeVendorsWindowAssign(MergeVendorsWindow* @object, MergeVendorsWindow* other)
    {
        return @object;
    }

    internal static MergeVendorsWindow* MergeVendorsWindowConstruct(MergeVendorsWindow* @object)
    {
        return @object;
    }

    /// <summary>
    /// Any exception from LaunchWindow is caught and discarded, so this call never reports a
    /// failure to the native side.
    /// </summary>
    internal static void MergeVendorsWindowLaunch()
    {
        try
        {
            LaunchMergeVendorsWindow.LaunchWindow();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Shared flag. MergeVendorsWindowCreate sets it true, and otherwise it changes only through
    /// MergeVendorsWindowSetRunning.
    /// </summary>
    internal static bool MergeVendorsIsRunning;

    /// <summary>
    /// Follows the same order as ExpenseTrackerWindowCreate: parent stored on the repository,
    /// wizard shown, flag set, host handle returned.
    /// </summary>
    internal static HWND__* MergeVendorsWindowCreate(HWND__* parent, int x, int y, int width, int height)
    {
        var qb2WPFBridge = new QB2WPFBridge(new IntPtr(parent), x, y, width, height);
        MergeVendorsDataRepository.Instance.QBParent = new IntPtr(parent);
        qb2WPFBridge.Show(new MergeVendorsUIWizard());
        MergeVendorsIsRunning = true;
        var hostWnd = qb2WPFBridge.GetHostWnd();
        return (HWND__*)hostWnd.ToPointer();
    }

    internal static void MergeVendorsWindowSetRunning([MarshalAs(UnmanagedType.U1)] bool isRunning)
    {
        MergeVendorsIsRunning = isRunning;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool MergeVendorsWindowIsRunning()
    {
        return MergeVendorsIsRunning;
    }

    /// <summary>
    /// The window object is one 32-bit slot holding the native handle. HomeBaseWindowConstruct sets
    /// it to 0, so a null result means no handle has been assigned.
    /// </summary>
    internal static HWND__* HomeBaseWindowGetHandle(HomeBaseWindow* @object)
    {
        return (HWND__*)*(int*)@object;
    }

    /// <summary>
    /// Copies only the handle value, so both objects refer to the same window.
    /// </summary>
    internal static HomeBaseWindow* HomeBaseWindowAssign(HomeBaseWindow* @object, HomeBaseWindow* other)
    {
        *(int*)@object = *(int*)other;
        return @object;
    }

    internal static HomeBaseWindow* HomeBaseWindowConstruct(HomeBaseWindow* @object)
    {
        *(int*)@object = 0;
        return @object;
    }

    /// <summary>
    /// Reads a 32-bit std::basic_string in its small-buffer layout. The value at byte offset 20 is
    /// the capacity: below 16 the characters sit inline from offset 0, otherwise the first 32 bits
    /// point to a heap buffer. For example, capacity 15 is read in place and capacity 31 through
    /// the pointer. Bytes are read up to the first zero. Nothing happens when the home base view
    /// does not exist.
    /// </summary>
    internal static void HomeBaseWindowSetCompanyInfo(std.basic_string* strHomeBaseInfo)
    {
        if (Globals.m_homebaseview != null)
        {
            var small = 16u > *(uint*)((byte*)strHomeBaseInfo + 20);
            sbyte* str;
            if (small)
            {
                str = (sbyte*)strHomeBaseInfo;
            }
            else
            {
                str = (sbyte*)*(int*)strHomeBaseInfo;
            }
            HomeBaseViewModel.Instance.SetCompanyInfo(new string(str));
        }
    }

    /// <summary>
    /// Cleans the view, then the view-model singleton, then clears the global. Later
    /// SetCompanyInfo, SetRegistrationStatus and RefreshAppStatus calls then do nothing until
    /// HomeBaseWindowCreate runs again, and a second Cleanup is a no-op.
    /// </summary>
    internal static void HomeBaseWindowCleanup()
    {
        if (Globals.m_homebaseview != null)
        {
            Globals.m_homebaseview.Cleanup();
            HomeBaseViewModel.Instance.Cleanup();
            Globals.m_homebaseview = null;
        }
    }

    internal static void HomeBaseWindowSetRegistrationStatus()
    {
        if (Globals.m_homebaseview != null)
        {
            Globals.m_homebaseview.SetRegistrationStatus();
        }
    }

    /// <summary>
    /// The view is stored in Globals.m_homebaseview before Show, so the other HomeBaseWindow calls
    /// can reach it. No running flag is kept for this window.
    /// </summary>
    internal static HWND__* HomeBaseWindowCreate(HWND__* parent, int x, int y, int width, int height)
    {
        var qb2WPFBridge = new QB2WPFBridge(new IntPtr(parent), x, y, width, height);
        var homeBaseView = new HomeBaseView();
        Globals.m_homebaseview = homeBaseView;
        qb2WPFBridge.Show(homeBaseView);
        var hostWnd = qb2WPFBridge.GetHostWnd();
        return (HWND__*)hostWnd.ToPointer();
    }

    /// <summary>
    /// Uses the same std::basic_string decoding as HomeBaseWindowSetCompanyInfo and is skipped when
    /// no view exists.
    /// </summary>
    internal static void HomeBaseWindowRefreshAppStatus(std.basic_string* serviceId)
    {
        if (Globals.m_homebaseview != null)
        {
            var small = 16u > *(uint*)((byte*)serviceId + 20);
            sbyte* str;
            if (small)
            {
                str = (sbyte*)serviceId;
            }
            else
            {
                str = (sbyte*)*(int*)serviceId;
            }
            Globals.m_homebaseview.RefreshAppStatus(new string(str));
        }
    }

    /// <summary>
    /// Decodes each std::basic_string with the same capacity test, then passes name, id and subtype
    /// in that order. Unlike the calls above, it does not depend on the home base view existing.
    /// </summary>
    internal static void HomeBaseWindowLoadServiceAndLaunch(std.basic_string* serviceName, std.basic_string* serviceId, std.basic_string* serviceSubtypeId)
    {
        var small = 16u > *(uint*)((byte*)serviceSubtypeId + 20);
        sbyte* str;
        if (small)
        {
            str = (sbyte*)serviceSubtypeId;
        }
        else
        {
            str = (sbyte*)*(int*)serviceSubtypeId;
        }
        var small2 = 16u > *(uint*)((byte*)serviceId + 20);
        sbyte* str2;
        if (small2)
        {
            str2 = (sbyte*)serviceId;
        }
        else
        {
            str2 = (sbyte*)*(int*)serviceId;
        }
        var small3 = 16u > *(uint*)((byte*)serviceName + 20);
        sbyte* str3;
        if (small3)
        {
            str3 = (sbyte*)serviceName;
        }
        else
        {
            str3 = (sbyte*)*(int*)serviceName;
        }
        QBServiceManager.Instance.LoadServiceAndLaunch(new string(str3), new string(str2), new string(str));
    }

    internal static void HomeBaseWindowUnloadServices()
    {
        QBServiceManager.Instance.UnloadServices();
    }

    /// <summary>
    /// Uses the same single 32-bit handle slot as HomeBaseWindow.
    /// </summary>
    internal static HWND__* HomePageInsightsWindowGetHandle(HomePageInsightsWindow* @object)
    {
        return (HWND__*)*(int*)@object;
    }

    internal static HomePageInsightsWindow* HomePageInsightsWindowAssign(HomePageInsightsWindow* @object, HomePageInsightsWindow* other)
    {
        *(int*)@object = *(int*)other;
        return @object;
    }

    internal static HomePageInsightsWindow* HomePageInsightsWindowConstruct(HomePageInsightsWindow* hpi)
    {
        return hpi;
    }

    /// <summary>
    /// The permission flag is set before the refresh, so RefreshAllWidgets runs with it. force is
    /// passed through unchanged. Errors are logged and then rethrown to the caller.
    /// </summary>
    internal static void HomePageInsightsWindowHomePageLoad([MarshalAs(UnmanagedType.U1)] bool force, [MarshalAs(UnmanagedType.U1)] bool permissionFlag)
    {
        try
        {
            InsightsRepository.SetPermissionsFlag(permissionFlag);
            InsightsRepository.Instance.RefreshAllWidgets(force);
        }
        catch (Exception ex)
        {
            TraceMessage.Error("HomePageInsightsWindow::HomePageLoad - Error in loading homepageinsights " + ex);
            throw;
        }
    }

    /// <summary>
    /// true prints as PDF and false opens a preview. Errors are logged and not rethrown.
    /// </summary>
    internal static void HomePageInsightsWindowPrintInsightsTab([MarshalAs(UnmanagedType.U1)] bool isPDFPrint)
    {
        try
        {
            if (isPDFPrint)
            {
                InsightsViewModelFactory.GetInsightsTabView().PrintAsPdf();
            }
            else
            {
                InsightsViewModelFactory.GetInsightsTabView().DoPreview();
            }
        }
        catch (Exception ex)
        {
            TraceMessage.Error("HomePageInsightsWindow::PrintInsightsTab - Error in printing homepageinsights " + ex);
        }
    }

    /// <summary>
    /// Errors are logged and not rethrown.
    /// </summary>
    internal static void HomePageInsightsWindowSetLeftNavStatus([MarshalAs(UnmanagedType.U1)] bool isVisible)
    {
        try
        {
            InsightsRepository.SetLeftNavStatus(isVisible);
        }
        catch (Exception ex)
        {
            TraceMessage.Error("HomePageInsightsWindow::SetLeftNavStatus " + ex);
        }
    }

    /// <summary>
    /// As in HomePageLoad, the permission flag is set first; only widgets marked dirty are then
    /// refreshed. Errors are rethrown after logging.
    /// </summary>
    internal static void HomePageInsightsWindowRefreshDirtyWidgets([MarshalAs(UnmanagedType.U1)] bool permissionFlag)
    {
        try
        {
            InsightsRepository.SetPermissionsFlag(permissionFlag);
            InsightsRepository.Instance.RefreshDirtyWidgets();
        }
        catch (Exception ex)
        {
            TraceMessage.Error("HomePageInsightsWindow::RefreshDirtyWidgets - Error in RefreshDirtyWidgets " + ex);
            throw;
        }
    }

    /// <summary>
    /// Marks one widget for the next RefreshDirtyWidgets. Errors are rethrown after logging.
    /// </summary>
    internal static void HomePageInsightsWindowMarkWidgetDirty(int widgetId)
    {
        try
        {
            InsightsRepository.Instance.MarkWidgetDirty(widgetId);
        }
        catch (Exception ex)
        {
            TraceMessage.Error("HomePageInsightsWindow::MarkWidgetDirty - Error in MarkWidgetDirty " + ex);
            throw;
        }
    }

    /// <summary>
    /// Calls the static CoFileOpen, while HomePageInsightsWindowCoFileClosed goes through Instance.
    /// Errors on open are only logged; errors on close are rethrown.
    /// </summary>
    internal static void HomePageInsightsWindowCoFileOpened()
    {
        try
        {
            InsightsRepository.CoFileOpen();
        }
        catch (Exception ex)
        {
            TraceMessage.Error("HomePageInsightsWindow::CoFileOpened - Error in launching homepageinsights " + ex);
        }
    }

    internal static void HomePageInsightsWindowCoFileClosed()
    {
        try
        {
            InsightsRepository.Instance.CoFileClose();
        }
        catch (Exception ex)
        {
            TraceMessage.Error("HomePageInsightsWindow::CoFileClosed - Error in CoFileClosed " + ex);
            throw;
        }
    }

    /// <summary>
    /// Has no try block, so any exception reaches the caller directly.
    /// </summary>
    internal static void HomePageInsightsWindowLogTabClick(int id)
    {
        QuickBaseLogger.LogInsightsTabClickInfo(id);
    }

    /// <summary>
    /// Changed only through HomePageInsightsWindowSetRunning; no method here sets it on window
    /// creation.
    /// </summary>
    internal static bool HomePageInsightsIsRunning;

    internal static void HomePageInsightsWindowSetRunning([MarshalAs(UnmanagedType.U1)] bool isRunning)
    {
        HomePageInsightsIsRunning = isRunning;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HomePageInsightsWindowIsRunning()
    {
        return HomePageInsightsIsRunning;
    }

    /// <summary>
    /// Passes the new size to the repository. Errors are rethrown after logging.
    /// </summary>
    internal static void HomePageInsightsWindowHomePageResized(int width, int height)
    {
        try
        {
            InsightsRepository.Instance.UpdateWpfDimensions(width, height);
        }
        catch (Exception ex)
        {
            TraceMessage.Error("HomePageInsightsWindow::HomePageResized - Error in launching homepageinsights " + ex);
            throw;
        }
    }

    /// <summary>
    /// The IAMHydration and IFeaturesSync wrappers hold no managed state; Copy and Construct return
    /// the target unchanged.
    /// </summary>
    internal static IAMHydration* IAMHydrationCopy(IAMHydration* @object, IAMHydration* other)
    {
        return @object;
    }

    internal static IAMHydration* IAMHydrationConstruct(IAMHydration* @object)
    {
        return @object;
    }

    internal static void IAMHydrationDestruct(IAMHydration* @object)
    {
    }

    internal static IFeaturesSync* IFeaturesSyncCopy(IFeaturesSync* @object, IFeaturesSync* other)
    {
        return @object;
    }

    internal static IFeaturesSync* IFeaturesSyncConstruct(IFeaturesSync* @object)
    {
        return @object;
    }

    internal static void IFeaturesSyncDestruct(IFeaturesSync* @object)
    {
    }

    /// <summary>
    /// All three values are passed as strings, including the interval, so any parsing happens in
    /// PayFeaturesSync.
    /// </summary>
    internal static void IFeaturesSyncSetHttpWebRequestParams(char* UrlParams, char* strPostData, char* strInterval)
    {
        PayFeaturesSync.PayFeaturesSync.SetHttpWebRequestParams(new string(UrlParams), new string(strPostData), new string(strInterval));
    }

    internal static void IFeaturesSyncFreeAllResources()
    {
        PayFeaturesSync.PayFeaturesSync.FreeAllResources();
    }

    internal static ProductRegistration* ProductRegistrationCopy(ProductRegistration* @object, ProductRegistration* other)
    {
        return @object;
    }

    internal static ProductRegistration* ProductRegistrationAssign(ProductRegistration* @object, ProductRegistration* other)
    {
        return @object;
    }

    internal static ProductRegistration* ProductRegistrationConstruct(ProductRegistration* @object)
    {
        return @object;
    }

    /// <summary>
    /// Returns the RegistrationMgr result code unchanged.
    /// </summary>
    internal static int ProductRegistrationActivateProduct()
    {
        return RegistrationMgr.ActivateProduct();
    }

    /// <summary>
    /// Returns 0 when CanProceedForMigration passes and ActivateQB succeeds. Returns 1 when
    /// CanProceedForMigration fails, and activation is then not tried. Returns 2 when the checks
    /// pass but ActivateQB fails. The initial 0 is always overwritten.
    /// </summary>
    internal static int ProductRegistrationValidateForMigration(char* licenseNumber, char* eoc)
    {
        var text = new string(licenseNumber);
        var result=0;
        var flag = ValidationHelper.CanProceedForMigration(text, new string(eoc));
        if (flag)
        {
            var flag2 = ValidationHelper.ActivateQB(text);
            if (flag2)
            {
                result = 0;
            }
            else
            {
                result = 2;
            }
        }
        else
        {
            result = 1;
        }
        return result;
    }

    internal static IPDFact* IPDFactCopy(IPDFact* @object, IPDFact* other)
    {
        return @object;
    }

    internal static IPDFact* IPDFactConstruct(IPDFact* @object)
    {
        return @object;
    }

    internal static void IPDFactDestruct(IPDFact* @object)
    {
    }

    /// <summary>
    /// Failures inside the reflective call are logged by InvokeFactEngineAPIMethod itself, so this
    /// catch sees only exceptions raised outside it.
    /// </summary>
    internal static void IPDFactInvokeCmdTest()
    {
        try
        {
            InvokeFactEngineAPIMethod(IPDFactConstants.AssemblyName, IPDFactConstants.TypeName, IPDFactConstants.CmdTestMethodName, null);
        }
        catch (Exception ex)
        {
            TraceMessage.Error("FeaturesInterop IPDFactInterop.cpp: Exception occurs while loading FactsEngine.API.dll " + ex);
        }
    }

    /// <summary>
    /// Builds the single dictionary argument: API version "1" formatted with the invariant culture,
    /// the company connection string, and each flag as lowercase "true" or "false". The multi-user
    /// entry comes from ProxyToQb, not from a parameter. If building fails, for example through a
    /// duplicate key in Dictionary.Add, the error is logged and the method is not invoked.
    /// </summary>
    internal static void IPDFactInvokeNotifyQBStatus([MarshalAs(UnmanagedType.U1)] bool bOptInStatus, [MarshalAs(UnmanagedType.U1)] bool bCFOpen, [MarshalAs(UnmanagedType.U1)] bool bServerMode, [MarshalAs(UnmanagedType.U1)] bool bControlledRelease, [MarshalAs(UnmanagedType.U1)] bool bIPDFactsEnabledForMultiUser)
    {
        try
        {
            var connectionString = new string(GetCompanyFileConnectionString());
            var isMultiUserMode = IPDFactIsMultiUserMode();
            var dictionary = new Dictionary<string, string>();
            dictionary.Add(IPDFactConstants.APIVersionString, string.Format(CultureInfo.InvariantCulture, "{0}", 1));
            dictionary.Add(IPDFactConstants.ConnectionString, connectionString);
            dictionary.Add(IPDFactConstants.OptInStatus, bOptInStatus ? "true" : "false");
            dictionary.Add(IPDFactConstants.CFOpen, bCFOpen ? "true" : "false");
            dictionary.Add(IPDFactConstants.MultiUserMode, isMultiUserMode ? "true" : "false");
            dictionary.Add(IPDFactConstants.ServerMode, bServerMode ? "true" : "false");
            dictionary.Add(IPDFactConstants.ControlledRelease, bControlledRelease ? "true" : "false");
            dictionary.Add(IPDFactConstants.IPDFactsEnabledForMultiUser, bIPDFactsEnabledForMultiUser ? "true" : "false");
            var methodParameters = new object[] { dictionary };
            InvokeFactEngineAPIMethod(IPDFactConstants.AssemblyName, IPDFactConstants.TypeName, IPDFactConstants.MethodName, methodParameters);
        }
        catch (Exception ex)
        {
            TraceMessage.Error("Error in IPDFact::InvokeNotifyQBStatus " + ex);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IPDFactIsMultiUserMode()
    {
        // A new proxy is created on each call.
        return new ProxyToQb().IsMultiUserMode();
    }

    /// <summary>
    /// The assembly is looked up in the executing assembly's directory. A missing file is logged at
    /// Info level and the method returns. Otherwise the file is loaded, the type and a public
    /// method are found by name, and the method is invoked as static with a null target. A missing
    /// type or method gives null and then NullReferenceException, overloads give
    /// AmbiguousMatchException, and errors in the target arrive wrapped in
    /// TargetInvocationException. All of these are logged here and not rethrown.
    /// </summary>
    internal static void InvokeFactEngineAPIMethod(string assemblyName, string typeName, string methodName, object[] methodParameters)
    {
        try
        {
            var assemblyPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), assemblyName);
            if (!File.Exists(assemblyPath))
            {
                TraceMessage.Info(string.Format("FeaturesInterop IPDFactInterop.cpp: Unable to find assembly {0} with path:{1}", assemblyName, assemblyPath));
            }
            else
            {
                Assembly.LoadFile(assemblyPath).GetType(typeName).GetMethod(methodName)
                    .Invoke(null, methodParameters);
            }
        }
        catch (Exception ex)
        {
            TraceMessage.Error(string.Format("FeaturesInterop IPDFactInterop.cpp: Exception invoking {0}.{1} in assembly {2}; Error:{3}", typeName, methodName, assemblyName, ex.ToString()));
        }
    }

    /// <summary>
    /// Uses the same single 32-bit handle slot as HomeBaseWindow.
    /// </summary>
    internal static HWND__* IPNReconcileFormWindowGetHandle(IPNReconcileFormWindow* @object)
    {
        return (HWND__*)*(int*)@object;
    }

    internal static IPNReconcileFormWindow* IPNReconcileFormWindowAssign(IPNReconcileFormWindow* @object, IPNReconcileFormWindow* other)
    {
        *(int*)@object = *(int*)other;
        return @object;
    }

    internal static IPNReconcileFormWindow* IPNReconcileFormWindowConstruct(IPNReconcileFormWindow* form)
    {
        return form;
    }

    /// <summary>
    /// Position and size are set before ShowDialog, which blocks until the window closes. The
    /// handle returned is the parent passed in, not one for the reconcile window.
    /// </summary>
    internal static HWND__* IPNReconcileFormWindowShow(HWND__* parent, int x, int y, int width, int height, char* url)
    {
        var ipnreconcileWPFWindow = new IPNReconcileWPFWindow(new string(url));
        if (ipnreconcileWPFWindow != null)
        {
            ipnreconcileWPFWindow.QBParent = new IntPtr(parent);
            ipnreconcileWPFWindow.Left = x;
            ipnreconcileWPFWindow.Top = y;
            ipnreconcileWPFWindow.Width = width;
            ipnreconcileWPFWindow.Height = height;
            ipnreconcileWPFWindow.ShowDialog();
        }
        return parent;
    }

    /// <summary>
    /// Allocates a 4-byte native block and stores in it a GCHandle to a new IUSIntegratorClass. The
    /// block's address goes into the helper's first 32 bits, giving the chain helper, block,
    /// handle, integrator, which IUSHelperGetIntegrator follows.
    /// </summary>
    internal static IUSHelper* IUSHelperConstruct(IUSHelper* @object)
    {
        var slot = (IUSIntegratorHandle*)@new(4U);
        *(int*)slot = (int)(IntPtr)GCHandle.Alloc(new IUSIntegratorClass());
        *(int*)@object = (int)slot;
        return @object;
    }

    /// <summary>
    /// Copies only the block address, so both helpers share one integrator and one handle.
    /// </summary>
    internal static IUSHelper* IUSHelperAssign(IUSHelper* @object, IUSHelper* other)
    {
        *(int*)@object = *(int*)other;
        return @object;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IUSHelperDoesGrantExist(IUSHelper* @object, char* offeringId)
    {
        return false;
    }

    internal static void IUSHelperUpdateEINToRealm(IUSHelper* @object, char* ein)
    {
        IRealm realm = null;
        // Errors are caught by type below, with the general Exception clause last so the specific
        // clauses are reached. Each clause logs only the message and none rethrows.
        try
        {
            bool flag;
            if (ein != null)
            {
                // Counts UTF-16 units up to the terminating zero. A null or empty ein is logged
                // and nothing is sent, while for example "12-3456789" gives length 10 and
                // proceeds.
                var ptr = ein;
                while (*(ushort*)ptr != 0)
                {
                    ptr++;
                }
                flag = ptr - ein != 0;
            }
            else
            {
                flag = false;
            }
            if (flag)
            {
                // The company info is read from the integrator with false. A null realm is logged
                // and the method returns without sending anything.
                realm = IUSHelperGetIntegrator((IUSIntegratorHandle*)*(int*)@object).ReadCompanyInfo(false);
                if (realm == null)
                {
                    TraceMessage.Error("FeaturesInterop IUSHelper.cpp: Error reading company info in UpdateEINToRealm");
                    return;
                }
                // The realm's tax identifiers are replaced by this single US/EIN entry, not merged
                // with any existing ones.
                var array = new IRealm._taxIdentifier[1];
                array[0].taxRegion = "US";
                array[0].taxIdentifierType = "EIN";
                array[0].taxIdentifierValue = new string(ein);
                realm.taxIdentifier = array;
                // The realm is passed by ref, so the integrator may replace the local reference.
                IUSHelperGetIntegrator((IUSIntegratorHandle*)*(int*)@object).UpdateCompanyInfoToServer(ref realm);
            }
            else
            {
                TraceMessage.Error("FeaturesInterop IUSHelper.cpp: Error, invalid argument for EIN in UpdateEINToRealm");
            }
        }
        catch (IUSIntegratorException ex)
        {
            TraceMessage.Error("FeaturesInterop IUSHelper.cpp: IUSIntegratorException occurred in UpdateEINToRealm function: " + ex.Message);
        }
        catch (IUSWrapperException ex)
        {
            TraceMessage.Error("FeaturesInterop IUSHelper.cpp: IUSWrapperException occurred in UpdateEINToRealm function: " + ex.Message);
        }
        catch (Exception ex)
        {
            TraceMessage.Error("FeaturesInterop IUSHelper.cpp: Exception occurred in UpdateEINToRealm function: " + ex.Message);
        }
    }

    /// <summary>
    /// Reads the first 32 bits of the object as an address and returns that address plus 16 bytes.
    /// </summary>
    internal static std.kk* GetOffset16Member(std.kl* @object)
    {
        return (std.kk*)(*(int*)@object + 16);
    }

    /// <summary>
    /// Takes the native block address, not the helper, as UpdateEINToRealm passes it. Reads the
    /// handle stored there and returns its target cast to IUSIntegratorClass.
    /// </summary>
    [SecuritySafeCritical]
    internal static IUSIntegratorClass IUSHelperGetIntegrator(IUSIntegratorHandle* @object)
    {
        var intPtr = new IntPtr(*(int*)@object);
        var gCHandle = (GCHandle)intPtr;
        return (IUSIntegratorClass)gCHandle.Target;
    }
}
