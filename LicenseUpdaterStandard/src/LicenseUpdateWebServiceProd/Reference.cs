namespace LicenseUpdateWebServiceProd {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class fulfillmentDataType : object {
        
        private entitlementIdentifierType entitlementIdentifierField;
        
        private fulfillmentIdentifierType fulfillmentIdentifierField;
        
        private string fulfillmentTypeField;
        
        private entitlementLineItemIdentifierType lineItemField;
        
        private productIdentifierType productField;
        
        private string soldToField;
        
        private string shipToEmailField;
        
        private string shipToAddressField;
        
        private ServerIDsType serverIdsField;
        
        private string[] nodeIdsField;
        
        private CustomHostIDType customHostField;
        
        private string fulfilledCountField;
        
        private string overDraftCountField;
        
        private System.DateTime fulfillDateField;
        
        private System.DateTime fulfillDateTimeField;
        
        private bool isPermanentField;
        
        private System.DateTime startDateField;
        
        private bool startDateFieldSpecified;
        
        private System.DateTime expirationDateField;
        
        private bool expirationDateFieldSpecified;
        
        private string licenseTextField;
        
        private byte[] binaryLicenseField;
        
        private string[] consolidatedHostLicenseField;
        
        private SupportLicenseType supportActionField;
        
        private bool supportActionFieldSpecified;
        
        private System.DateTime lastModifiedDateTimeField;
        
        private fulfillmentIdentifierType parentFulfillmentIdField;
        
        private licenseTechnologyIdentifierType licenseTechnologyField;
        
        private attributeDescriptorType[] licenseModelAttributesField;
        
        private StateType stateField;
        
        private bool stateFieldSpecified;
        
        private FulfillmentSourceType fulfillmentSourceField;
        
        private bool fulfillmentSourceFieldSpecified;
        
        private licenseFileDataType[] licenseFilesField;
        
        private entitledProductDataType[] entitledProductsField;
        
        private ActivationType activationTypeField;
        
        private bool activationTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public entitlementIdentifierType entitlementIdentifier {
            get {
                return this.entitlementIdentifierField;
            }
            set {
                this.entitlementIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public fulfillmentIdentifierType fulfillmentIdentifier {
            get {
                return this.fulfillmentIdentifierField;
            }
            set {
                this.fulfillmentIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string fulfillmentType {
            get {
                return this.fulfillmentTypeField;
            }
            set {
                this.fulfillmentTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public entitlementLineItemIdentifierType lineItem {
            get {
                return this.lineItemField;
            }
            set {
                this.lineItemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public productIdentifierType product {
            get {
                return this.productField;
            }
            set {
                this.productField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string soldTo {
            get {
                return this.soldToField;
            }
            set {
                this.soldToField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string shipToEmail {
            get {
                return this.shipToEmailField;
            }
            set {
                this.shipToEmailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string shipToAddress {
            get {
                return this.shipToAddressField;
            }
            set {
                this.shipToAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public ServerIDsType serverIds {
            get {
                return this.serverIdsField;
            }
            set {
                this.serverIdsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=9)]
        [System.Xml.Serialization.XmlArrayItemAttribute("nodeId", IsNullable=false)]
        public string[] nodeIds {
            get {
                return this.nodeIdsField;
            }
            set {
                this.nodeIdsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public CustomHostIDType customHost {
            get {
                return this.customHostField;
            }
            set {
                this.customHostField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string fulfilledCount {
            get {
                return this.fulfilledCountField;
            }
            set {
                this.fulfilledCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string overDraftCount {
            get {
                return this.overDraftCountField;
            }
            set {
                this.overDraftCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=13)]
        public System.DateTime fulfillDate {
            get {
                return this.fulfillDateField;
            }
            set {
                this.fulfillDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public System.DateTime fulfillDateTime {
            get {
                return this.fulfillDateTimeField;
            }
            set {
                this.fulfillDateTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public bool isPermanent {
            get {
                return this.isPermanentField;
            }
            set {
                this.isPermanentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=16)]
        public System.DateTime startDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool startDateSpecified {
            get {
                return this.startDateFieldSpecified;
            }
            set {
                this.startDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=17)]
        public System.DateTime expirationDate {
            get {
                return this.expirationDateField;
            }
            set {
                this.expirationDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool expirationDateSpecified {
            get {
                return this.expirationDateFieldSpecified;
            }
            set {
                this.expirationDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string licenseText {
            get {
                return this.licenseTextField;
            }
            set {
                this.licenseTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", Order=19)]
        public byte[] binaryLicense {
            get {
                return this.binaryLicenseField;
            }
            set {
                this.binaryLicenseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=20)]
        [System.Xml.Serialization.XmlArrayItemAttribute("license", IsNullable=false)]
        public string[] consolidatedHostLicense {
            get {
                return this.consolidatedHostLicenseField;
            }
            set {
                this.consolidatedHostLicenseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public SupportLicenseType supportAction {
            get {
                return this.supportActionField;
            }
            set {
                this.supportActionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool supportActionSpecified {
            get {
                return this.supportActionFieldSpecified;
            }
            set {
                this.supportActionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public System.DateTime lastModifiedDateTime {
            get {
                return this.lastModifiedDateTimeField;
            }
            set {
                this.lastModifiedDateTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public fulfillmentIdentifierType parentFulfillmentId {
            get {
                return this.parentFulfillmentIdField;
            }
            set {
                this.parentFulfillmentIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public licenseTechnologyIdentifierType licenseTechnology {
            get {
                return this.licenseTechnologyField;
            }
            set {
                this.licenseTechnologyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=25)]
        [System.Xml.Serialization.XmlArrayItemAttribute("attribute", IsNullable=false)]
        public attributeDescriptorType[] licenseModelAttributes {
            get {
                return this.licenseModelAttributesField;
            }
            set {
                this.licenseModelAttributesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public StateType state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stateSpecified {
            get {
                return this.stateFieldSpecified;
            }
            set {
                this.stateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public FulfillmentSourceType fulfillmentSource {
            get {
                return this.fulfillmentSourceField;
            }
            set {
                this.fulfillmentSourceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fulfillmentSourceSpecified {
            get {
                return this.fulfillmentSourceFieldSpecified;
            }
            set {
                this.fulfillmentSourceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=28)]
        [System.Xml.Serialization.XmlArrayItemAttribute("licenseFile", IsNullable=false)]
        public licenseFileDataType[] licenseFiles {
            get {
                return this.licenseFilesField;
            }
            set {
                this.licenseFilesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=29)]
        [System.Xml.Serialization.XmlArrayItemAttribute("entitledProduct", IsNullable=false)]
        public entitledProductDataType[] entitledProducts {
            get {
                return this.entitledProductsField;
            }
            set {
                this.entitledProductsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public ActivationType activationType {
            get {
                return this.activationTypeField;
            }
            set {
                this.activationTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool activationTypeSpecified {
            get {
                return this.activationTypeFieldSpecified;
            }
            set {
                this.activationTypeFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class entitlementIdentifierType : object {
        
        private string uniqueIdField;
        
        private entitlementPKType primaryKeysField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string uniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public entitlementPKType primaryKeys {
            get {
                return this.primaryKeysField;
            }
            set {
                this.primaryKeysField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class entitlementPKType : object {
        
        private string entitlementIdField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string entitlementId {
            get {
                return this.entitlementIdField;
            }
            set {
                this.entitlementIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class consolidatedLicenseDataType : object {
        
        private string consolidatedLicenseIdField;
        
        private string licenseTextField;
        
        private byte[] binaryLicenseField;
        
        private string soldToField;
        
        private string criteriaField;
        
        private StateType stateField;
        
        private bool stateFieldSpecified;
        
        private fulfillmentIdentifierType[] consolidatedFulfillmentsField;
        
        private licenseFileDataType[] licenseFilesField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string consolidatedLicenseId {
            get {
                return this.consolidatedLicenseIdField;
            }
            set {
                this.consolidatedLicenseIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string licenseText {
            get {
                return this.licenseTextField;
            }
            set {
                this.licenseTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", Order=2)]
        public byte[] binaryLicense {
            get {
                return this.binaryLicenseField;
            }
            set {
                this.binaryLicenseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string soldTo {
            get {
                return this.soldToField;
            }
            set {
                this.soldToField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string criteria {
            get {
                return this.criteriaField;
            }
            set {
                this.criteriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public StateType state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stateSpecified {
            get {
                return this.stateFieldSpecified;
            }
            set {
                this.stateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute("fulfillmentIdentifier", IsNullable=false)]
        public fulfillmentIdentifierType[] consolidatedFulfillments {
            get {
                return this.consolidatedFulfillmentsField;
            }
            set {
                this.consolidatedFulfillmentsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=7)]
        [System.Xml.Serialization.XmlArrayItemAttribute("licenseFile", IsNullable=false)]
        public licenseFileDataType[] licenseFiles {
            get {
                return this.licenseFilesField;
            }
            set {
                this.licenseFilesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class fulfillmentIdentifierType : object {
        
        private string uniqueIdField;
        
        private fulfillmentPKType primaryKeysField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string uniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public fulfillmentPKType primaryKeys {
            get {
                return this.primaryKeysField;
            }
            set {
                this.primaryKeysField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class fulfillmentPKType : object {
        
        private string fulfillmentIdField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string fulfillmentId {
            get {
                return this.fulfillmentIdField;
            }
            set {
                this.fulfillmentIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class licenseFileDataType : object {
        
        private string licenseFileDefinitionNameField;
        
        private string licenseTextField;
        
        private byte[] binaryLicenseField;
        
        private string fileNameField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string licenseFileDefinitionName {
            get {
                return this.licenseFileDefinitionNameField;
            }
            set {
                this.licenseFileDefinitionNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string licenseText {
            get {
                return this.licenseTextField;
            }
            set {
                this.licenseTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", Order=2)]
        public byte[] binaryLicense {
            get {
                return this.binaryLicenseField;
            }
            set {
                this.binaryLicenseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class entitledProductDataType : object {
        
        private productIdentifierType productField;
        
        private string quantityField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public productIdentifierType product {
            get {
                return this.productField;
            }
            set {
                this.productField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=1)]
        public string quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class productIdentifierType : object {
        
        private string uniqueIdField;
        
        private productPKType primaryKeysField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string uniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public productPKType primaryKeys {
            get {
                return this.primaryKeysField;
            }
            set {
                this.primaryKeysField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class productPKType : object {
        
        private string nameField;
        
        private string versionField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class entitlementLineItemIdentifierType : object {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class ServerIDsType : object {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class CustomHostIDType : object {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class licenseTechnologyIdentifierType : object {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public class attributeDescriptorType : object {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public enum SupportLicenseType {
        
        // The service's own values are nowhere in this tree; XmlSerializer needs at least one member.
        unspecified,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public enum StateType {
        
        // The service's own values are nowhere in this tree; XmlSerializer needs at least one member.
        unspecified,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public enum FulfillmentSourceType {
        
        // The service's own values are nowhere in this tree; XmlSerializer needs at least one member.
        unspecified,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:v1.webservices.operations.flexnet.com")]
    public enum ActivationType {
        
        // The service's own values are nowhere in this tree; XmlSerializer needs at least one member.
        unspecified,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="LicenseUpdateWebServiceProd.BKUpdaterWebServiceSoap")]
    public interface BKUpdaterWebServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/CheckForLicenseUpdate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginCheckForLicenseUpdate(string hostId, System.DateTime issued, System.AsyncCallback callback, object asyncState);
        
        bool EndCheckForLicenseUpdate(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetFulfillments", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetFulfillments(string hostId, System.DateTime issued, System.AsyncCallback callback, object asyncState);
        
        fulfillmentDataType[] EndGetFulfillments(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/GetConsolidatedLicenses", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IAsyncResult BeginGetConsolidatedLicenses(fulfillmentIdentifierType[] fulfillmentIdentifiers, System.AsyncCallback callback, object asyncState);
        
        consolidatedLicenseDataType[] EndGetConsolidatedLicenses(System.IAsyncResult result);
    }
    
    /// <remarks>
    /// The contract keeps the Begin/End pattern, which both the .NET Framework and Mono's WCF client
    /// carry; the Task-based methods below wrap it.
    /// </remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("dotnet-svcutil", "1.0.0.1")]
    public partial class BKUpdaterWebServiceSoapClient : System.ServiceModel.ClientBase<LicenseUpdateWebServiceProd.BKUpdaterWebServiceSoap> {
        
        public BKUpdaterWebServiceSoapClient(EndpointConfiguration endpointConfiguration) : 
                base(BKUpdaterWebServiceSoapClient.GetBindingForEndpoint(endpointConfiguration), BKUpdaterWebServiceSoapClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public System.Threading.Tasks.Task<bool> CheckForLicenseUpdateAsync(string hostId, System.DateTime issued) {
            return System.Threading.Tasks.Task<bool>.Factory.FromAsync(base.Channel.BeginCheckForLicenseUpdate, base.Channel.EndCheckForLicenseUpdate, hostId, issued, null);
        }
        
        public System.Threading.Tasks.Task<fulfillmentDataType[]> GetFulfillmentsAsync(string hostId, System.DateTime issued) {
            return System.Threading.Tasks.Task<fulfillmentDataType[]>.Factory.FromAsync(base.Channel.BeginGetFulfillments, base.Channel.EndGetFulfillments, hostId, issued, null);
        }
        
        public System.Threading.Tasks.Task<consolidatedLicenseDataType[]> GetConsolidatedLicensesAsync(fulfillmentIdentifierType[] fulfillmentIdentifiers) {
            return System.Threading.Tasks.Task<consolidatedLicenseDataType[]>.Factory.FromAsync(base.Channel.BeginGetConsolidatedLicenses, base.Channel.EndGetConsolidatedLicenses, fulfillmentIdentifiers, null);
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BKUpdaterWebServiceSoap)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = int.MaxValue;
                result.AllowCookies = true;
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.BKUpdaterWebServiceSoap)) {
                // The address is a setting (LicenseUpdaterStandard.Properties.Settings).
                return new System.ServiceModel.EndpointAddress(LicenseUpdaterStandard.Properties.Settings.Default.BKUpdaterWebServiceSoapAddress);
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        public enum EndpointConfiguration {
            
            BKUpdaterWebServiceSoap,
        }
    }
}
