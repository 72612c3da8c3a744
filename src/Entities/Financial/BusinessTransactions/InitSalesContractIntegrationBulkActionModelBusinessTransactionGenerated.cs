/*
 * Fetches the first page of sales contracts for the bulk integration screen. ExecuteInternal fills
 * default paging when Input has none, forces commercial-value-descending order, calls the
 * tendering service and copies the items and more-pages flag into a fresh Output. Input must be
 * set before execution. CreditQueueManagement charges a credit event for the run.
 */
using System;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.EntitiesBase;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Entities.Common;
using Fenlalio.CommonLibrary.Entities.Geography;
using Fenlalio.CommonLibrary.Entities.Process;
using Fenlalio.CommonLibrary.Entities.Querybuilder;
using Fenlalio.CommonLibrary.EntitiesBase.Helpers;
using Fenlalio.CommonLibrary.EntitiesBase.Parameters;
using Fenlalio.CommonLibrary.EntitiesBase.TOC;
using Fenlalio.CommonLibrary.Helpers;
using Fenlalio.CommonLibrary.Collections;
using Fenlalio.CommonLibrary.SOA;
using AlneDex.Services.Marketplace.Contracts.Tendering;

namespace AlneDex.AlriTo.Entities.Financial.BusinessTransactions
{
	#region InitSalesContractIntegrationBulkActionModelBusinessTransactionGenerated
	/// <summary>
	/// Business Transaction InitSalesContractIntegrationBulkActionModelBusinessTransactionGenerated Base Class
	/// </summary>
	public abstract partial class InitSalesContractIntegrationBulkActionModelBusinessTransactionGenerated : BusinessTransaction
	{
		/// <summary>
		/// Registers under the fixed name
		/// AlriTo.Financial.InitSalesContractIntegrationBulkActionModel as non-billable.
		/// </summary>
		public InitSalesContractIntegrationBulkActionModelBusinessTransactionGenerated(ApplicationInfo applicationInfo, SessionInfo sessionInfo, ProcessInfo processInfo) : base("AlriTo.Financial.InitSalesContractIntegrationBulkActionModel", applicationInfo, sessionInfo, processInfo, false)
		{			
			SetEventInfo();
		}

		public InitSalesContractIntegrationBulkActionModelBusinessTransactionGenerated(string btName, ApplicationInfo applicationInfo, SessionInfo sessionInfo, ProcessInfo processInfo, Boolean isBillable) : base(btName, applicationInfo, sessionInfo, processInfo, isBillable)
        {			
			SetEventInfo();
		}

        #region Properties

		
		
		public AlneDex.AlriTo.Entities.Financial.BusinessTransactions.InitSalesContractIntegrationBulkActionModelBusinessTransactionInput Input { get; set; }
		public AlneDex.AlriTo.Entities.Financial.BusinessTransactions.InitSalesContractIntegrationBulkActionModelBusinessTransactionOuput Output { get; set; }
        #endregion
		#region Methods


		/// <summary>
		/// Output is replaced on every run, so results from an earlier run never carry over.
		/// </summary>
		protected override void ExecuteInternal()
		{
			this.Output = new AlneDex.AlriTo.Entities.Financial.BusinessTransactions.InitSalesContractIntegrationBulkActionModelBusinessTransactionOuput();
			if (this.Input.InitialSearchParameters==null)
			{
				this.Input.InitialSearchParameters=new SalesContractIntegrationSearchQueryParametersDataContract();
				this.Input.InitialSearchParameters.StartIdx= 1;
				// Example: with DefaultGridPageSize set to 20, the first request covers rows 1 to
				// 20. A missing or non-numeric setting makes int.Parse throw before any search
				// runs.
				this.Input.InitialSearchParameters.EndIdx= int.Parse(System.Configuration.ConfigurationManager.AppSettings["DefaultGridPageSize"]);
			}
			// This order is applied even to caller-supplied parameters and overrides any order
			// they carried.
			this.Input.InitialSearchParameters.OrderParam=SalesContractIntegrationSearchOrderParamDataContract.CommercialValueDescending;
			// The using block disposes the service client once the search returns or throws.
			using (TenderingServiceClient _tendering = new TenderingServiceClient())
			{
				SalesContractIntegrationSearchRequestMessage salesContractSearchRequestMessage = new SalesContractIntegrationSearchRequestMessage(this);
				salesContractSearchRequestMessage.QueryParameters= this.Input.InitialSearchParameters;
				SalesContractIntegrationSearchResponseMessage salesContractSearchResponseMessage = _tendering.SalesContractIntegrationSearch(salesContractSearchRequestMessage);
				// When the service returns no QueryResult, MatchingResult stays null rather than
				// becoming an empty list.
				if (salesContractSearchResponseMessage.QueryResult!=null)
				{
					this.Output.MatchingResult= salesContractSearchResponseMessage.QueryResult.Items;
					this.Output.MatchingResult.HasMoreEntities= salesContractSearchResponseMessage.QueryResult.HasMoreEntities;
				}
			}
		}
		protected override void CreditQueueManagement()
		{
			// The event name is Name with Event appended. The credit detail is CreditInfoDetail,
			// unless that is null or whitespace, in which case the transaction's UniqueId string
			// is used.
			EventCreditManagementHelper.CreditEventAction(GetCreditParameterization(), GetCompanyCode(), GetUserCode(), this.Name+"Event", this.Name, string.IsNullOrWhiteSpace(CreditInfoDetail) ? this.UniqueId.ToString() : CreditInfoDetail);
		}

    	#endregion
	    #region EventCalling
	    partial void SetEventInfo();
	    #endregion
	}

	#endregion
}
