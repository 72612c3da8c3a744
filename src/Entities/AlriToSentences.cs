/*
 * Message keys for sales contract integration feedback, each paired with a twin field carrying the
 * _DefaultValue suffix that holds its default English text.
 */
using Fenlalio.CommonLibrary.Common.Helpers;

namespace AlneDex.AlriTo.Entities.Helpers
{
    public static class AlriToSentences
    {
        public static class FinancialMessages
        {
            
		    /// <summary>
		    /// Every key follows the AlriTo.Financial.FinancialMessages.&lt;FieldName&gt; pattern,
		    /// so adding a message means adding both the key and its _DefaultValue twin.
		    /// </summary>
		    public static string IntegrationSuccess = "AlriTo.Financial.FinancialMessages.IntegrationSuccess";
		    public static string IntegrationSuccess_DefaultValue = "Sales Contracts integrated successfully.";
		    
		    public static string IntegrationError = "AlriTo.Financial.FinancialMessages.IntegrationError";
		    public static string IntegrationError_DefaultValue = "Sales Contracts where not integrated.";
		    
		    public static string IntegrationNoneSelected = "AlriTo.Financial.FinancialMessages.IntegrationNoneSelected";
		    public static string IntegrationNoneSelected_DefaultValue = "Please select a Sales Contract to integrate.";
	    }
    }
}
