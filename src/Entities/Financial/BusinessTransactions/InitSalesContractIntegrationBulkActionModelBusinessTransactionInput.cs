/*
 * Concrete input for the bulk-action init transaction. It adds no members, so every field comes
 * from the generated base and new ones can be added here.
 */
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Entities.Common;
using Fenlalio.CommonLibrary.EntitiesBase.Parameters;
using Fenlalio.CommonLibrary.EntitiesBase.TOC;
using Fenlalio.CommonLibrary.SOA;

namespace AlneDex.AlriTo.Entities.Financial.BusinessTransactions
{
	#region Generated
	public class InitSalesContractIntegrationBulkActionModelBusinessTransactionInput : InitSalesContractIntegrationBulkActionModelBusinessTransactionInputGenerated
	{		
	}
	#endregion
}
