/*
 * Runs one shared check over four kinds of native event wrapper. Each kind is passed to Check as
 * lambdas for its ref-init, init, flagged delete and outer delete, plus a sink of the matching
 * managed event type. A wrapper is a 4-byte block whose only slot holds a GCHandle to that sink.
 * The assembly attribute below turns off parallel test runs for the whole assembly, because the
 * tests share static singletons, flags and trace listeners.
 */
using System;
using System.Runtime.InteropServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class EventWrapperTests
{
    [Fact]
    public void EachKindHoldsItsSinkAndDeletesItsBlockOnlyForBit0()
    {
        Check(p => Module1.QBBatchDeleteTransactionViewModelEventWrapper_ref_init((QBBatchDeleteTransactionViewModelEventWrapper*)p),
            (p, sink) => Module1.QBBatchDeleteTransactionViewModelEventWrapper_init((QBBatchDeleteTransactionViewModelEventWrapper*)p, (QBBatchDeleteTransactionViewModelEvent)sink),
            (p, flag) => Module1.__delete_d((QBBatchDeleteTransactionViewModelEventWrapper*)p, flag),
            outer => Module1.__delete_d((QBBatchDeleteTransactionModelEventWrapper*)outer),
            new QBBatchDeleteTransactionViewModelEvent());
        Check(p => Module1.CompanyInfoEditViewModelEventWrapper_ref_init((CompanyInfoEditViewModelEventWrapper*)p),
            (p, sink) => Module1.CompanyInfoEditViewModelEventWrapper_init((CompanyInfoEditViewModelEventWrapper*)p, (CompanyInfoEditViewModelEvent)sink),
            (p, flag) => Module1.__delete_d((CompanyInfoEditViewModelEventWrapper*)p, flag),
            outer => Module1.__delete_d((CompanyInfoEditVMEventWrapper*)outer),
            new CompanyInfoEditViewModelEvent());
        Check(p => Module1.DocCenterViewModelEventsWrapper_ref_init((DocCenterViewModelEventsWrapper*)p),
            (p, sink) => Module1.DocCenterViewModelEventsWrapper_init((DocCenterViewModelEventsWrapper*)p, (DocCenterViewModelEvents)sink),
            (p, flag) => Module1.__delete_d((DocCenterViewModelEventsWrapper*)p, flag),
            outer => Module1.__delete_d((DocCenterViewModelEventWrapper*)outer),
            new DocCenterViewModelEvents());
        Check(p => Module1.ExpenseTrackerEventHandleAlloc((QBExpenseTrackerViewModelEventWrapper*)p),
            (p, sink) => Module1.ExpenseTrackerEventHandleAssign((QBExpenseTrackerViewModelEventWrapper*)p, (QBExpenseTrackerViewModelEvent)sink),
            (p, flag) => Module1.QBExpenseTrackerViewModelEventWrapperDelete((QBExpenseTrackerViewModelEventWrapper*)p, flag),
            outer => Module1.QBExpenseTrackerModelEventWrapperDestruct((QBExpenseTrackerModelEventWrapper*)outer),
            new QBExpenseTrackerViewModelEvent());
    }

    /// <summary>
    /// Checks one wrapper kind in three steps: the handle points at the sink, a flag 0 delete keeps
    /// the block and a flag 1 delete frees it, and deleting an outer holder frees the inner
    /// wrapper.
    /// </summary>
    private static void Check(Action<IntPtr> refInit, Action<IntPtr, object> init, Action<IntPtr, uint> delete, Action<IntPtr> deleteOuter, object sink)
    {
        // Four bytes hold the single int slot for the GCHandle.
        IntPtr wrapper = (IntPtr)Module1.@new(4);
        refInit(wrapper);
        init(wrapper, sink);
        // Turning the slot back into a GCHandle must give the very sink object that init was
        // handed.
        Assert.Same(sink, GCHandle.FromIntPtr((IntPtr)(*(int*)wrapper)).Target);

        // Flag 0 is expected to clear the slot to 0 but leave the block allocated.
        delete(wrapper, 0);
        Assert.Equal(0, *(int*)wrapper);
        Assert.True(NativeHost.IsLive((void*)wrapper));
        // ref_init runs again so the flag 1 delete works on a prepared wrapper, and that delete
        // frees the block.
        refInit(wrapper);
        delete(wrapper, 1);
        Assert.False(NativeHost.IsLive((void*)wrapper));

        IntPtr inner = (IntPtr)Module1.@new(4);
        refInit(inner);
        init(inner, sink);
        // The outer block's first slot points at the inner wrapper, so deleting the outer holder
        // frees the inner wrapper.
        IntPtr outer = (IntPtr)Module1.@new(4);
        *(int*)outer = (int)inner;
        deleteOuter(outer);
        Assert.False(NativeHost.IsLive((void*)inner));
        // The outer block is freed separately with its size of 4, since the asserts only cover the
        // inner block.
        Module1.delete((void*)outer, 4);
    }
}
