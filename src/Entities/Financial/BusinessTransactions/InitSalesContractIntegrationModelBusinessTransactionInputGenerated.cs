/*
 * Request data for the integration init transaction: search parameters plus perspective, user and
 * screen context.
 */
using System;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.EntitiesBase;
using Fenlalio.CommonLibrary.EntitiesBase.Parameters;
using Fenlalio.CommonLibrary.EntitiesBase.TOC;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Entities.Common;
using Fenlalio.CommonLibrary.Entities.Process;
using Fenlalio.CommonLibrary.Entities.Querybuilder;
using AlneDex.Services.Marketplace.Contracts.Tendering;

namespace AlneDex.AlriTo.Entities.Financial.BusinessTransactions
{
	#region InitSalesContractIntegrationModelBusinessTransactionInputGenerated
	public class InitSalesContractIntegrationModelBusinessTransactionInputGenerated
	{
        /// <summary>
        /// When null, ExecuteInternal creates paging from row 1. When supplied, its OrderParam may
        /// be overwritten depending on PerpectiveName.
        /// </summary>
        public AlneDex.Services.Marketplace.Contracts.Tendering.SalesContractIntegrationSearchQueryParametersDataContract InitialSearchParameters { get; set; }
		/// <summary>
		/// The recognised values are LastModified and All, matched case-sensitively; null selects
		/// the default order.
		/// </summary>
		public String PerpectiveName { get; set; }
		public String LoggedUserCode { get; set; }
		public String ControllerScreenCode { get; set; }
		/// <summary>
		/// Not read by ExecuteInternal.
		/// </summary>
		public String ControllerInitActionName { get; set; }
		public InitSalesContractIntegrationModelBusinessTransactionInputGenerated()
		{
        }
    }
	#endregion
}
