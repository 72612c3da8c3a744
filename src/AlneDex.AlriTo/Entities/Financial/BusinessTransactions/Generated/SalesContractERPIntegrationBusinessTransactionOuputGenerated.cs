/*
 * Holds the result of the sales contract integration business transaction. It carries whatever the
 * shared BusinessTransactionOutput base carries, plus one flag reporting whether the integration
 * succeeded. It has no logic of its own.
 */
using System;
using System.Security;
using System.Xml.Serialization;
using AlneDex.AlriTo.Entities.Financial.BusinessTransactions;
using Vortal.CommonLibrary.Attributes.MetadataAttributes;
using Vortal.CommonLibrary.Attributes;
using Vortal.CommonLibrary.EntitiesBase;
using Vortal.CommonLibrary.Collections;
using Vortal.CommonLibrary.Common;
using Vortal.CommonLibrary.Exceptions;
using Vortal.CommonLibrary.Configuration;
using Vortal.CommonLibrary.DatabaseLogic.Queries;
using Vortal.CommonLibrary.DatabaseLogic.Commands;
using Vortal.CommonLibrary.BusinessTransactions.Metadata;
using Vortal.CommonLibrary.BusinessTransactions;
using Vortal.CommonLibrary.TransactionsProcessor.Common.DataContracts.MetadataOperationsEntities;
using Vortal.CommonLibrary.TransactionsProcessor.Common.DataContracts;
using Vortal.ReferenceData.Entities.ModelBase;
using Vortal.ReferenceData.Entities.ReferenceDataModels;

namespace AlneDex.AlriTo.Entities.Financial.BusinessTransactions
{
	/// <summary>
	/// The base type is named in full from the Fenlalio namespace, so the imported Vortal
	/// namespaces play no part in resolving it.
	/// </summary>
	public  class SalesContractERPIntegrationBusinessTransactionOuputGenerated : Fenlalio.CommonLibrary.BusinessTransactions.BusinessTransactionOutput
    {
         
         
        /// <summary>
        /// A System.Boolean defaults to false, so an output whose flag was never set reads the same
        /// as a failed integration.
        /// </summary>
        public System.Boolean IntegrationSuccess
        {
            get;
            set;
        }
        
    }
}
