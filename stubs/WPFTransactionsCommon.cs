// Stand-in for WPFTransactionsCommon.dll, the transaction entities and the entity loaders that
// the host application's money bar views share. A transaction arrives as XML in the shape
// <Txn TxnID="7" TxnType="Bill" Name="Acme" Amount="120.50" />. Name lists are kept in step
// with notices of the shape <Name Name="new" OldName="old" />: operation 0 adds Name, 1 renames
// OldName to Name, 2 deletes Name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using WPFTransactionsCommon.Model;

namespace WPFTransactionsCommon.Model
{
    public class WPFTransactionEntity
    {
        public long TxnID { get; set; }
        public string TxnType { get; set; }
        public string Name { get; set; }
        public decimal Amount { get; set; }

        public static WPFTransactionEntity FromXml(string xml)
        {
            XElement txn = XElement.Parse(xml);
            return new WPFTransactionEntity
            {
                TxnID = (long)txn.Attribute("TxnID"),
                TxnType = (string)txn.Attribute("TxnType"),
                Name = (string)txn.Attribute("Name"),
                Amount = decimal.Parse((string)txn.Attribute("Amount") ?? "0", CultureInfo.InvariantCulture)
            };
        }
    }
}

namespace WPFTransactionsCommon.DataAccess
{
    public class WPFEntityLoader
    {
        public readonly List<WPFTransactionEntity> CacheList = new List<WPFTransactionEntity>();
        public readonly List<WPFTransactionEntity> TimeAndExpenseList = new List<WPFTransactionEntity>();

        public bool TimeAndExpenseComplete { get; private set; }

        public event EventHandler CacheListChanged;

        public void AddNewTxnEntity(WPFTransactionEntity entity)
        {
            CacheList.Add(entity);
        }

        public void UpdateTxnEntity(WPFTransactionEntity entity)
        {
            int index = CacheList.FindIndex(cached => cached.TxnID == entity.TxnID);
            if (index >= 0)
            {
                CacheList[index] = entity;
            }
        }

        public void DeleteTxnEntity(long txnId)
        {
            CacheList.RemoveAll(cached => cached.TxnID == txnId);
        }

        public void AddTimeAndExpenseTxnEntity(WPFTransactionEntity entity, bool complete)
        {
            TimeAndExpenseList.Add(entity);
            TimeAndExpenseComplete = complete;
        }

        public void ClearTimeAndExpenseTxnEntities()
        {
            TimeAndExpenseList.Clear();
            TimeAndExpenseComplete = false;
        }

        public void AddNewXMLEntity(string xml)
        {
            AddNewTxnEntity(WPFTransactionEntity.FromXml(xml));
        }

        public void UpdateXMLEntity(string xml)
        {
            UpdateTxnEntity(WPFTransactionEntity.FromXml(xml));
        }

        public void DeleteTxnCompleted()
        {
            CacheListChanged?.Invoke(this, EventArgs.Empty);
        }

        public void RefreshCacheListOnLinkedTransChange()
        {
            CacheListChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public static class WPFEntityLoaderFactory
    {
        private static WPFEntityLoader bdtEntityLoader;

        public static WPFEntityLoader WPFEntityLoaderBDT
        {
            get { return bdtEntityLoader ?? (bdtEntityLoader = new WPFEntityLoader()); }
        }

        // Made by the bill tracker's view model; null until then.
        public static WPFEntityLoader WPFEntityLoaderBT { get; set; }

        public static void ReleaseBDTEntityLoader()
        {
            bdtEntityLoader = null;
        }
    }

    public static class NameListXml
    {
        public const int Add = 0;
        public const int Rename = 1;
        public const int Delete = 2;

        public static IEnumerable<XElement> Entries(string listXml)
        {
            return XElement.Parse(listXml).Elements();
        }

        public static void Apply(List<string> names, string noticeXml, int operation)
        {
            XElement notice = XElement.Parse(noticeXml);
            string name = (string)notice.Attribute("Name");
            switch (operation)
            {
                case Add:
                    names.Add(name);
                    break;
                case Rename:
                    int index = names.IndexOf((string)notice.Attribute("OldName"));
                    if (index >= 0)
                    {
                        names[index] = name;
                    }
                    break;
                case Delete:
                    names.Remove(name);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("operation", operation, "Unknown name list operation.");
            }
        }
    }
}
