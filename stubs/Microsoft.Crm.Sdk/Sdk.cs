// Stands in for the Microsoft Dynamics CRM 4.0 SDK (Microsoft.Crm.Sdk): only the members nortafen calls.
using System;
using System.Collections.Generic;

namespace Microsoft.Crm.Sdk
{
    public class CrmAuthenticationToken
    {
        public string OrganizationName { get; set; }
    }

    public abstract class BusinessEntity
    {
    }

    public class BusinessEntityCollection
    {
        public List<BusinessEntity> BusinessEntities = new List<BusinessEntity>();
    }

    public class Picklist
    {
        public int Value { get; set; }
    }

    public class Lookup
    {
        public string type { get; set; }
        public Guid Value { get; set; }
    }

    public class CrmBoolean
    {
        public bool Value { get; set; }
    }

    public class Key
    {
        public Guid Value { get; set; }
    }
}
