// Stands in for the Microsoft Dynamics CRM 4.0 SDK's CrmService. The CRM server itself is not rebuilt:
// every CrmService in the process works on one in-memory plug-in registry kept here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Services.Protocols;
using System.Xml;
using Microsoft.Crm.Sdk;

namespace Microsoft.Crm.SdkTypeProxy
{
    public class CrmService
    {
        static readonly Dictionary<Guid, BusinessEntity> entities = new Dictionary<Guid, BusinessEntity>();
        static readonly Dictionary<Guid, SdkMessageProcessingStepRegistration[]> steps =
            new Dictionary<Guid, SdkMessageProcessingStepRegistration[]>();

        public string Url { get; set; }
        public CrmAuthenticationToken CrmAuthenticationTokenValue { get; set; }
        /// <summary>
        /// Credentials and Timeout are kept but never used here, unlike the real web service.
        /// </summary>
        public ICredentials Credentials { get; set; }
        public int Timeout { get; set; }

        public Response Execute(Request request)
        {
            RetrieveMultipleRequest retrieve = request as RetrieveMultipleRequest;
            if (retrieve != null)
            {
                BusinessEntityCollection found = new BusinessEntityCollection();
                // Every condition is checked only for equality with its first value, and Operator,
                // FilterOperator and ColumnSet are ignored; the real service honours them and
                // returns only the requested columns.
                found.BusinessEntities.AddRange(entities.Values.Where(entity =>
                    entity.GetType().Name == retrieve.Query.EntityName
                    && retrieve.Query.Criteria.Conditions.All(condition => Equals(
                        Attribute(entity, condition.AttributeName), condition.Values[0]))));
                return new RetrieveMultipleResponse { BusinessEntityCollection = found };
            }

            RegisterSolutionRequest register = request as RegisterSolutionRequest;
            if (register != null)
            {
                Guid id = Create(register.PluginAssembly);
                register.PluginAssembly.pluginassemblyid = new Key { Value = id };
                steps[id] = register.Steps;
                return new RegisterSolutionResponse { PluginAssemblyId = id };
            }

            UnregisterSolutionRequest unregister = request as UnregisterSolutionRequest;
            if (unregister != null)
            {
                BusinessEntity assembly;
                if (!entities.TryGetValue(unregister.PluginAssemblyId, out assembly) || !(assembly is pluginassembly))
                    throw Refuse("No plug-in assembly has the id " + unregister.PluginAssemblyId);
                entities.Remove(unregister.PluginAssemblyId);
                steps.Remove(unregister.PluginAssemblyId);
                // Returns null, where the real service returns a response object.
                return null;
            }

            throw Refuse(request.GetType().Name + " is not served by this CRM stand-in");
        }

        public Guid Create(BusinessEntity entity)
        {
            Guid id = Guid.NewGuid();
            entities.Add(id, entity);
            return id;
        }

        object Attribute(BusinessEntity entity, string name)
        {
            var field = entity.GetType().GetField(name);
            if (field == null)
                throw Refuse(entity.GetType().Name + " has no attribute " + name);
            return field.GetValue(entity);
        }

        SoapException Refuse(string message)
        {
            XmlNode detail = new XmlDocument().CreateElement("detail");
            detail.InnerText = message;
            return new SoapException(message, SoapException.ServerFaultCode, Url, detail);
        }
    }
}
