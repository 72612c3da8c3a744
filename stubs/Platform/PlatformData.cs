// Stand-in for the platform's database: one in-memory store, loaded from one XML file, that every stand-in
// repository and service of this folder reads and writes.
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using AlneDex.Entities.Marketplace.Catalogs;
using AlneDex.Entities.Marketplace.Common;
using AlneDex.Entities.Marketplace.Tendering;
using AlneDex.ReferenceData.Entities.Client.Helpers;
using AlneDex.Services.Community.Contracts.Common;
using AlneDex.Services.Community.Contracts.Companies;
using AlneDex.Services.Community.Contracts.SupportData;
using Fenlalio.CommonLibrary.Entities.Common;

namespace Fenlalio.CommonLibrary.Entities
{
    public class PlatformData
    {
        public static PlatformData Current { get; set; } = new PlatformData();

        public static void Load(string path)
        {
            using (var file = File.OpenRead(path))
            {
                Current = (PlatformData)new XmlSerializer(typeof(PlatformData)).Deserialize(file);
            }
        }

        public List<SalesContract> SalesContracts { get; set; } = new List<SalesContract>();
        public List<Folder> Folders { get; set; } = new List<Folder>();
        public List<ERPIntegrationMapping> ERPIntegrationMappings { get; set; } = new List<ERPIntegrationMapping>();
        public List<OfferFamily> OfferFamilies { get; set; } = new List<OfferFamily>();
        public List<CompanyDataContract> Companies { get; set; } = new List<CompanyDataContract>();
        public List<GlobalParameterDataContract> GlobalParameters { get; set; } = new List<GlobalParameterDataContract>();
        public List<PaymentModeOptionDataContract> PaymentModeOptions { get; set; } = new List<PaymentModeOptionDataContract>();
        public List<PaymentTermOptionDataContract> PaymentTermOptions { get; set; } = new List<PaymentTermOptionDataContract>();
        public List<LocationRefData> Locations { get; set; } = new List<LocationRefData>();
    }
}
