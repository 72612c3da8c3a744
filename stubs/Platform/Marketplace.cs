// Stand-in for the platform's Marketplace entities (AlneDex.Entities.Marketplace): only the members that AlriTo
// calls, their repositories reading and writing PlatformData.
using System;
using System.Collections.Generic;
using System.Linq;
using AlneDex.Entities.Marketplace.Crm;
using AlneDex.Entities.Marketplace.TenderingSupport;
using Fenlalio.CommonLibrary.Entities;

namespace AlneDex.Entities.Marketplace.Tendering
{
    public class SalesContract
    {
        public long Id { get; set; }
        public string Reference { get; set; }
        public decimal CommercialValue { get; set; }
        public bool Integrated { get; set; }
        public long SupplierCompanyId { get; set; }
        public DateTime? StartDate { get; set; }
        public string PaymentMethod { get; set; }
        public string PaymentTerm { get; set; }
        public int? PaymentPeriodicity { get; set; }
        public Account Account { get; set; }
        public SalesContractData Data { get; set; } = new SalesContractData();

        public static class Repository
        {
            public static SalesContract GetById(long id)
            {
                return PlatformData.Current.SalesContracts.FirstOrDefault(c => c.Id == id);
            }

            public static void BulkIntegrate(IEnumerable<long> ids)
            {
                foreach (var id in ids)
                {
                    GetById(id).Integrated = true;
                }
            }
        }
    }

    public class SalesContractData
    {
        public List<DataOutlineContainer> DataOutline { get; set; }
    }

    public class DataOutlineContainer
    {
        public List<BusinessItemOutline> Outlines { get; set; } = new List<BusinessItemOutline>();
    }
}

namespace AlneDex.Entities.Marketplace.TenderingSupport
{
    public enum ItemLineTypeEnum
    {
        LineObject,
        LineObjectItem
    }

    public enum BusinessItemPimTypeEnum
    {
        ContractRegisterModelItemLines
    }

    public class BusinessItemOutline
    {
        public BusinessItem BusinessItem { get; set; }
    }

    public class BusinessItem
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public List<BusinessItemLine> Lines { get; set; } = new List<BusinessItemLine>();
    }

    public class BusinessItemLineValue
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class BusinessItemLine
    {
        public string Identifier { get; set; }
        public ItemLineTypeEnum ItemType { get; set; }
        public string ParentLine { get; set; }
        public long? BusinessItemLinesId { get; set; }
        public List<BusinessItemLineValue> Values { get; set; } = new List<BusinessItemLineValue>();

        public static class Repository
        {
            public static EntityList<BusinessItemLine> GetChildLinesByBusinessItemIdAndParentLineIdentifier(GetChildLinesByBusinessItemIdAndParentLineIdentifierQueryParameters parameters)
            {
                return new EntityList<BusinessItemLine>(LinesOf(parameters.BusinessItemId).Where(l => l.ParentLine == parameters.ParentLineIdentifier));
            }

            public static BusinessItemLine GetByIdentifierAndBusinessItem(GetByIdentifierAndBusinessItemQueryParameters parameters)
            {
                return LinesOf(parameters.BusinessItemId).FirstOrDefault(l => l.Identifier == parameters.LineIdentifier);
            }

            private static IEnumerable<BusinessItemLine> LinesOf(long businessItemId)
            {
                return from contract in PlatformData.Current.SalesContracts
                       where contract.Data.DataOutline != null
                       from container in contract.Data.DataOutline
                       from outline in container.Outlines
                       where outline.BusinessItem != null && outline.BusinessItem.Id == businessItemId
                       from line in outline.BusinessItem.Lines
                       select line;
            }
        }
    }

    public class GetChildLinesByBusinessItemIdAndParentLineIdentifierQueryParameters
    {
        public long BusinessItemId { get; set; }
        public string ParentLineIdentifier { get; set; }
    }

    public class GetByIdentifierAndBusinessItemQueryParameters
    {
        public long BusinessItemId { get; set; }
        public string LineIdentifier { get; set; }
    }
}

namespace AlneDex.Entities.Marketplace.Crm
{
    public class Account
    {
        public long Id { get; set; }
        public string ClientCompanyCode { get; set; }
        public string Descrition { get; set; }
        public string DebtorCode { get; set; }
        public string AccountNumber { get; set; }
        public string PaymentMethod { get; set; }
        public string PaymentTerm { get; set; }
        public int? PaymentPeriodicity { get; set; }
    }
}

namespace AlneDex.Entities.Marketplace.Common
{
    public enum TypesEnum
    {
        PaymentTerm,
        PaymentMode,
        PaymentPeriodicity
    }

    public class ERPIntegrationMapping
    {
        public TypesEnum Type { get; set; }
        public string ValueFenlalio { get; set; }
        public string ValuePrimavera { get; set; }

        public static class Repository
        {
            public static EntityList<ERPIntegrationMapping> GetAll()
            {
                return new EntityList<ERPIntegrationMapping>(PlatformData.Current.ERPIntegrationMappings);
            }
        }
    }
}

namespace AlneDex.Entities.Marketplace.Catalogs
{
    public class OfferFamily
    {
        public string Code { get; set; }
        public long SupplierCompanyId { get; set; }
        public List<string> ItemCodes { get; set; } = new List<string>();

        public static class Repository
        {
            public static EntityList<OfferFamily> GetOfferFamilyCode(string itemCode, long companyId)
            {
                return new EntityList<OfferFamily>(PlatformData.Current.OfferFamilies.Where(f => f.SupplierCompanyId == companyId && f.ItemCodes.Contains(itemCode)));
            }
        }
    }
}
