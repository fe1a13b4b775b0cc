/*
 * Exercises the document center interop: common state setters, destruction of native wrappers, the
 * window procedure, and document item fields. Native objects come from Host.New, and their fields
 * are filled by writing pointers into their int slots in the layout the tested functions read. For
 * the common state that is the wrapper at slot 0 and the recommendation at slot 1; for the item
 * array it is a count followed by item pointers. NativeHost.IsLive reports whether a block is
 * still allocated, which every destruction check relies on. Managed values are read back from
 * DocCenterCommonState.Instance, DocCenterViewModel.Instance or the item passed in.
 */
using System;
using ManagedViewModel = DocCenterUI.ViewModel.DocCenterViewModel;
using Xunit;
using CommonState = DocCenterUI.ViewModel.DocCenterCommonState;
using ManagedDocItem = DocCenterUI.ViewModel.DocItem;

public unsafe class DocCenterTests
{
    /// <summary>
    /// Builds an item in three steps. ref_init prepares the wrapper's handle slot, the managed item
    /// is attached, and a DocItem is built around the wrapper. Attaching before ref_init would work
    /// on an unprepared slot.
    /// </summary>
    private static DocItem* NewItem(ManagedDocItem managed)
    {
        DocItemWrapper* wrapper = Host.New<DocItemWrapper>();
        Module1.DocItemWrapper_ref_init(wrapper);
        Module1.DocItemWrapper_DocItemWrapper_initWithAObject(wrapper, managed);
        return Module1.DocItem_DocItem(Host.New<DocItem>(), wrapper);
    }

    [Fact]
    public void CommonStateTakesEveryValueAndItsDestructionFreesBothPointers()
    {
        DocCenterCommonState* state = Host.New<DocCenterCommonState>();
        DocCenterCommonStateWrapper* wrapper = Module1.DocCenterCommonStateWrapper_DocCenterCommonState(Host.New<DocCenterCommonStateWrapper>());
        Module1.DocCenterCommonStateWrapper_DocCenterCommonStateWrapper_InitWithAObject(wrapper, CommonState.Instance);
        DocRecommendationWrapper* recommendationWrapper = Module1.DocRecommendationWrapper_DocRecommendation_(Host.New<DocRecommendationWrapper>());
        Module1.DocRecommendationWrapper_DocRecommendationWrapper_InitWithAObject(recommendationWrapper, new DocCenterUI.ViewModel.DocRecommendation());
        DocRecommendation* recommendation = Module1.DocRecommendation_DocRecommendation(Host.New<DocRecommendation>(), recommendationWrapper);
        *(int*)state = (int)wrapper;
        *((int*)state + 1) = (int)recommendation;
        Assert.True(recommendation == Module1.getDocCenterCommonStateRecommendation(state));

        Module1.SetIsRecommendationEnabled(state, true);
        Module1.SetShowWindow(state, NativeHost.NewString("Inbox"));
        Module1.SetSignInVisiblityFlag(state, NativeHost.NewString("Visible"));
        Module1.SetMigrationStatusBarText(state, NativeHost.NewString("Moving files"));
        Module1.SetMigrationCurrentFile(state, NativeHost.NewString("scan.pdf"));
        // The counts and percentage travel as strings and are stored as the strings "12", "1" and
        // "40".
        Module1.SetMigrationProgressTotalFileCount(state, NativeHost.NewString("12"));
        Module1.SetMigrationFilesFailedCount(state, NativeHost.NewString("1"));
        Module1.SetMigrationProgressPercentageBytes(state, NativeHost.NewString("40"));
        Module1.SetIsDocManActive(state, true);
        Module1.SetShowOnlineAddAndScan(state, true);
        Module1.SetIsFilesMissingEnabled(state, true);
        CommonState managed = CommonState.Instance;
        Assert.Equal(new object[] { true, "Inbox", "Visible", "Moving files", "scan.pdf", "12", "1", "40", true, true, true }, Values(managed));
        // CleanUp resets every string to null and every flag to false, as the second Values check
        // expects.
        Module1.CleanUp(state);
        Assert.Equal(new object[] { false, null, null, null, null, null, null, null, false, false, false }, Values(managed));

        // Destruction frees the wrapper, the recommendation and, through the recommendation, the
        // recommendation's own wrapper.
        Module1.DocCenterCommonState_BeforeDestruct(state);
        Assert.False(NativeHost.IsLive(wrapper));
        Assert.False(NativeHost.IsLive(recommendation));
        Assert.False(NativeHost.IsLive(recommendationWrapper));
    }

