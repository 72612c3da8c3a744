using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using AlneDex.AlriTo.Entities.Financial.BusinessTransactions;
using AlneDex.Entities.Marketplace.Tendering;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Collections;
using Fenlalio.CommonLibrary.Entities;
using Primavera;
using Xunit;

namespace AlneDex.AlriTo.Tests
{
    public class IntegrationTests
    {
        /// <summary>
        /// A new instance for each test, so the dictionaries asserted on hold only the documents
        /// sent by that test.
        /// </summary>
        private readonly PrimaveraService primavera = new PrimaveraService();

        public IntegrationTests()
        {
            PlatformData.Load("sample-data.xml");
        }

        private SalesContractERPIntegrationBusinessTransaction Integrate(params long[] ids)
        {
            // Uses the listing tests' session, so the integration runs as the same user and
            // company.
            var integration = new SalesContractERPIntegrationBusinessTransaction(new ApplicationInfo(), ListingTests.Session, new ProcessInfo());
            integration.Input = new SalesContractERPIntegrationBusinessTransactionInput { SalesContractIds = new EntityIdListDataRecord() };
            integration.Input.SalesContractIds.AddRange(ids);
            // The using block closes the host even when Execute throws. The exception still
            // propagates out of Integrate, which the failure test relies on through Assert.Throws.
            using (primavera.Open())
            {
                integration.Execute();
            }
            return integration;
        }

        /// <summary>
        /// The "//" XPath finds the first element of that name anywhere in the document. An unknown
        /// key throws KeyNotFoundException.
        /// </summary>
        private static string Text(Dictionary<string, XmlNode> documents, string key, string element)
        {
            return documents[key].SelectSingleNode("//" + element).InnerText;
        }

        [Fact]
        public void SendsAccountsProductsAndContractsToPrimaveraAndMarksThemIntegrated()
        {
            // a debug copy that can't be saved does not abort the integration
            const string blockedDebugCopy = @"c:\primavera\mytest_ACCOUNT0.xml";
            // Deleting any file at the debug path and then creating a directory of the same name
            // makes writing a file there fail. The finally block removes the directory again so
            // that later runs can repeat this.
            File.Delete(blockedDebugCopy);
            Directory.CreateDirectory(blockedDebugCopy);
            try
            {
                Assert.True(Integrate(1, 2).Output.IntegrationSuccess);
            }
            finally
            {
                Directory.Delete(blockedDebugCopy);
            }

            // The expected keys are compared in sequence, so these asserts also check the order in
            // which the dictionary enumerates the documents it received. Accounts and products are
            // keyed by their id element, contracts by their referencia element.
            Assert.Equal(new[] { "501", "502" }, primavera.Accounts.Keys);
            Assert.Equal("Portugal", Text(primavera.Accounts, "501", "pais"));
            Assert.Equal(new[] { "HOST-BASIC", "SUPPORT-GOLD", "SUPPORT-NIGHT", "HOST-PRO" }, primavera.Products.Keys);
            Assert.Equal("SUP", Text(primavera.Products, "SUPPORT-GOLD", "familia"));
            Assert.Equal("50.00", Text(primavera.Products, "SUPPORT-GOLD", "preco"));
            Assert.Equal("30.00", Text(primavera.Products, "SUPPORT-NIGHT", "preco"));
            // Joins four elements of one contract document with spaces, so a single assert covers
            // payment conditions, payment mode, periodicity and total. The second contract is
            // checked on totalDescontos instead of total.
            Assert.Equal("C030 TRA MENSAL 280.00", string.Join(" ", new[] { "condicoesPagamento", "modoPagamento", "periocidade", "total" }.Select(e => Text(primavera.Contracts, "SC-2026-001", e))));
            Assert.Equal("C060 DDB TRIMESTRAL 10", string.Join(" ", new[] { "condicoesPagamento", "modoPagamento", "periocidade", "totalDescontos" }.Select(e => Text(primavera.Contracts, "SC-2026-002", e))));
            Assert.True(SalesContract.Repository.GetById(1).Integrated && SalesContract.Repository.GetById(2).Integrated);
        }

        [Fact]
        public void ContractWithoutPeriodicityMappingFailsAndStaysWaiting()
        {
            // Contract 1 integrates on its own terms in the first test, yet here the failure on
            // contract 4 leaves no contract document in Primavera and contract 1 still waiting.
            // The run therefore fails as a whole.
            Assert.Throws<InvalidOperationException>(() => Integrate(1, 4));

            Assert.Empty(primavera.Contracts);
            Assert.False(SalesContract.Repository.GetById(1).Integrated);
        }
    }
}
