/*
 * Attribute that tags a property with a grouping name, which Object.GetFields reads to select
 * properties.
 */
using System;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Helpers.Attributes
{
    public class GroupByAttribute : Attribute
    {
        private string groupingName;

        public GroupByAttribute(string groupingName)
        {
            this.groupingName = groupingName;
        }

        public string GroupingName()
        {
            return this.groupingName;
        }
    }
}
