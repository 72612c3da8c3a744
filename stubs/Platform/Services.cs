// Stand-in for the platform's service clients (Tendering, Companies, Common, SupportData) and its reference data
// cache: only the members that AlriTo calls, answered in process from PlatformData.
using System;
using System.Linq;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Collections;
using Fenlalio.CommonLibrary.Entities;

namespace AlneDex.Services.Marketplace.Contracts.Tendering
{
    public enum SalesContractIntegrationSearchOrderParamDataContract
    {
        None,
        CommercialValueDescending
    }

    public class SalesContractIntegrationSearchQueryParametersDataContract
    {
        public long? StartIdx { get; set; }
        public long? EndIdx { get; set; }
        public SalesContractIntegrationSearchOrderParamDataContract OrderParam { get; set; }
    }

    public class SalesContractIntegrationSearchQueryResultSetDataContract
    {
        public long Id { get; set; }
        public string Reference { get; set; }
        public decimal CommercialValue { get; set; }
    }

    public class SalesContractIntegrationSearchQueryResultDataContract
    {
        public CustomList<SalesContractIntegrationSearchQueryResultSetDataContract> Items { get; set; }
        public bool HasMoreEntities { get; set; }
    }

    public class SalesContractIntegrationSearchRequestMessage
    {
        public SalesContractIntegrationSearchRequestMessage(BusinessTransaction businessTransaction)
        {
        }

        public SalesContractIntegrationSearchQueryParametersDataContract QueryParameters { get; set; }
    }

    public class SalesContractIntegrationSearchResponseMessage
    {
        public SalesContractIntegrationSearchQueryResultDataContract QueryResult { get; set; }
    }

    public class TenderingServiceClient : IDisposable
    {
        // The sales contracts not integrated yet, in the order asked, rows StartIdx to EndIdx (counted from 1).
        public SalesContractIntegrationSearchResponseMessage SalesContractIntegrationSearch(SalesContractIntegrationSearchRequestMessage request)
        {
            var parameters = request.QueryParameters;
            var waiting = PlatformData.Current.SalesContracts.Where(c => !c.Integrated);
            if (parameters.OrderParam == SalesContractIntegrationSearchOrderParamDataContract.CommercialValueDescending)
            {
                waiting = waiting.OrderByDescending(c => c.CommercialValue);
            }
            var all = waiting.ToList();
            long start = parameters.StartIdx ?? 1, end = parameters.EndIdx ?? all.Count;
            var page = all.Where((c, i) => i + 1 >= start && i + 1 <= end).Select(c => new SalesContractIntegrationSearchQueryResultSetDataContract { Id = c.Id, Reference = c.Reference, CommercialValue = c.CommercialValue });
            return new SalesContractIntegrationSearchResponseMessage
            {
                QueryResult = new SalesContractIntegrationSearchQueryResultDataContract { Items = new CustomList<SalesContractIntegrationSearchQueryResultSetDataContract>(page), HasMoreEntities = all.Count > end }
            };
        }

        public void Dispose()
        {
        }
    }
}

namespace AlneDex.Services.Community.Contracts.Companies
{
    public class ContactDataContract
    {
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public string FaxNumber { get; set; }
        public string StreetAddress { get; set; }
        public string ZipCode { get; set; }
        public string Province { get; set; }
        public string State { get; set; }
    }

    public class AuditFieldsDataContract
    {
        public DateTime CreateDate { get; set; }
    }

    public class CompanyDataContract
    {
        public string Code { get; set; }
        public string LegalName { get; set; }
        public string VAT { get; set; }
        public string CountryOriginCode { get; set; }
        public string DefaultLanguageCode { get; set; }
        public string WebAddress { get; set; }
        public ContactDataContract Contact { get; set; }
        public AuditFieldsDataContract AuditFields { get; set; }
    }

    public class GetCompanyByCodeRequestMessage
    {
        public GetCompanyByCodeRequestMessage(BusinessTransaction businessTransaction)
        {
        }

        public string Code { get; set; }
        public bool GetAuditFields { get; set; }
    }

    public class GetCompanyByCodeResponseMessage
    {
        public CompanyDataContract QueryResult { get; set; }
    }

    public class CompaniesServiceClient : IDisposable
    {
        public GetCompanyByCodeResponseMessage GetCompanyByCode(GetCompanyByCodeRequestMessage request)
        {
            return new GetCompanyByCodeResponseMessage { QueryResult = PlatformData.Current.Companies.FirstOrDefault(c => c.Code == request.Code) };
        }

        public void Dispose()
        {
        }
    }
}

namespace AlneDex.Services.Community.Contracts.Common
{
    public class GlobalParameterDataContract
    {
        public string GlobalId { get; set; }
        public string Value { get; set; }
    }

    public class GetByGlobalIdRequestMessage
    {
        public GetByGlobalIdRequestMessage(SessionInfo context)
        {
        }

        public string GlobalId { get; set; }
    }

    public class GetByGlobalIdResponseMessage
    {
        public GlobalParameterDataContract QueryResult { get; set; }
    }

    public class CommonServiceClient : IDisposable
    {
        public GetByGlobalIdResponseMessage GetByGlobalId(GetByGlobalIdRequestMessage request)
        {
            return new GetByGlobalIdResponseMessage { QueryResult = PlatformData.Current.GlobalParameters.FirstOrDefault(p => p.GlobalId == request.GlobalId) };
        }

        public void Dispose()
        {
        }
    }
}

namespace AlneDex.Services.Community.Contracts.SupportData
{
    public class PaymentModeOptionDataContract
    {
        public string UniqueIdentifier { get; set; }
        public string ExternalID { get; set; }
    }

    public class PaymentTermOptionDataContract
    {
        public string UniqueIdentifier { get; set; }
        public string ExternalID { get; set; }
    }

    public static class SupportDataService
    {
        public static PaymentModeOptionDataContract GetPaymentModeOptionByUniqueIdentifier(SessionInfo context, string uniqueIdentifier)
        {
            return PlatformData.Current.PaymentModeOptions.FirstOrDefault(o => o.UniqueIdentifier == uniqueIdentifier);
        }

        public static PaymentTermOptionDataContract GetPaymentTermOptionByUniqueIdentifier(SessionInfo context, string uniqueIdentifier)
        {
            return PlatformData.Current.PaymentTermOptions.FirstOrDefault(o => o.UniqueIdentifier == uniqueIdentifier);
        }
    }
}

namespace AlneDex.ReferenceData.Entities.Client.Helpers
{
    public class LocalizedText
    {
        public string Value { get; set; }
    }

    public class LocationRefData
    {
        public string Code { get; set; }
        public LocalizedText Description { get; set; }
    }

    public class LocationRefDataCache
    {
        public static LocationRefDataCache Instance { get; } = new LocationRefDataCache();

        public LocationRefData Get(string code)
        {
            return PlatformData.Current.Locations.FirstOrDefault(l => l.Code == code);
        }
    }
}
