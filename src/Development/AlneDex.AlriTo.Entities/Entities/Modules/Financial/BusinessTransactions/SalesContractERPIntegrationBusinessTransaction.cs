/*
 * Sends a batch of sales contracts to an external ERP service through a SOAP client, as XML
 * documents for the accounts, the products and the contracts. ExecuteInternal first builds every
 * document in memory. For each contract it builds the contract document and then the account
 * document, and the contract lines it collects feed the product documents afterwards. Instance
 * fields carry state between the generators: payment term and method ids, running totals, the
 * collected lines and the supplier company id. Inside one transaction scope the documents are sent
 * as accounts, then products, then contracts, and the contracts are then marked integrated.
 * Generator call order therefore matters.
 */
using AlneDex.Entities.Marketplace.Crm;
using AlneDex.Entities.Marketplace.TenderingSupport;
using AlneDex.Services.Community.Contracts.Common;
using AlneDex.Services.Community.Contracts.Common.Generated;
using AlneDex.Services.Community.Contracts.Companies;
using AlneDex.Services.Community.Contracts.Companies.Generated;
using AlneDex.Services.Community.Contracts.SupportData;
using AlneDex.AlriTo.Entities.PrimaveraIntegrationServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Entities;
using Fenlalio.CommonLibrary.Services.ExtendedServices;
using Fenlalio.CommonLibrary.SOA;

namespace AlneDex.AlriTo.Entities.Financial.BusinessTransactions
{
    /// <summary>
    /// Business transaction that turns the sales contracts listed in Input.SalesContractIds into
    /// ERP documents and sends them. Its fields are per-run working state, filled by the private
    /// generators and read by ExecuteInternal.
    /// </summary>
    public class SalesContractERPIntegrationBusinessTransaction : SalesContractERPIntegrationBusinessTransactionGenerated
    {
        /// <summary>
        /// Lines collected by generateContractXML across every contract in the run. The list is
        /// never cleared, so ExecuteInternal builds one product document for each line of every
        /// contract.
        /// </summary>
        private List<BusinessItemLine> items = new List<BusinessItemLine>();
        /// <summary>
        /// Supplier company of the last contract read in ExecuteInternal. generateProductXML uses
        /// it to look up offer families, so it must be set before any product document is built.
        /// </summary>
        private long currentCompanyId;
        /// <summary>
        /// Documents waiting to be sent, one list per kind. They are filled before the transaction
        /// scope opens and sent inside it in the order accounts, products, contracts.
        /// </summary>
        private List<XmlDocument> allAccountsXML = new List<XmlDocument>();
        private List<XmlDocument> allContractsXML = new List<XmlDocument>();
        private List<XmlDocument> allProductsXML = new List<XmlDocument>();
        /// <summary>
        /// Every ERP integration mapping, reloaded at the start of ExecuteInternal. Each generator
        /// scans it to turn an internal id of a given TypesEnum kind into the value the ERP
        /// expects.
        /// </summary>
        private EntityList<AlneDex.Entities.Marketplace.Common.ERPIntegrationMapping> mappings = new EntityList<AlneDex.Entities.Marketplace.Common.ERPIntegrationMapping>();
        /// <summary>
        /// Running totals for the contract currently being built. generateContractXML resets them,
        /// and createProductXMLElement adds to them once per line.
        /// </summary>
        private decimal contractTotal;
        private decimal contractTotalDiscounts;
        /// <summary>
        /// External ids of the payment term and payment method, set by generateContractXML.
        /// generateAccountXML reads them, so an account document always carries the terms of the
        /// contract built just before it.
        /// </summary>
        private string paymentTermExternalID, paymentMethodExternalID;

        /// <summary>
        /// Every constructor forwards to the base and then calls SetEventInfo, so each instance
        /// gets it whichever constructor is used.
        /// </summary>
        public SalesContractERPIntegrationBusinessTransaction(ApplicationInfo applicationInfo, SessionInfo sessionInfo, ProcessInfo processInfo)
            : base(applicationInfo, sessionInfo, processInfo)
        {
            SetEventInfo();
        }

        public SalesContractERPIntegrationBusinessTransaction(BusinessTransaction parent)
            : base(parent.ApplicationInfo, parent.SessionInfo, parent.ProcessInfo)
        {
            SetEventInfo();
        }

