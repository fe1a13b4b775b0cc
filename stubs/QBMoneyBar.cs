// Stand-in for QBMoneyBar.dll: the income transactions of the money bar.
using WPFTransactionsCommon.Model;

namespace QBMoneyBar.Model
{
    public class QBAllIncomeTransactionEntity : WPFTransactionEntity
    {
    }
}
