#pragma warning disable 1591

namespace CalvaDor.AccountancyBookingLibrary.MuisWebReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateInkoopOrder", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateInkoopOrderRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Inkooporder;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public int ORDNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Foutmelding;
        
        public CreateInkoopOrderRequest() {
        }

        public CreateInkoopOrderRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Inkooporder, int ORDNR, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Inkooporder = Inkooporder;
            this.ORDNR = ORDNR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateInkoopOrderResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateInkoopOrderResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CreateInkoopOrderResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Inkooporder;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public int ORDNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Foutmelding;
        
        public CreateInkoopOrderResponse() {
        }

        public CreateInkoopOrderResponse(bool CreateInkoopOrderResult, System.Data.DataSet Inkooporder, int ORDNR, string Foutmelding) {
            this.CreateInkoopOrderResult = CreateInkoopOrderResult;
            this.Inkooporder = Inkooporder;
            this.ORDNR = ORDNR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateGoederenontvangst", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateGoederenontvangstRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Goederenontvangst;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public int ONTVANGSTNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Foutmelding;
        
        public CreateGoederenontvangstRequest() {
        }

        public CreateGoederenontvangstRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Goederenontvangst, int ONTVANGSTNR, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Goederenontvangst = Goederenontvangst;
            this.ONTVANGSTNR = ONTVANGSTNR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateGoederenontvangstResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateGoederenontvangstResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CreateGoederenontvangstResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Goederenontvangst;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public int ONTVANGSTNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Foutmelding;
        
        public CreateGoederenontvangstResponse() {
        }

        public CreateGoederenontvangstResponse(bool CreateGoederenontvangstResult, System.Data.DataSet Goederenontvangst, int ONTVANGSTNR, string Foutmelding) {
            this.CreateGoederenontvangstResult = CreateGoederenontvangstResult;
            this.Goederenontvangst = Goederenontvangst;
            this.ONTVANGSTNR = ONTVANGSTNR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTimeStamp", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class GetTimeStampRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string TimeStamp;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public GetTimeStampRequest() {
        }

        public GetTimeStampRequest(string PartnerKey, string Omgevingscode, string SessionId, string TimeStamp, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.TimeStamp = TimeStamp;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetTimeStampResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class GetTimeStampResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool GetTimeStampResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string TimeStamp;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public GetTimeStampResponse() {
        }

        public GetTimeStampResponse(bool GetTimeStampResult, string TimeStamp, string Foutmelding) {
            this.GetTimeStampResult = GetTimeStampResult;
            this.TimeStamp = TimeStamp;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateInkoopfactuur", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateInkoopfactuurRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Inkoopfactuur;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string INKFACTNR;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Foutmelding;
        
        public CreateInkoopfactuurRequest() {
        }

        public CreateInkoopfactuurRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Inkoopfactuur, string INKFACTNR, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Inkoopfactuur = Inkoopfactuur;
            this.INKFACTNR = INKFACTNR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateInkoopfactuurResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateInkoopfactuurResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CreateInkoopfactuurResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Inkoopfactuur;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string INKFACTNR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Foutmelding;
        
        public CreateInkoopfactuurResponse() {
        }

        public CreateInkoopfactuurResponse(bool CreateInkoopfactuurResult, System.Data.DataSet Inkoopfactuur, string INKFACTNR, string Foutmelding) {
            this.CreateInkoopfactuurResult = CreateInkoopfactuurResult;
            this.Inkoopfactuur = Inkoopfactuur;
            this.INKFACTNR = INKFACTNR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteVerkooporder", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DeleteVerkooporderRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Mutatie;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public DeleteVerkooporderRequest() {
        }

        public DeleteVerkooporderRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteVerkooporderResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DeleteVerkooporderResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool DeleteVerkooporderResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public DeleteVerkooporderResponse() {
        }

        public DeleteVerkooporderResponse(bool DeleteVerkooporderResult, string Foutmelding) {
            this.DeleteVerkooporderResult = DeleteVerkooporderResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpitsFactuur", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DeleteSpitsFactuurRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Mutatie;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public DeleteSpitsFactuurRequest() {
        }

        public DeleteSpitsFactuurRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteSpitsFactuurResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DeleteSpitsFactuurResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool DeleteSpitsFactuurResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public DeleteSpitsFactuurResponse() {
        }

        public DeleteSpitsFactuurResponse(bool DeleteSpitsFactuurResult, string Foutmelding) {
            this.DeleteSpitsFactuurResult = DeleteSpitsFactuurResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteVerkoopofferte", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DeleteVerkoopofferteRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Mutatie;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public DeleteVerkoopofferteRequest() {
        }

        public DeleteVerkoopofferteRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteVerkoopofferteResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DeleteVerkoopofferteResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool DeleteVerkoopofferteResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public DeleteVerkoopofferteResponse() {
        }

        public DeleteVerkoopofferteResponse(bool DeleteVerkoopofferteResult, string Foutmelding) {
            this.DeleteVerkoopofferteResult = DeleteVerkoopofferteResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteInkooporder", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DeleteInkooporderRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Mutatie;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public DeleteInkooporderRequest() {
        }

        public DeleteInkooporderRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteInkooporderResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class DeleteInkooporderResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool DeleteInkooporderResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public DeleteInkooporderResponse() {
        }

        public DeleteInkooporderResponse(bool DeleteInkooporderResult, string Foutmelding) {
            this.DeleteInkooporderResult = DeleteInkooporderResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateVerkooporderRegel", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateVerkooporderRegelRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Verkooporderregels;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public CreateVerkooporderRegelRequest() {
        }

        public CreateVerkooporderRegelRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Verkooporderregels, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Verkooporderregels = Verkooporderregels;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateVerkooporderRegelResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateVerkooporderRegelResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CreateVerkooporderRegelResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Verkooporderregels;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public CreateVerkooporderRegelResponse() {
        }

        public CreateVerkooporderRegelResponse(bool CreateVerkooporderRegelResult, System.Data.DataSet Verkooporderregels, string Foutmelding) {
            this.CreateVerkooporderRegelResult = CreateVerkooporderRegelResult;
            this.Verkooporderregels = Verkooporderregels;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateVerkoopofferteRegel", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateVerkoopofferteRegelRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Verkoopofferteregels;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public CreateVerkoopofferteRegelRequest() {
        }

        public CreateVerkoopofferteRegelRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Verkoopofferteregels, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Verkoopofferteregels = Verkoopofferteregels;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateVerkoopofferteRegelResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateVerkoopofferteRegelResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CreateVerkoopofferteRegelResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Verkoopofferteregels;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public CreateVerkoopofferteRegelResponse() {
        }

        public CreateVerkoopofferteRegelResponse(bool CreateVerkoopofferteRegelResult, System.Data.DataSet Verkoopofferteregels, string Foutmelding) {
            this.CreateVerkoopofferteRegelResult = CreateVerkoopofferteRegelResult;
            this.Verkoopofferteregels = Verkoopofferteregels;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateInkooporderRegel", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateInkooporderRegelRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Inkooporderregels;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public CreateInkooporderRegelRequest() {
        }

        public CreateInkooporderRegelRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Inkooporderregels, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Inkooporderregels = Inkooporderregels;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateInkooporderRegelResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public partial class CreateInkooporderRegelResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CreateInkooporderRegelResult;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Inkooporderregels;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string Foutmelding;
        
        public CreateInkooporderRegelResponse() {
        }

        public CreateInkooporderRegelResponse(bool CreateInkooporderRegelResult, System.Data.DataSet Inkooporderregels, string Foutmelding) {
            this.CreateInkooporderRegelResult = CreateInkooporderRegelResult;
            this.Inkooporderregels = Inkooporderregels;
            this.Foutmelding = Foutmelding;
        }
    }
}
#pragma warning restore 1591
