/*
 * Checks against sample-data.xml what the listing transaction returns for a fixed user and
 * company: which waiting contracts appear, in what order, the more-pages flag, and the selected
 * and extra folders. It also checks that the bulk-action listing built from a listing keeps its
 * own order and has no folders. Parallel test runs are turned off for the whole assembly because
 * every test reloads the static PlatformData.Current and the integration tests change it.
 */
using System.Linq;
using AlneDex.AlriTo.Entities.Financial.BusinessTransactions;
using AlneDex.Services.Marketplace.Contracts.Tendering;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Entities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlneDex.AlriTo.Tests
{
    public class ListingTests
    {
        public const string UserCode = "jsilva";
        /// <summary>
        /// Shared with IntegrationTests. The shown code never changes it, so reusing one instance
        /// is enough.
        /// </summary>
        public static readonly SessionInfo Session = new SessionInfo { UserCode = UserCode, LoginCompanyCode = "DORMERIA" };

        public ListingTests()
        {
            PlatformData.Load("sample-data.xml");
        }

        private static InitSalesContractIntegrationModelBusinessTransaction List(string perspective, SalesContractIntegrationSearchQueryParametersDataContract parameters = null)
        {
            var list = new InitSalesContractIntegrationModelBusinessTransaction(new ApplicationInfo(), Session, new ProcessInfo());
            list.Input = new InitSalesContractIntegrationModelBusinessTransactionInput { PerpectiveName = perspective, InitialSearchParameters = parameters, LoggedUserCode = UserCode, ControllerScreenCode = "SalesContractIntegration" };
            list.Execute();
            return list;
        }

        [Fact]
        public void ListsTheFirstPageOfWaitingContractsWithTheUsersOwnFolders()
        {
            var output = List(null).Output;

            // With no perspective the first page is 5, 1, 2 with more pages to follow. These are
            // the same rows as "LastModified" and the bulk listing, while "All" gives 1, 2, 4.
            Assert.Equal(new long[] { 5, 1, 2 }, output.MatchingResult.Select(r => r.Id));
            Assert.True(output.MatchingResult.HasMoreEntities);
            Assert.Null(output.SelectedFolder);
            // Extra folders are compared by Name; the theory below compares the selected folder by
            // FolderCode.
            Assert.Equal(new[] { "HighValue", "Renewals" }, output.ExtraFolders.Select(f => f.Name));
        }

        [Theory]
        [InlineData("LastModified", "LastModified", new long[] { 5, 1, 2 })]
        [InlineData("All", "All", new long[] { 1, 2, 4 })]
        public void PerspectiveSetsOrderAndFolder(string perspective, string folder, long[] ids)
        {
            var output = List(perspective).Output;

            Assert.Equal(ids, output.MatchingResult.Select(r => r.Id));
            // SelectedFolder can be null, so it is mapped to null before the comparison rather
            // than dereferenced.
            Assert.Equal(folder, output.SelectedFolder == null ? null : output.SelectedFolder.FolderCode);
        }

        [Fact]
        public void GivenSearchParametersChooseTheRowsAndTheLastPageHasNoMore()
        {
            var output = List("All", new SalesContractIntegrationSearchQueryParametersDataContract { StartIdx = 4, EndIdx = 6 }).Output;

            Assert.Equal(new long[] { 5, 6 }, output.MatchingResult.Select(r => r.Id));
            Assert.False(output.MatchingResult.HasMoreEntities);
        }

        [Fact]
        public void BulkActionListIsAlwaysByCommercialValueWithoutFolders()
        {
            // The listing it is built from uses "All" and its own input also says "All", yet the
            // asserts expect the commercial-value order 5, 1, 2 rather than the 1, 2, 4 that "All"
            // gives the listing.
            var bulk = new InitSalesContractIntegrationBulkActionModelBusinessTransaction(List("All"));
            bulk.Input = new InitSalesContractIntegrationBulkActionModelBusinessTransactionInput { PerpectiveName = "All" };
            bulk.Execute();

            Assert.Equal(new long[] { 5, 1, 2 }, bulk.Output.MatchingResult.Select(r => r.Id));
            // Three rows are returned out of five waiting contracts, so more pages remain.
            Assert.True(bulk.Output.MatchingResult.HasMoreEntities);
            Assert.Null(bulk.Output.ExtraFolders);
        }
    }
}
