namespace CalvaDor.AccountancyBookingLibrary.ReeleezeeWebserviceReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://reeleezee.com/webservices/", ConfigurationName="ReeleezeeWebserviceReference.TaxonomyWebServiceSoap")]
    public interface TaxonomyWebServiceSoap
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://reeleezee.com/webservices/Import", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ImportResponse Import(ImportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://reeleezee.com/webservices/Import", ReplyAction="*")]
        System.Threading.Tasks.Task<ImportResponse> ImportAsync(ImportRequest request);
    }
}
