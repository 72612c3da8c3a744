// Stand-in for the platform's business transaction framework (Fenlalio.CommonLibrary), which is not part of this
// module: only the types and members that AlriTo calls, and the empty namespaces that its files import.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Fenlalio.CommonLibrary.Collections;
using Fenlalio.CommonLibrary.Entities;

namespace Fenlalio.CommonLibrary.BusinessTransactions
{
    public class ApplicationInfo
    {
    }

    public class ProcessInfo
    {
    }

    public class SessionInfo
    {
        public string UserCode { get; set; }
        public string LoginCompanyCode { get; set; }
    }

    public class BusinessTransactionOutput
    {
    }

    public abstract class BusinessTransaction
    {
        private readonly bool isBillable;

        protected BusinessTransaction(string btName, ApplicationInfo applicationInfo, SessionInfo sessionInfo, ProcessInfo processInfo, bool isBillable)
        {
            this.Name = btName;
            this.ApplicationInfo = applicationInfo;
            this.SessionInfo = sessionInfo;
            this.ProcessInfo = processInfo;
            this.isBillable = isBillable;
            this.UniqueId = Guid.NewGuid();
        }

        public static SessionInfo CurrentContext { get; private set; }
        public string Name { get; }
        public Guid UniqueId { get; }
        public ApplicationInfo ApplicationInfo { get; }
        public SessionInfo SessionInfo { get; }
        public ProcessInfo ProcessInfo { get; }
        public string CreditInfoDetail { get; set; }

        // What the platform calls: runs the transaction in its session's context, then bills it when it is billable.
        public void Execute()
        {
            CurrentContext = this.SessionInfo;
            ExecuteInternal();
            if (isBillable)
            {
                CreditQueueManagement();
            }
        }

        protected abstract void ExecuteInternal();

        protected virtual void CreditQueueManagement()
        {
        }

        protected string GetCreditParameterization()
        {
            return this.Name;
        }

        protected string GetCompanyCode()
        {
            return this.SessionInfo.LoginCompanyCode;
        }

        protected string GetUserCode()
        {
            return this.SessionInfo.UserCode;
        }

        // Registers the transaction's events with the platform's event bus, which is not part of this stand-in.
        protected void SetEventInfo()
        {
        }
    }
}

namespace Fenlalio.CommonLibrary.Helpers
{
    // Stand-in for the platform's credit (billing) service: every event is unpaid, so a billable transaction is refused.
    public static class EventCreditManagementHelper
    {
        public static void CreditEventAction(string creditParameterization, string companyCode, string userCode, string eventName, string btName, string detail)
        {
            throw new InvalidOperationException("Credit refused: " + eventName + " of company " + companyCode + " is not paid.");
        }
    }
}

namespace Fenlalio.CommonLibrary.Collections
{
    public class CustomList<T> : List<T>
    {
        public CustomList()
        {
        }

        public CustomList(IEnumerable<T> items) : base(items)
        {
        }

        public bool HasMoreEntities { get; set; }
    }

    public class EntityIdListDataRecord : List<long>
    {
    }
}

namespace Fenlalio.CommonLibrary.Entities
{
    public class EntityList<T> : List<T>
    {
        public EntityList()
        {
        }

        public EntityList(IEnumerable<T> items) : base(items)
        {
        }
    }

    public abstract class BaseEntity
    {
        public static TransactionOptions DefaultTransactionOptions
        {
            get { return new TransactionOptions { IsolationLevel = IsolationLevel.ReadCommitted, Timeout = TransactionManager.DefaultTimeout }; }
        }
    }
}

namespace Fenlalio.CommonLibrary.Entities.Common
{
    public class Folder : FolderGenerated
    {
    }

    public class FolderGenerated
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string FolderCode { get; set; }
        public string UserCode { get; set; }
        public string CompanyCode { get; set; }
        public string ScreenCode { get; set; }

        public static class Repository
        {
            public static CustomList<Folder> GetFoldersByUserCode(string userCode, string companyCode, string screenCode)
            {
                return new CustomList<Folder>(PlatformData.Current.Folders.Where(f => f.UserCode == userCode && f.CompanyCode == companyCode && f.ScreenCode == screenCode));
            }
        }
    }
}

namespace Fenlalio.CommonLibrary.Entities.Querybuilder
{
    public class QueryResultRow
    {
    }

    public class QueryResultColumn
    {
    }
}