        public SalesContractERPIntegrationBusinessTransaction(string btName, ApplicationInfo applicationInfo, SessionInfo sessionInfo, ProcessInfo processInfo, bool isBillable)
            : base(btName, applicationInfo, sessionInfo, processInfo, isBillable)
        {
            SetEventInfo();
        }


        protected override void ExecuteInternal()
        {
            // The output starts as a failure and only turns true after every send and the bulk
            // update succeed. An exception anywhere leaves IntegrationSuccess false.
            this.Output = new SalesContractERPIntegrationBusinessTransactionOuput();
            this.Output.IntegrationSuccess = false;

            // Mappings are loaded before any generator runs, because every mapping lookup below
            // reads this field.
            mappings = AlneDex.Entities.Marketplace.Common.ERPIntegrationMapping.Repository.GetAll();
                
                
            var client = new AlneDex.AlriTo.Entities.PrimaveraIntegrationServices.DormeRiaServicesSoapClient();
            AlneDex.Entities.Marketplace.Tendering.SalesContract contract = null;

            // The contract document must be built before the account document. Building it sets
            // the payment ids that the account document reads and adds the contract's lines to
            // items. Example: for ids 7 and 9, the order is contract 7, account 7, contract 9,
            // account 9.
            foreach (var id in Input.SalesContractIds)
            {
                contract = AlneDex.Entities.Marketplace.Tendering.SalesContract.Repository.GetById(id);
                allContractsXML.Add(generateContractXML(contract));

                allAccountsXML.Add(generateAccountXML(contract.Account));

            }

            // This is read after the loop, so it holds the last contract's supplier. With an empty
            // id list, contract stays null and this line throws a NullReferenceException.
            currentCompanyId = contract.SupplierCompanyId;

            XmlDocument xmlProduct = null;
            // Products are built only after every contract, because items is filled while the
            // contracts are generated. A null result is skipped.
            foreach (var item in items)
            {
                xmlProduct = this.generateProductXML(item);
                if (xmlProduct != null)
                {
                    allProductsXML.Add(xmlProduct);
                }
            }

            // All sends and the bulk update run in one required scope. Complete is reached only
            // when none of them throws. Otherwise the scope is disposed without it and the ambient
            // transaction is not committed.
            using (System.Transactions.TransactionScope transactionScope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required, BaseEntity.DefaultTransactionOptions))
            {
                client.Open();
                // The counter restarts for each kind of document, so debug files are numbered from
                // 0 within each kind. For example, two accounts give mytest_ACCOUNT0.xml and
                // mytest_ACCOUNT1.xml, and the next run overwrites the same names.
                int i = 0;
                foreach (var account in allAccountsXML)
                {
                    client.Cliente(account);

                    saveDebugCopy(account, "c:\\primavera\\mytest_ACCOUNT" + i + ".xml");
                    i++;
                }
                i = 0;
                // Products go after accounts and before contracts, matching the order in which the
                // ERP side receives them.
                foreach (var product in allProductsXML)
                {
                    client.Produto(product);

                    saveDebugCopy(product, "c:\\primavera\\mytest_PRODUCT" + i + ".xml");
                    i++;
                }
                i = 0;

                foreach (var contractXML in allContractsXML)
                {
                    client.Contrato(contractXML);

                    saveDebugCopy(contractXML, "c:\\primavera\\new_mytest_CONTRACT" + i + ".xml");
                    i++;
                }
                client.Close();

                // Contracts are marked as integrated only after every document was handed to the
                // client without an exception.
                AlneDex.Entities.Marketplace.Tendering.SalesContract.Repository.BulkIntegrate(Input.SalesContractIds);

                this.Output.IntegrationSuccess = true;
                transactionScope.Complete();
            }
        }


