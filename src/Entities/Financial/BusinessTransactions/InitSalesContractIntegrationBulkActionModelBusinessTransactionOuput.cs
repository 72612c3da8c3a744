/*
 * Concrete output for the bulk-action init transaction; it adds nothing to the generated base
 * members.
 */
using Fenlalio.CommonLibrary.BusinessTransactions;

namespace AlneDex.AlriTo.Entities.Financial.BusinessTransactions
{
	#region Generated
	public class InitSalesContractIntegrationBulkActionModelBusinessTransactionOuput : InitSalesContractIntegrationBulkActionModelBusinessTransactionOuputGenerated
	{
	}
	#endregion
}
