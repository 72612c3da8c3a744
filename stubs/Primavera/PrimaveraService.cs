// Stand-in for the customer's Primavera ERP web service (DormeRiaServices), a program of its own that is not part
// of this module: it answers AlriTo's SOAP client on the address of its configured endpoint, keeps each document
// received by its id or reference and prints it. The operations that AlriTo does not call are not supported.
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using System.Xml;
using AlneDex.AlriTo.Entities.PrimaveraIntegrationServices;

namespace Primavera
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class PrimaveraService : DormeRiaServicesSoap
    {
        public Dictionary<string, XmlNode> Accounts { get; } = new Dictionary<string, XmlNode>();
        public Dictionary<string, XmlNode> Products { get; } = new Dictionary<string, XmlNode>();
        public Dictionary<string, XmlNode> Contracts { get; } = new Dictionary<string, XmlNode>();

        public ServiceHost Open()
        {
            Uri address;
            using (var client = new DormeRiaServicesSoapClient())
            {
                address = client.Endpoint.Address.Uri;
            }
            var host = new ServiceHost(this, address);
            host.AddServiceEndpoint(typeof(DormeRiaServicesSoap), new BasicHttpBinding(), "");
            host.Open();
            return host;
        }

        public string Cliente(XmlNode xmlDoc)
        {
            return Keep(Accounts, xmlDoc, "id");
        }

        public string Produto(XmlNode xmlDoc)
        {
            return Keep(Products, xmlDoc, "id");
        }

        public string Contrato(XmlNode xmlDoc)
        {
            return Keep(Contracts, xmlDoc, "referencia");
        }

        private static string Keep(Dictionary<string, XmlNode> documents, XmlNode document, string keyElement)
        {
            var key = document.SelectSingleNode("//" + keyElement).InnerText;
            documents[key] = document;
            Console.WriteLine("Primavera received " + document.OuterXml);
            return key;
        }

        public string SuspendeContrato(string contratoId, string periodicidade)
        {
            throw new NotSupportedException();
        }

        public string LevantarSuspensaoContrato(string contratoId, string periodicidade)
        {
            throw new NotSupportedException();
        }

        public string CancelarContrato(string contratoId)
        {
            throw new NotSupportedException();
        }

        public DataSet FacturasPendentes(string idCliente)
        {
            throw new NotSupportedException();
        }

        public DataSet ContaCorrente(string idCliente)
        {
            throw new NotSupportedException();
        }

        public DataSet WorkflowFinanceiroClientesPendentes()
        {
            throw new NotSupportedException();
        }
    }
}