        private XmlDocument generateContractXML(AlneDex.Entities.Marketplace.Tendering.SalesContract contract)
        {
            // The totals are reset here because createProductXMLElement keeps adding to them.
            // Without the reset, each contract's total would include the lines of the contracts
            // before it.
            this.contractTotal = 0;
            this.contractTotalDiscounts = 0;

            XmlDocument xmlDoc = new XmlDocument();
            XmlElement be = xmlDoc.CreateElement("BusinessEntity");
            be.SetAttribute("Name", "contract");
            xmlDoc.AppendChild(be);

            XmlElement props = xmlDoc.CreateElement("Properties");
            be.AppendChild(props);

            XmlElement entidade = xmlDoc.CreateElement("entidade");
            // With no account, entidade stays empty. The payment lookups further down still read
            // contract.Account whenever the contract has no value of its own.
            if (contract.Account != null)
            {
                entidade.InnerText = contract.Account.Id.ToString();
            }
            XmlElement dataInicioContracto = xmlDoc.CreateElement("dataInicioContracto");
            // The start date is written as day-month-year separated by dashes, and falls back to
            // today's date when the contract has none.
            if (contract.StartDate != null)
            {
                dataInicioContracto.InnerText = contract.StartDate.Value.ToString("dd-MM-yyyy");
            }
            else
            {
                dataInicioContracto.InnerText = DateTime.Today.ToString("dd-MM-yyyy");
            }

            String paymentMethod = null;
            AlneDex.Services.Community.Contracts.SupportData.PaymentModeOptionDataContract paymentModeOption;

            // The contract's own payment method takes precedence, and the account's is used only
            // when the contract has none. The chosen option's ExternalID is kept in a field for
            // the account document.
            if (contract.PaymentMethod != null)
            {
                paymentMethod = contract.PaymentMethod;
            }
            else
            {
                paymentMethod = contract.Account.PaymentMethod;
            }

            paymentModeOption = AlneDex.Services.Community.Contracts.SupportData.SupportDataService.GetPaymentModeOptionByUniqueIdentifier(CurrentContext, paymentMethod);
            paymentMethodExternalID = paymentModeOption.ExternalID;


            // payment term

            String paymentTerm = null;
            AlneDex.Services.Community.Contracts.SupportData.PaymentTermOptionDataContract paymentTermOption;

            // Same precedence as the payment method: the contract's own term first, then the
            // account's. The resulting ExternalID is stored in paymentTermExternalID.
            if (contract.PaymentTerm != null)
            {
                paymentTerm = contract.PaymentTerm;
            }
            else
            {
                paymentTerm = contract.Account.PaymentTerm;
            }

            paymentTermOption = AlneDex.Services.Community.Contracts.SupportData.SupportDataService.GetPaymentTermOptionByUniqueIdentifier(CurrentContext, paymentTerm);
            paymentTermExternalID = paymentTermOption.ExternalID;

            XmlElement condicoesPagamento = xmlDoc.CreateElement("condicoesPagamento");
            // First throws InvalidOperationException when no mapping of kind PaymentTerm matches
            // the external id. A missing mapping therefore stops the whole run before anything is
            // sent.
            condicoesPagamento.InnerText = mappings.Where(map => (map.ValueFenlalio == paymentTermExternalID && map.Type == AlneDex.Entities.Marketplace.Common.TypesEnum.PaymentTerm)).First().ValuePrimavera;

            XmlElement modoPagamento = xmlDoc.CreateElement("modoPagamento");
            modoPagamento.InnerText = mappings.Where(map => (map.ValueFenlalio == paymentMethodExternalID && map.Type == AlneDex.Entities.Marketplace.Common.TypesEnum.PaymentMode)).First().ValuePrimavera;

            XmlElement periocidade = xmlDoc.CreateElement("periocidade");
            // The periodicity enum value is compared by its name through ToString. When the
            // contract has none, the account's nullable value is read with .Value, which throws if
            // that is also null.
            if (contract.PaymentPeriodicity != null)
            {
                periocidade.InnerText = mappings.Where(map => (map.ValueFenlalio == contract.PaymentPeriodicity.Value.ToString() && map.Type == AlneDex.Entities.Marketplace.Common.TypesEnum.PaymentPeriodicity)).First().ValuePrimavera;
            }
            else
            {
                periocidade.InnerText = mappings.Where(map => (map.ValueFenlalio == contract.Account.PaymentPeriodicity.Value.ToString() && map.Type == AlneDex.Entities.Marketplace.Common.TypesEnum.PaymentPeriodicity)).First().ValuePrimavera;
            }


            XmlElement observacoes = xmlDoc.CreateElement("observacoes");
            // Notes are written as a single space rather than left empty.
            observacoes.InnerText = " ";


            XmlElement referencia = xmlDoc.CreateElement("referencia");
            referencia.InnerText = contract.Reference;
            XmlElement nome = xmlDoc.CreateElement("nome");
            nome.InnerText = contract.Reference;

            // Only outlines whose business item name equals the enum name
            // ContractRegisterModelItemLines contribute products, and within them only lines of
            // type LineObject.
            if (contract.Data.DataOutline != null)
            {
                foreach (var container in contract.Data.DataOutline)
                {
                    foreach (BusinessItemOutline outline in container.Outlines)
                    {
                        if (outline.BusinessItem != null && outline.BusinessItem.Name == System.Enum.GetName(typeof(BusinessItemPimTypeEnum), BusinessItemPimTypeEnum.ContractRegisterModelItemLines))
                        {
                            foreach (var l in outline.BusinessItem.Lines)
                            {

                                XmlElement product = xmlDoc.CreateElement("product");
                                if (l.ItemType == ItemLineTypeEnum.LineObject)
                                {
                                    // A line object with child lines is replaced by its children.
                                    // Each child becomes its own product element and is added to
                                    // items, and the parent is not written. Without children, the
                                    // line itself is used.
                                    var childLines = BusinessItemLine.Repository.GetChildLinesByBusinessItemIdAndParentLineIdentifier(new GetChildLinesByBusinessItemIdAndParentLineIdentifierQueryParameters { BusinessItemId = outline.BusinessItem.Id, ParentLineIdentifier = l.Identifier });
                                    if (childLines != null && childLines.Count > 0)
                                    {
                                        foreach (var childLine in childLines)
                                        {
                                            XmlElement productChild = createProductXMLElement(xmlDoc, xmlDoc.CreateElement("product"), childLine);
                                            // Product elements are appended during this loop, so
                                            // in Properties they come before the header fields
                                            // appended at the end of the method.
                                            props.AppendChild(productChild);
                                            items.Add(childLine);
                                        }

                                    }
                                    else
                                    {
                                        XmlElement productChild = createProductXMLElement(xmlDoc, product, l);
                                        props.AppendChild(productChild);
                                        items.Add(l);
                                    }


                                }
                            }

                        }
                    }
                }
            }

            // These two elements are created only after the line loop, because their values are
            // the totals that createProductXMLElement built up while the lines were written.
            XmlElement totalDescontos = xmlDoc.CreateElement("totalDescontos");
            totalDescontos.InnerText = this.contractTotalDiscounts.ToString();

            XmlElement total = xmlDoc.CreateElement("total");
            total.InnerText = this.contractTotal.ToString();

            // Element order IS important here (integration of primavera)
            props.AppendChild(entidade);
            props.AppendChild(dataInicioContracto);
            props.AppendChild(condicoesPagamento);
            props.AppendChild(modoPagamento);
            props.AppendChild(periocidade);
            props.AppendChild(observacoes);
            props.AppendChild(referencia);
            props.AppendChild(totalDescontos);
            props.AppendChild(total);
            props.AppendChild(nome);

            return xmlDoc;
        }

