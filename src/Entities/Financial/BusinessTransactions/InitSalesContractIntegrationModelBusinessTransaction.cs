/*
 * Concrete sales contract integration init transaction. Each constructor passes its context to the
 * generated base, which does the search and folder loading, and then calls SetEventInfo.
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
	public partial class InitSalesContractIntegrationModelBusinessTransaction : InitSalesContractIntegrationModelBusinessTransactionGenerated
	{
		/// <summary>
		/// Takes the base's fixed transaction name and non-billable flag.
		/// </summary>
		public InitSalesContractIntegrationModelBusinessTransaction(ApplicationInfo applicationInfo, SessionInfo sessionInfo, ProcessInfo processInfo) : base(applicationInfo, sessionInfo, processInfo)
        {
			
			SetEventInfo();
		}
		/// <summary>
		/// Reuses the parent's application, session and process info.
		/// </summary>
		public InitSalesContractIntegrationModelBusinessTransaction(BusinessTransaction parent) : base(parent.ApplicationInfo, parent.SessionInfo, parent.ProcessInfo)
		{
			
			SetEventInfo();
		}
		/// <summary>
		/// Lets the caller choose the transaction name and whether it is billable.
		/// </summary>
		public InitSalesContractIntegrationModelBusinessTransaction(string btName, ApplicationInfo applicationInfo, SessionInfo sessionInfo, ProcessInfo processInfo, Boolean isBillable) : base(btName, applicationInfo, sessionInfo, processInfo, isBillable)
        {
			
			SetEventInfo();
		}


	}
	#endregion
}
