// Example: does the platform's part for AlriTo's business transactions and no more. It loads the platform data,
// opens the Primavera stand-in, lists the sales contracts waiting for ERP integration in the perspective given,
// integrates the ones whose ids are given and says how it went, then lists what still waits.
// Usage: example DATA.xml [All|LastModified] [sales contract id ...]
using System;
using System.Linq;
using AlneDex.AlriTo.Entities.Financial.BusinessTransactions;
using AlneDex.AlriTo.Entities.Helpers;
using AlneDex.Services.Marketplace.Contracts.Tendering;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Collections;
using Fenlalio.CommonLibrary.Entities;
using Primavera;

namespace AlneDex.AlriTo.Example
{
    public static class Program
    {
        public const string UserCode = "jsilva";
        public const string CompanyCode = "DORMERIA";
        public const string ScreenCode = "SalesContractIntegration";

        public static void Main(string[] args)
        {
            PlatformData.Load(args[0]);
            long id;
            // The first argument after the data file that is not a whole number becomes the
            // perspective, and any later non-numeric ones are ignored. With no such argument the
            // perspective is null. For example "data.xml 1 All 2 x" gives perspective "All" and
            // ids 1 and 2; long.Parse cannot fail on these ids because they already passed
            // TryParse.
            var perspective = args.Skip(1).FirstOrDefault(a => !long.TryParse(a, out id));
            var ids = args.Skip(1).Where(a => long.TryParse(a, out id)).Select(long.Parse).ToList();
            var session = new SessionInfo { UserCode = UserCode, LoginCompanyCode = CompanyCode };

            using (new PrimaveraService().Open())
            {
                var list = new InitSalesContractIntegrationModelBusinessTransaction(new ApplicationInfo(), session, new ProcessInfo());
                list.Input = new InitSalesContractIntegrationModelBusinessTransactionInput { PerpectiveName = perspective, LoggedUserCode = UserCode, ControllerScreenCode = ScreenCode };
                list.Execute();
                Console.WriteLine("Waiting for ERP integration, perspective " + (perspective ?? "none") + ":");
                Print(list.Output.MatchingResult);
                Console.WriteLine("Selected folder: " + (list.Output.SelectedFolder == null ? "none" : list.Output.SelectedFolder.Name));
                Console.WriteLine("Extra folders: " + string.Join(", ", list.Output.ExtraFolders.Select(f => f.Label)));

                // With no ids the integration transaction is never built and nothing is sent to
                // Primavera, but both listings still run.
                if (ids.Count == 0)
                {
                    Console.WriteLine(AlriToSentences.FinancialMessages.IntegrationNoneSelected_DefaultValue);
                }
                else
                {
                    // Built from the listing transaction rather than from separate application,
                    // session and process infos, which is how the tests build it.
                    var integration = new SalesContractERPIntegrationBusinessTransaction(list);
                    // The id list is created here because the next line adds to it.
                    integration.Input = new SalesContractERPIntegrationBusinessTransactionInput { SalesContractIds = new EntityIdListDataRecord() };
                    integration.Input.SalesContractIds.AddRange(ids);
                    // A failed integration can show up either as a false IntegrationSuccess or as
                    // an exception; the integration tests get an InvalidOperationException for a
                    // contract with no periodicity mapping. Catching it keeps the program running,
                    // so the final listing is still printed.
                    try
                    {
                        integration.Execute();
                        Console.WriteLine(integration.Output.IntegrationSuccess ? AlriToSentences.FinancialMessages.IntegrationSuccess_DefaultValue : AlriToSentences.FinancialMessages.IntegrationError_DefaultValue);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(AlriToSentences.FinancialMessages.IntegrationError_DefaultValue + " " + e.Message);
                    }
                }

                var bulk = new InitSalesContractIntegrationBulkActionModelBusinessTransaction(list);
                bulk.Input = new InitSalesContractIntegrationBulkActionModelBusinessTransactionInput();
                bulk.Execute();
                Console.WriteLine("Still waiting (bulk action list):");
                Print(bulk.Output.MatchingResult);
            }
        }

        private static void Print(CustomList<SalesContractIntegrationSearchQueryResultSetDataContract> rows)
        {
            foreach (var row in rows)
            {
                Console.WriteLine("  " + row.Id + "  " + row.Reference + "  " + row.CommercialValue);
            }
            Console.WriteLine(rows.HasMoreEntities ? "  (more pages)" : "  (last page)");
        }
    }
}
