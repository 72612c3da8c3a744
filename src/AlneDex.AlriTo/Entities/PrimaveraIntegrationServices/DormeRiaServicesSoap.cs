namespace AlneDex.AlriTo.Entities.PrimaveraIntegrationServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="PrimaveraIntegrationServices.DormeRiaServicesSoap")]
    public interface DormeRiaServicesSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Cliente", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string Cliente(System.Xml.XmlNode xmlDoc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Produto", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string Produto(System.Xml.XmlNode xmlDoc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/Contrato", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string Contrato(System.Xml.XmlNode xmlDoc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SuspendeContrato", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string SuspendeContrato(string contratoId, string periodicidade);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/LevantarSuspensaoContrato", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string LevantarSuspensaoContrato(string contratoId, string periodicidade);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/CancelarContrato", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string CancelarContrato(string contratoId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/FacturasPendentes", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataSet FacturasPendentes(string idCliente);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ContaCorrente", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataSet ContaCorrente(string idCliente);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/WorkflowFinanceiroClientesPendentes", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Data.DataSet WorkflowFinanceiroClientesPendentes();
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DormeRiaServicesSoapClient : System.ServiceModel.ClientBase<DormeRiaServicesSoap>, DormeRiaServicesSoap {
        
        public DormeRiaServicesSoapClient() {
        }
        
        public DormeRiaServicesSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DormeRiaServicesSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DormeRiaServicesSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DormeRiaServicesSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Cliente(System.Xml.XmlNode xmlDoc) {
            return base.Channel.Cliente(xmlDoc);
        }
        
        public string Produto(System.Xml.XmlNode xmlDoc) {
            return base.Channel.Produto(xmlDoc);
        }
        
        public string Contrato(System.Xml.XmlNode xmlDoc) {
            return base.Channel.Contrato(xmlDoc);
        }
        
        public string SuspendeContrato(string contratoId, string periodicidade) {
            return base.Channel.SuspendeContrato(contratoId, periodicidade);
        }
        
        public string LevantarSuspensaoContrato(string contratoId, string periodicidade) {
            return base.Channel.LevantarSuspensaoContrato(contratoId, periodicidade);
        }
        
        public string CancelarContrato(string contratoId) {
            return base.Channel.CancelarContrato(contratoId);
        }
        
        public System.Data.DataSet FacturasPendentes(string idCliente) {
            return base.Channel.FacturasPendentes(idCliente);
        }
        
        public System.Data.DataSet ContaCorrente(string idCliente) {
            return base.Channel.ContaCorrente(idCliente);
        }
        
        public System.Data.DataSet WorkflowFinanceiroClientesPendentes() {
            return base.Channel.WorkflowFinanceiroClientesPendentes();
        }
    }
}
