/*
 * Base for the sales contract ERP integration transaction. It registers the transaction name,
 * holds Input and Output slots and charges a credit event. Unlike the two init transactions, it
 * defines no ExecuteInternal of its own. The class is abstract, so a concrete subclass must be
 * created to run it.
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

namespace AlneDex.AlriTo.Entities.Financial.BusinessTransactions
{
	#region SalesContractERPIntegrationBusinessTransactionGenerated
	/// <summary>
	/// Business Transaction SalesContractERPIntegrationBusinessTransactionGenerated Base Class
	/// </summary>
	public abstract partial class SalesContractERPIntegrationBusinessTransactionGenerated : BusinessTransaction
	{
		/// <summary>
		/// Registers as AlriTo.Financial.SalesContractERPIntegration, non-billable, then calls
		/// SetEventInfo.
		/// </summary>
		public SalesContractERPIntegrationBusinessTransactionGenerated(ApplicationInfo applicationInfo, SessionInfo sessionInfo, ProcessInfo processInfo) : base("AlriTo.Financial.SalesContractERPIntegration", applicationInfo, sessionInfo, processInfo, false)
		{			
			SetEventInfo();
		}

		/// <summary>
		/// Allows a custom name and billing flag for the same workflow.
		/// </summary>
		public SalesContractERPIntegrationBusinessTransactionGenerated(string btName, ApplicationInfo applicationInfo, SessionInfo sessionInfo, ProcessInfo processInfo, Boolean isBillable) : base(btName, applicationInfo, sessionInfo, processInfo, isBillable)
        {			
			SetEventInfo();
		}

        #region Properties

		
		
		public AlneDex.AlriTo.Entities.Financial.BusinessTransactions.SalesContractERPIntegrationBusinessTransactionInput Input { get; set; }
		public AlneDex.AlriTo.Entities.Financial.BusinessTransactions.SalesContractERPIntegrationBusinessTransactionOuput Output { get; set; }
        #endregion
		#region Methods


		protected override void CreditQueueManagement()
		{
			// The event name is the transaction name with Event appended. The detail is
			// CreditInfoDetail, or the UniqueId string when that is null or whitespace.
			EventCreditManagementHelper.CreditEventAction(GetCreditParameterization(), GetCompanyCode(), GetUserCode(), this.Name+"Event", this.Name, string.IsNullOrWhiteSpace(CreditInfoDetail) ? this.UniqueId.ToString() : CreditInfoDetail);
		}

    	#endregion
	    #region EventCalling
	    /// <summary>
	    /// This declaration has no body; calls do nothing unless another part of the partial class
	    /// supplies one.
	    /// </summary>
	    partial void SetEventInfo();
	    #endregion
	}

	#endregion
}
