// Managed event sinks that the native event wrappers hold through a GCHandle.
internal class QBBatchDeleteTransactionViewModelEvent
{
}

internal class CompanyInfoEditViewModelEvent
{
}

internal class DocCenterViewModelEvents
{
}

internal class QBExpenseTrackerViewModelEvent
{
}
