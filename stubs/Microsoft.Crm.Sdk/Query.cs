// Stands in for the Microsoft Dynamics CRM 4.0 SDK (Microsoft.Crm.Sdk.Query): only the members nortafen calls.
using System.Collections.Generic;

namespace Microsoft.Crm.Sdk.Query
{
    /// <summary>
    /// Only Equal exists here, while the SDK enum offers many operators such as NotEqual and Like;
    /// LogicalOperator likewise lacks Or.
    /// </summary>
    public enum ConditionOperator { Equal }

    public enum LogicalOperator { And }

    public class ColumnSet
    {
        public List<string> Attributes = new List<string>();

        public void AddColumns(params string[] columns)
        {
            Attributes.AddRange(columns);
        }
    }

    public class ConditionExpression
    {
        public string AttributeName { get; set; }
        public ConditionOperator Operator { get; set; }
        public object[] Values { get; set; }
    }

    public class FilterExpression
    {
        public LogicalOperator FilterOperator { get; set; }
        public List<ConditionExpression> Conditions = new List<ConditionExpression>();

        public void AddCondition(ConditionExpression condition)
        {
            Conditions.Add(condition);
        }
    }

    public class QueryExpression
    {
        public string EntityName { get; set; }
        public ColumnSet ColumnSet { get; set; }
        public FilterExpression Criteria { get; set; }
    }
}
