/*
 * Concrete bulk-action init transaction for sales contract integration. Each constructor hands its
 * session context to the generated base, which supplies the search logic, and then calls
 * SetEventInfo.
 */
using System;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Entities.Common;
using Fenlalio.CommonLibrary.EntitiesBase.Parameters;
using Fenlalio.CommonLibrary.EntitiesBase.TOC;
using Fenlalio.CommonLibrary.SOA;

namespace AlneDex.AlriTo.Entities.Financial.BusinessTransactions
{
	#region Generated
	public partial class InitSalesContractIntegrationBulkActionModelBusinessTransaction : InitSalesContractIntegrationBulkActionModelBusinessTransactionGenerated
	{
		/// <summary>
		/// Uses the fixed transaction name and non-billable flag chosen by the base constructor.
		/// </summary>
		public InitSalesContractIntegrationBulkActionModelBusinessTransaction(ApplicationInfo applicationInfo, SessionInfo sessionInfo, ProcessInfo processInfo) : base(applicationInfo, sessionInfo, processInfo)
        {			
			SetEventInfo();
		}
		/// <summary>
		/// Copies application, session and process info from parent so both transactions run in the
		/// same context.
		/// </summary>
		public InitSalesContractIntegrationBulkActionModelBusinessTransaction(BusinessTransaction parent) : base(parent.ApplicationInfo, parent.SessionInfo, parent.ProcessInfo)
		{			
			SetEventInfo();
		}
		public InitSalesContractIntegrationBulkActionModelBusinessTransaction(string btName, ApplicationInfo applicationInfo, SessionInfo sessionInfo, ProcessInfo processInfo, Boolean isBillable) : base(btName, applicationInfo, sessionInfo, processInfo, isBillable)
        {			
			SetEventInfo();
		}


	}
	#endregion
}