    /// <summary>
    /// Returns the eleven managed values in the same order as the setters above, so the expected
    /// arrays line up position by position.
    /// </summary>
    private static object[] Values(CommonState state)
    {
        return new object[] { state.IsRecommendationEnabled, state.ShowWindow, state.IsSignInVisible, state.MigrationStatusBarText, state.MigrationCurrentFile,
            state.MigrationProgressTotalFileCount, state.MigrationFilesFailedCount, state.MigrationProgressPercentageBytes, state.IsDocManActive,
            state.ShowOnlineAddAndScan, state.IsFilesMissingEnabled };
    }

    [Fact]
    public void WrapperDeletesFreeTheBlockOnlyForBit0()
    {
        DocCenterCommonStateWrapper* stateWrapper = Module1.DocCenterCommonStateWrapper_DocCenterCommonState(Host.New<DocCenterCommonStateWrapper>());
        // Flag 0 destructs but keeps the block allocated, and flag 1 frees it. The handle is set
        // up again first so the second destruct has something to release.
        Module1.destruct_d(stateWrapper, 0);
        Assert.True(NativeHost.IsLive(stateWrapper));
        Module1.DocCenterCommonStateWrapper_InitializeGcHandle(stateWrapper);
        Module1.destruct_d(stateWrapper, 1);
        Assert.False(NativeHost.IsLive(stateWrapper));

        DocRecommendationWrapper* wrapper = Module1.DocRecommendationWrapper_DocRecommendation_(Host.New<DocRecommendationWrapper>());
        DocRecommendation* recommendation = Module1.DocRecommendation_DocRecommendation(Host.New<DocRecommendation>(), wrapper);
        // Deleting the recommendation with flag 1 also frees the wrapper it was built around.
        Module1.__delete_d(recommendation, 1);
        Assert.False(NativeHost.IsLive(wrapper));
        Assert.False(NativeHost.IsLive(recommendation));

        DocItemWrapper* itemWrapper = Module1.DocItemWrapper_ref_init(Host.New<DocItemWrapper>());
        Module1.destruct_d(itemWrapper, 0);
        Assert.True(NativeHost.IsLive(itemWrapper));
        // A flag 0 destruct leaves the handle slot at 0.
        Assert.Equal(0, *(int*)itemWrapper);
    }

    [Fact]
    public void WindowProcedureAnswersTheHapIdMessageAndTheClose()
    {
        // Sets 0xC123 as the message the procedure is expected to answer with the HAP id.
        NativeHost.HapIdMessage = 0xC123;
        Module1.mHapIdMessage = 0;
        // 32 bytes hold 16 UTF-16 chars, enough for the 9 chars of HAP_INBOX and a terminator. new
        // string(char*) reads up to the first null char.
        char* buffer = (char*)Module1.@new(32);
        bool handled = false;
        ManagedViewModel.Instance.SetHapID("HAP_INBOX");
        Module1.DocCenterWindow_Proc(IntPtr.Zero, 0xC123, IntPtr.Zero, (IntPtr)buffer, ref handled);
        Assert.Equal("HAP_INBOX", new string(buffer));

        char* untouched = (char*)Module1.@new(32);
        // With an empty id, the fresh buffer is expected to still read as an empty string.
        ManagedViewModel.Instance.SetHapID("");
        Module1.DocCenterWindow_Proc(IntPtr.Zero, 0xC123, IntPtr.Zero, (IntPtr)untouched, ref handled);
        Assert.Equal("", new string(untouched));

        Module1.SetIsRunning(true);
        int closed = NativeHost.DocFormClosedCount;
        // Message 2 is expected to clear the running flag and raise DocFormClosedCount by one.
        Module1.DocCenterWindow_Proc(IntPtr.Zero, 2, IntPtr.Zero, IntPtr.Zero, ref handled);
        Assert.False(Module1.DocCenterIsWindowRunning());
        Assert.Equal(closed + 1, NativeHost.DocFormClosedCount);

        Module1.ptrDocCenterWindows = (HWND__*)0x1F40;
        Assert.True(Module1.TestWindowHwnd() == (HWND__*)0x1F40);
    }

