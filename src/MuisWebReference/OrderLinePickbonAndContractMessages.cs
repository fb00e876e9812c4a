#pragma warning disable 1591

namespace CalvaDor.AccountancyBookingLibrary.MuisWebReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateVerkooporderRegel", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class UpdateVerkooporderRegelRequest {
        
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
        
        public UpdateVerkooporderRegelRequest() {
        }
        
        public UpdateVerkooporderRegelRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateVerkooporderRegelResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class UpdateVerkooporderRegelResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool UpdateVerkooporderRegelResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public UpdateVerkooporderRegelResponse() {
        }
        
        public UpdateVerkooporderRegelResponse(bool UpdateVerkooporderRegelResult, string Foutmelding) {
            this.UpdateVerkooporderRegelResult = UpdateVerkooporderRegelResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateVerkoopofferteRegel", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class UpdateVerkoopofferteRegelRequest {
        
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
        
        public UpdateVerkoopofferteRegelRequest() {
        }
        
        public UpdateVerkoopofferteRegelRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateVerkoopofferteRegelResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class UpdateVerkoopofferteRegelResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool UpdateVerkoopofferteRegelResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public UpdateVerkoopofferteRegelResponse() {
        }
        
        public UpdateVerkoopofferteRegelResponse(bool UpdateVerkoopofferteRegelResult, string Foutmelding) {
            this.UpdateVerkoopofferteRegelResult = UpdateVerkoopofferteRegelResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateInkooporderRegel", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class UpdateInkooporderRegelRequest {
        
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
        
        public UpdateInkooporderRegelRequest() {
        }
        
        public UpdateInkooporderRegelRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateInkooporderRegelResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class UpdateInkooporderRegelResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool UpdateInkooporderRegelResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public UpdateInkooporderRegelResponse() {
        }
        
        public UpdateInkooporderRegelResponse(bool UpdateInkooporderRegelResult, string Foutmelding) {
            this.UpdateInkooporderRegelResult = UpdateInkooporderRegelResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateVerkooporderPickbon", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class CreateVerkooporderPickbonRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Selectie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public CreateVerkooporderPickbonRequest() {
        }
        
        public CreateVerkooporderPickbonRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Selectie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Selectie = Selectie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateVerkooporderPickbonResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class CreateVerkooporderPickbonResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CreateVerkooporderPickbonResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public CreateVerkooporderPickbonResponse() {
        }
        
        public CreateVerkooporderPickbonResponse(bool CreateVerkooporderPickbonResult, string Foutmelding) {
            this.CreateVerkooporderPickbonResult = CreateVerkooporderPickbonResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateVerkooporderPickBonGepakt", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class UpdateVerkooporderPickBonGepaktRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Selectie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public UpdateVerkooporderPickBonGepaktRequest() {
        }
        
        public UpdateVerkooporderPickBonGepaktRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Selectie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Selectie = Selectie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateVerkooporderPickBonGepaktResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class UpdateVerkooporderPickBonGepaktResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool UpdateVerkooporderPickBonGepaktResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public UpdateVerkooporderPickBonGepaktResponse() {
        }
        
        public UpdateVerkooporderPickBonGepaktResponse(bool UpdateVerkooporderPickBonGepaktResult, string Foutmelding) {
            this.UpdateVerkooporderPickBonGepaktResult = UpdateVerkooporderPickBonGepaktResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateVerkooporderPickbonGereed", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class UpdateVerkooporderPickbonGereedRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Selectie;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string Foutmelding;
        
        public UpdateVerkooporderPickbonGereedRequest() {
        }
        
        public UpdateVerkooporderPickbonGereedRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Selectie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Selectie = Selectie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpdateVerkooporderPickbonGereedResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class UpdateVerkooporderPickbonGereedResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool UpdateVerkooporderPickbonGereedResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public UpdateVerkooporderPickbonGereedResponse() {
        }
        
        public UpdateVerkooporderPickbonGereedResponse(bool UpdateVerkooporderPickbonGereedResult, string Foutmelding) {
            this.UpdateVerkooporderPickbonGereedResult = UpdateVerkooporderPickbonGereedResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteVerkooporderRegel", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class DeleteVerkooporderRegelRequest {
        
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
        
        public DeleteVerkooporderRegelRequest() {
        }
        
        public DeleteVerkooporderRegelRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteVerkooporderRegelResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class DeleteVerkooporderRegelResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool DeleteVerkooporderRegelResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public DeleteVerkooporderRegelResponse() {
        }
        
        public DeleteVerkooporderRegelResponse(bool DeleteVerkooporderRegelResult, string Foutmelding) {
            this.DeleteVerkooporderRegelResult = DeleteVerkooporderRegelResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteVerkoopofferteRegel", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class DeleteVerkoopofferteRegelRequest {
        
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
        
        public DeleteVerkoopofferteRegelRequest() {
        }
        
        public DeleteVerkoopofferteRegelRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteVerkoopofferteRegelResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class DeleteVerkoopofferteRegelResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool DeleteVerkoopofferteRegelResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public DeleteVerkoopofferteRegelResponse() {
        }
        
        public DeleteVerkoopofferteRegelResponse(bool DeleteVerkoopofferteRegelResult, string Foutmelding) {
            this.DeleteVerkoopofferteRegelResult = DeleteVerkoopofferteRegelResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteInkooporderRegel", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class DeleteInkooporderRegelRequest {
        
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
        
        public DeleteInkooporderRegelRequest() {
        }
        
        public DeleteInkooporderRegelRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteInkooporderRegelResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class DeleteInkooporderRegelResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool DeleteInkooporderRegelResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public DeleteInkooporderRegelResponse() {
        }
        
        public DeleteInkooporderRegelResponse(bool DeleteInkooporderRegelResult, string Foutmelding) {
            this.DeleteInkooporderRegelResult = DeleteInkooporderRegelResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateVerkoopContract", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class CreateVerkoopContractRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public string PartnerKey;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Omgevingscode;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string SessionId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public System.Data.DataSet Verkoopcontract;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=4)]
        public string ONDERHCTR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=5)]
        public string Foutmelding;
        
        public CreateVerkoopContractRequest() {
        }
        
        public CreateVerkoopContractRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Verkoopcontract, string ONDERHCTR, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Verkoopcontract = Verkoopcontract;
            this.ONDERHCTR = ONDERHCTR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateVerkoopContractResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class CreateVerkoopContractResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool CreateVerkoopContractResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public System.Data.DataSet Verkoopcontract;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=2)]
        public string ONDERHCTR;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=3)]
        public string Foutmelding;
        
        public CreateVerkoopContractResponse() {
        }
        
        public CreateVerkoopContractResponse(bool CreateVerkoopContractResult, System.Data.DataSet Verkoopcontract, string ONDERHCTR, string Foutmelding) {
            this.CreateVerkoopContractResult = CreateVerkoopContractResult;
            this.Verkoopcontract = Verkoopcontract;
            this.ONDERHCTR = ONDERHCTR;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteVerkoopContract", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class DeleteVerkoopContractRequest {
        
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
        
        public DeleteVerkoopContractRequest() {
        }
        
        public DeleteVerkoopContractRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteVerkoopContractResponse", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class DeleteVerkoopContractResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=0)]
        public bool DeleteVerkoopContractResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://cloudswitch.imuisonline.com/", Order=1)]
        public string Foutmelding;
        
        public DeleteVerkoopContractResponse() {
        }
        
        public DeleteVerkoopContractResponse(bool DeleteVerkoopContractResult, string Foutmelding) {
            this.DeleteVerkoopContractResult = DeleteVerkoopContractResult;
            this.Foutmelding = Foutmelding;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="VerlengVerkoopPeriodeContract", WrapperNamespace="https://cloudswitch.imuisonline.com/", IsWrapped=true)]
    public class VerlengVerkoopPeriodeContractRequest {
        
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
        
        public VerlengVerkoopPeriodeContractRequest() {
        }
        
        public VerlengVerkoopPeriodeContractRequest(string PartnerKey, string Omgevingscode, string SessionId, System.Data.DataSet Mutatie, string Foutmelding) {
            this.PartnerKey = PartnerKey;
            this.Omgevingscode = Omgevingscode;
            this.SessionId = SessionId;
            this.Mutatie = Mutatie;
            this.Foutmelding = Foutmelding;
        }
    }
}
#pragma warning restore 1591