        // The debug copy must not abort an integration whose documents were already sent.
        private void saveDebugCopy(XmlDocument document, string path)
        {
            // Only I/O and access errors are ignored. A missing folder throws
            // DirectoryNotFoundException, which derives from IOException, so it is swallowed too.
            try
            {
                document.Save(path);
            }
            catch (System.IO.IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// Fills the given element with article code, quantity, discount, description and unit
        /// price for one line. As a side effect it adds to the contract's running totals, read from
        /// string values through decimal.Parse under the current culture.
        /// </summary>
        private XmlElement createProductXMLElement(XmlDocument document, XmlElement element, BusinessItemLine item)
        {
            XmlElement codigoArtigo = document.CreateElement("artigo");
            BusinessItemLineValue val = item.Values.FirstOrDefault(v => v.Key == "ItemCode");
            if (val != null)
            {
                codigoArtigo.InnerText = val.Value;
            }
            XmlElement qtd = document.CreateElement("quantidade");
            val = item.Values.FirstOrDefault(v => v.Key == "Quantity");
            // A missing quantity defaults to 1, and that default is also what the price total
            // multiplies by.
            if (val != null && val.Value != null)
            {
                qtd.InnerText = val.Value;
            }
            else
            {
                qtd.InnerText = "1";
            }

            XmlElement desconto = document.CreateElement("desconto1");
            // The billing discount takes precedence over the line discount, and 0 is written when
            // neither is set. The percentages themselves are summed. Example: lines with 10 and 5
            // give a contractTotalDiscounts of 15.
            val = item.Values.FirstOrDefault(v => v.Key == "BillingDiscountPercentage");
            if (val != null && val.Value != null)
            {
                desconto.InnerText = val.Value;
                this.contractTotalDiscounts += decimal.Parse(val.Value);
            }
            else
            {
                val = item.Values.FirstOrDefault(v => v.Key == "LineDiscountPercentage");
                if (val != null && val.Value != null)
                {
                    desconto.InnerText = val.Value;
                    this.contractTotalDiscounts += decimal.Parse(val.Value);
                }
                else
                {
                    desconto.InnerText = "0";
                }
            }

            XmlElement descricao = document.CreateElement("descricao");
            // TaxDescription is preferred. Description is used only when the TaxDescription key is
            // absent, not when it is present with an empty value.
            val = item.Values.FirstOrDefault(v => v.Key == "TaxDescription");
            if (val == null)
            {
                val = item.Values.FirstOrDefault(v => v.Key == "Description");
            }
            if (val != null)
            {
                descricao.InnerText = val.Value;
            }

            XmlElement precoUnit = document.CreateElement("precoUnitario");
            // The billing price takes precedence over the reply price, and the total grows by
            // price times quantity. Example: price 12.5 with quantity 4 adds 50. When neither
            // price exists, 0 is written and the total is unchanged.
            val = item.Values.FirstOrDefault(v => v.Key == "BillingPrice");
            if (val != null)
            {
                precoUnit.InnerText = val.Value;
                this.contractTotal += decimal.Parse(val.Value) * decimal.Parse(qtd.InnerText);
            }
            else
            {
                val = item.Values.FirstOrDefault(v => v.Key == "ReplyPrice");
                if (val != null)
                {
                    precoUnit.InnerText = val.Value;
                    this.contractTotal += decimal.Parse(val.Value) * decimal.Parse(qtd.InnerText);
                }
                else
                {
                    precoUnit.InnerText = "0";
                }
            }
            // Children are appended in a fixed order: article, quantity, discount, description,
            // price.
            element.AppendChild(codigoArtigo);
            element.AppendChild(qtd);
            element.AppendChild(desconto);
            element.AppendChild(descricao);
            element.AppendChild(precoUnit);

            return element;
        }

        /// <summary>
        /// Builds the account document from the CRM account and the company record fetched by its
        /// client company code. Its payment term and mode come from the fields set by the most
        /// recent generateContractXML call.
        /// </summary>
        private XmlDocument generateAccountXML(AlneDex.Entities.Marketplace.Crm.Account account)
        {
            AlneDex.Services.Community.Contracts.Companies.CompanyDataContract company = null;

            using (var cli = new CompaniesServiceClient())
            {
                GetCompanyByCodeRequestMessage req = new GetCompanyByCodeRequestMessage(this);
                req.Code = account.ClientCompanyCode;
                // Audit fields are requested so that the creation date below can be filled in.
                req.GetAuditFields = true;
                GetCompanyByCodeResponseMessage resp = cli.GetCompanyByCode(req);
                company = resp.QueryResult;
            }

            XmlDocument xmlDoc = new XmlDocument();

            XmlElement node = xmlDoc.CreateElement("BusinessEntity");
            node.SetAttribute("Name", "account");
            xmlDoc.AppendChild(node);

            XmlElement condicoesPagamento = xmlDoc.CreateElement("condicaoPagamento");
            // The fields are written directly under the BusinessEntity root, with no Properties
            // wrapper as the contract document has. The same mapping lookup throws when no
            // PaymentTerm mapping matches.
            condicoesPagamento.InnerText = mappings.Where(map => (map.ValueFenlalio == paymentTermExternalID && map.Type == AlneDex.Entities.Marketplace.Common.TypesEnum.PaymentTerm)).First().ValuePrimavera;

            XmlElement pais = xmlDoc.CreateElement("pais");
            // The country is written as the description of the company's origin code from the
            // location reference cache, not as the code itself.
            pais.InnerText = AlneDex.ReferenceData.Entities.Client.Helpers.LocationRefDataCache.Instance.Get(company.CountryOriginCode).Description.Value;

            XmlElement id = xmlDoc.CreateElement("id");
            id.InnerText = account.Id.ToString();

            XmlElement nif = xmlDoc.CreateElement("nif");
            nif.InnerText = company.VAT;

            XmlElement codigoDevedor = xmlDoc.CreateElement("codigodedevedorsdd");
            codigoDevedor.InnerText = account.DebtorCode;

            XmlElement nome = xmlDoc.CreateElement("nome");
            nome.InnerText = company.LegalName;

            XmlElement descricao = xmlDoc.CreateElement("descricao");
            descricao.InnerText = account.Descrition;

            XmlElement enderecoFacturacaoElectronica = xmlDoc.CreateElement("enderecodefacturacaoelectronica");
            enderecoFacturacaoElectronica.InnerText = company.Contact.EmailAddress;

            XmlElement modoPagamento = xmlDoc.CreateElement("modopagamento");
            modoPagamento.InnerText = mappings.Where(map => (map.ValueFenlalio == paymentMethodExternalID && map.Type == AlneDex.Entities.Marketplace.Common.TypesEnum.PaymentMode)).First().ValuePrimavera;

            XmlElement limiteCredito = xmlDoc.CreateElement("limitecredito");
            // The credit limit is always sent as 0.
            limiteCredito.InnerText = "0";

            XmlElement distrito = xmlDoc.CreateElement("distrito");
            distrito.InnerText = company.Contact.State;

            XmlElement idioma = xmlDoc.CreateElement("idioma");
            idioma.InnerText = company.DefaultLanguageCode;

            XmlElement morada = xmlDoc.CreateElement("morada");
            morada.InnerText = company.Contact.StreetAddress;

            XmlElement telefone = xmlDoc.CreateElement("telefone");
            telefone.InnerText = company.Contact.PhoneNumber;

            XmlElement nibDevedor = xmlDoc.CreateElement("nibdevedor");
            nibDevedor.InnerText = account.AccountNumber;

            XmlElement localidade = xmlDoc.CreateElement("localidade");
            localidade.InnerText = company.Contact.Province;

            XmlElement site = xmlDoc.CreateElement("site");
            site.InnerText = company.WebAddress;

            XmlElement fax = xmlDoc.CreateElement("fax");
            fax.InnerText = company.Contact.FaxNumber;

            XmlElement datacriacao = xmlDoc.CreateElement("datacriacao");
            if (company.AuditFields != null)
            {
                // The creation date uses the universal sortable format "u". It stays empty when
                // the service returned no audit fields.
                datacriacao.InnerText = company.AuditFields.CreateDate.ToString("u");
            }

            XmlElement codigoPostal = xmlDoc.CreateElement("codigopostal");
            codigoPostal.InnerText = company.Contact.ZipCode;

            // The append order fixes the order of the children in the account document.
            node.AppendChild(condicoesPagamento);
            node.AppendChild(pais);
            node.AppendChild(id);
            node.AppendChild(nif);
            node.AppendChild(codigoDevedor);
            node.AppendChild(nome);
            node.AppendChild(descricao);
            node.AppendChild(enderecoFacturacaoElectronica);
            node.AppendChild(modoPagamento);
            node.AppendChild(limiteCredito);
            node.AppendChild(distrito);
            node.AppendChild(idioma);
            node.AppendChild(morada);
            node.AppendChild(telefone);
            node.AppendChild(nibDevedor);
            node.AppendChild(localidade);
            node.AppendChild(site);
            node.AppendChild(fax);
            node.AppendChild(datacriacao);
            node.AppendChild(codigoPostal);


            return xmlDoc;
        }

        /// <summary>
        /// Builds one product document for a collected line, combining the line's values, the offer
        /// family of its code for the current supplier, and a tax rate read from the common
        /// service.
        /// </summary>
        private XmlDocument generateProductXML(BusinessItemLine item)
        {

            string code = null;
            // For a LineObjectItem, the family code comes from its parent line, found by the
            // ParentLine identifier within the same business item. Other line types use their own
            // ItemCode. A missing ItemCode key makes .Value throw a NullReferenceException. A
            // parent that is not found leaves code null.
            if (item.ItemType == ItemLineTypeEnum.LineObjectItem)
            {
                var parentItem = BusinessItemLine.Repository.GetByIdentifierAndBusinessItem(new GetByIdentifierAndBusinessItemQueryParameters { BusinessItemId = item.BusinessItemLinesId.Value, LineIdentifier = item.ParentLine });
                if (parentItem != null)
                {
                    code = parentItem.Values.FirstOrDefault(v => v.Key == "ItemCode").Value;
                }
            }
            else
            {
                code = item.Values.FirstOrDefault(v => v.Key == "ItemCode").Value;
            }

            // This query depends on currentCompanyId, which ExecuteInternal sets before the
            // product loop runs.
            var offerFamilies = AlneDex.Entities.Marketplace.Catalogs.OfferFamily.Repository.GetOfferFamilyCode(code, this.currentCompanyId);

            XmlDocument xmlDoc = new XmlDocument();
            XmlElement be = xmlDoc.CreateElement("BusinessEntity");
            be.SetAttribute("Name", "product");

            XmlElement id = xmlDoc.CreateElement("id");
            // Both id and nome take the line's own ItemCode, even when the family code came from
            // the parent line.
            BusinessItemLineValue val = item.Values.FirstOrDefault(v => v.Key == "ItemCode");
            if (val != null)
            {
                id.InnerText = val.Value;
            }

            XmlElement nome = xmlDoc.CreateElement("nome");
            val = item.Values.FirstOrDefault(v => v.Key == "ItemCode");
            if (val != null)
            {
                nome.InnerText = val.Value;
            }


            XmlElement descricao = xmlDoc.CreateElement("descricao");
            val = item.Values.FirstOrDefault(v => v.Key == "TaxDescription");
            if (val == null)
            {
                val = item.Values.FirstOrDefault(v => v.Key == "Description");
            }
            if (val != null)
            {
                descricao.InnerText = val.Value;
            }

            XmlElement iva = xmlDoc.CreateElement("iva");
            // The initial value is replaced whenever the service call returns. If the call throws,
            // the exception propagates, so the initial value is only ever sent when no exception
            // occurs before the assignment.
            String taxValue = "23";
            using (var cli = new AlneDex.Services.Community.Contracts.Common.CommonServiceClient())
            {

                var queryrequest = new Services.Community.Contracts.Common.GetByGlobalIdRequestMessage(CurrentContext);
                // The rate is looked up by the global id "IVA" once per product, not cached across
                // products.
                queryrequest.GlobalId = "IVA";
                var taxRate = cli.GetByGlobalId(queryrequest);
                taxValue = taxRate.QueryResult.Value;
            }

            iva.InnerText = taxValue;
            XmlElement preco = xmlDoc.CreateElement("preco");
            // The same precedence as the contract line is used: billing price, then reply price,
            // then 0. Here a present key with a null value also falls through to the next choice.
            val = item.Values.FirstOrDefault(v => v.Key == "BillingPrice");
            if (val != null && val.Value != null)
            {
                preco.InnerText = val.Value;
            }
            else
            {
                val = item.Values.FirstOrDefault(v => v.Key == "ReplyPrice");
                if (val != null && val.Value != null)
                {
                    preco.InnerText = val.Value;
                }
                else
                {
                    preco.InnerText = "0";
                }
            }


            // The base price repeats the price chain, so preco and precobase always hold the same
            // text.
            XmlElement precoBase = xmlDoc.CreateElement("precobase");
            val = item.Values.FirstOrDefault(v => v.Key == "BillingPrice");
            if (val != null && val.Value != null)
            {
                precoBase.InnerText = val.Value;
            }
            else
            {
                val = item.Values.FirstOrDefault(v => v.Key == "ReplyPrice");
                if (val != null && val.Value != null)
                {
                    precoBase.InnerText = val.Value;
                }
                else
                {
                    precoBase.InnerText = "0";
                }
            }


            XmlElement familia = xmlDoc.CreateElement("familia");
            // First takes the first offer family returned for the code and throws
            // InvalidOperationException when there is none.
            familia.InnerText = offerFamilies.First().Code;

            XmlElement unidade = xmlDoc.CreateElement("unidade");
            // The unit is always sent as UN.
            unidade.InnerText = "UN";

            be.AppendChild(id);
            be.AppendChild(nome);
            be.AppendChild(descricao);
            be.AppendChild(iva);
            be.AppendChild(preco);
            be.AppendChild(precoBase);
            be.AppendChild(familia);
            be.AppendChild(unidade);

            // The root is attached to the document after its children, which leaves the order of
            // the children unchanged.
            xmlDoc.AppendChild(be);

            return xmlDoc;
        }
    }


}