    [Fact]
    public void DocItemsCarryEveryFieldAndTheHostCollectionIsDestroyed()
    {
        ManagedDocItem managed = new ManagedDocItem();
        DocItem* item = NewItem(managed);
        Module1.SetDescription(item, NativeHost.NewString("Receipt"));
        Module1.SetFileName(item, NativeHost.NewString("r.pdf"));
        Module1.SetName(item, NativeHost.NewString("r"));
        Module1.SetTitle(item, NativeHost.NewString("Fuel"));
        Module1.SetAddedBy(item, NativeHost.NewString("Ann"));
        Module1.SetSize(item, NativeHost.NewString("2 KB"));
        Module1.SetKeywords(item, NativeHost.NewString("fuel"));
        Module1.SetComments(item, NativeHost.NewString("paid"));
        Module1.SetFileLink(item, NativeHost.NewString("docs/r.pdf"));
        // The date is passed as a string of seconds and read back from DateAttachedInSeconds.
        Module1.SetDateAttached(item, NativeHost.NewString("1700000000"));
        Module1.SetID(item, NativeHost.NewString("D1"));
        Module1.SetIPPRecordID(item, NativeHost.NewString("IPP9"));
        Module1.SetAttachedTo(item, NativeHost.NewString("Bill 4"));
        Module1.SetUpdateID(item, NativeHost.NewString("U2"));
        Module1.SetIsChecked(item, true);
        Module1.SetIsLocallyAttached(item, true);
        Module1.SetIsAttached(item, true);
        Module1.SetEntityKind(item, 3);
        Module1.SetEntityType(item, 5);
        Module1.SetEntityID(item, 77);
        Module1.SetSizeNumeric(item, 2048);
        Assert.Equal(new[] { "Receipt", "r.pdf", "r", "Fuel", "Ann", "2 KB", "fuel", "paid", "docs/r.pdf", "1700000000", "D1", "IPP9", "Bill 4", "U2" },
            new[] { managed.Description, managed.FileName, managed.Name, managed.Title, managed.AddedBy, managed.Size, managed.Keywords, managed.Comments,
                managed.FileLink, managed.DateAttachedInSeconds, managed.ID, managed.IPPRecordID, managed.AttachedTo, managed.UpdateID });
        Assert.True(Module1.IsChecked(item) && Module1.IsLocallyAttached(item) && Module1.IsAttached(item));
        Assert.Equal(new[] { 3, 5, 77, 2048 }, new[] { Module1.EntityKind(item), Module1.EntityType(item), Module1.EntityID(item), Module1.SizeNumeric(item) });

        // The item's first slot holds its wrapper pointer. It is read before destruction so the
        // free can be checked afterwards.
        DocItemWrapper* wrapper = (DocItemWrapper*)*(int*)item;
        Module1.DocItem_BeforeDestruct(item);
        Assert.False(NativeHost.IsLive(wrapper));

        DocCenterViewModel* viewModel = Host.New<DocCenterViewModel>();
        Module1.SetFTUBarTipsState(viewModel, NativeHost.NewString("Collapsed"));
        Assert.Equal("Collapsed", ManagedViewModel.Instance.FTUBarTipsState);
        DocItem* first = NewItem(new ManagedDocItem());
        DocItem* second = NewItem(new ManagedDocItem());
        // 12 bytes are three ints: the count 2, then the two item pointers. The collection's first
        // slot points at this block, and the view model's first slot points at the collection.
        int* items = (int*)Module1.@new(12);
        items[0] = 2;
        items[1] = (int)first;
        items[2] = (int)second;
        DocItemCollection* collection = Host.New<DocItemCollection>();
        *(int*)collection = (int)items;
        *(int*)viewModel = (int)collection;
        Assert.True(collection == Module1.getDocItems(viewModel));
        // DeleteDocItems is expected to free the collection, the array block and each item listed
        // in it.
        Module1.DeleteDocItems(viewModel);
        Assert.False(NativeHost.IsLive(collection) || NativeHost.IsLive(items) || NativeHost.IsLive(first) || NativeHost.IsLive(second));
    }
}
