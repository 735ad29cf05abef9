// Stands in for the Microsoft Dynamics CRM 4.0 SDK (Microsoft.Crm.SdkTypeProxy): only the members nortafen calls.
using System;
using Microsoft.Crm.Sdk;
using Microsoft.Crm.Sdk.Query;

namespace Microsoft.Crm.SdkTypeProxy
{
    /// <summary>
    /// This stub has only three entity names, unlike the real EntityName enum, which lists every
    /// CRM entity, account among them.
    /// </summary>
    public enum EntityName { contact, pluginassembly, systemuser }

    public class pluginassembly : BusinessEntity
    {
        public Key pluginassemblyid;
        public string name;
        public string content;
        public string culture;
        public string publickeytoken;
        public string version;
        public Picklist sourcetype;
    }

    public class plugintype : BusinessEntity
    {
        public string typename;
        public string friendlyname;
        public Lookup pluginassemblyid;
        public CrmBoolean isworkflowactivity;
    }

    public class SdkMessageProcessingStepRegistration
    {
        public string CustomConfiguration { get; set; }
        public string Description { get; set; }
        public string FilteringAttributes { get; set; }
        public Guid ImpersonatingUserId { get; set; }
        public int InvocationSource { get; set; }
        public string MessageName { get; set; }
        public int Mode { get; set; }
        public string PluginTypeFriendlyName { get; set; }
        public string PluginTypeName { get; set; }
        public string PrimaryEntityName { get; set; }
        public string SecondaryEntityName { get; set; }
        public int Stage { get; set; }
        public int SupportedDeployment { get; set; }
        public SdkMessageProcessingStepImageRegistration[] Images { get; set; }
    }

    public class SdkMessageProcessingStepImageRegistration
    {
        public string[] Attributes { get; set; }
        public string EntityAlias { get; set; }
        public int ImageType { get; set; }
        public string MessagePropertyName { get; set; }
    }

    public abstract class Request
    {
    }

    public abstract class Response
    {
    }

    public class RetrieveMultipleRequest : Request
    {
        public QueryExpression Query { get; set; }
    }

    public class RetrieveMultipleResponse : Response
    {
        public BusinessEntityCollection BusinessEntityCollection { get; set; }
    }

    public class RegisterSolutionRequest : Request
    {
        public pluginassembly PluginAssembly { get; set; }
        public SdkMessageProcessingStepRegistration[] Steps { get; set; }
    }

    public class RegisterSolutionResponse : Response
    {
        public Guid PluginAssemblyId { get; set; }
    }

    public class UnregisterSolutionRequest : Request
    {
        public Guid PluginAssemblyId { get; set; }
    }

    public class ExportXmlRequest : Request
    {
        public string ParameterXml { get; set; }
    }

    public class ExportXmlResponse : Response
    {
        public string ExportXml { get; set; }
    }

    public class ImportXmlRequest : Request
    {
        public string CustomizationXml { get; set; }
        public string ParameterXml { get; set; }
    }

    public class PublishXmlRequest : Request
    {
        public string ParameterXml { get; set; }
    }
}
