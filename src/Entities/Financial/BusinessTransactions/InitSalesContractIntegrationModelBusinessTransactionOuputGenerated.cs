/*
 * Result of the integration init transaction. ExecuteInternal sets MatchingResult, SelectedFolder
 * and ExtraFolders; the paging, search flag and custom query members are left for other code to
 * fill.
 */
using System;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Collections;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.Entities.Common;
using Fenlalio.CommonLibrary.Entities.Querybuilder;

namespace AlneDex.AlriTo.Entities.Financial.BusinessTransactions
{
	#region InitSalesContractIntegrationModelBusinessTransactionOuputGenerated
	public class InitSalesContractIntegrationModelBusinessTransactionOuputGenerated : BusinessTransactionOutput
	{
		/// <summary>
		/// Null when the service sent no QueryResult. Otherwise it carries HasMoreEntities from the
		/// service.
		/// </summary>
		public CustomList<AlneDex.Services.Marketplace.Contracts.Tendering.SalesContractIntegrationSearchQueryResultSetDataContract> MatchingResult { get; set; }
		public AlneDex.Services.Marketplace.Contracts.Tendering.SalesContractIntegrationSearchQueryParametersDataContract SearchCriteria { get; set; }
		public Boolean? DisplayAdvancedParams { get; set; }
		public Boolean? SearchExecuted { get; set; }
		public Int32? PageNumber { get; set; }
		public Int32? StartIndex { get; set; }
		public Int32? EndIndex { get; set; }
		public Int32? CurrentPagingStyle { get; set; }
		public Boolean? CustomSearchMode { get; set; }
		/// <summary>
		/// Set only for the LastModified and All perspectives, with name, label and code all equal
		/// to the perspective.
		/// </summary>
		public Fenlalio.CommonLibrary.Entities.Common.Folder SelectedFolder { get; set; }
		/// <summary>
		/// Filled from the folder repository on every run, after the search.
		/// </summary>
		public CustomList<Fenlalio.CommonLibrary.Entities.Common.Folder> ExtraFolders { get; set; }
		public CustomList<Fenlalio.CommonLibrary.Entities.Querybuilder.QueryResultRow> CustomQueryResult { get; set; }
		public CustomList<Fenlalio.CommonLibrary.Entities.Querybuilder.QueryResultColumn> CustomQueryColumns { get; set; }
		public InitSalesContractIntegrationModelBusinessTransactionOuputGenerated()
		{
        }
    }
	#endregion
}
