/*
 * One name/value metadata entry. It inherits a metadata list of its own and starts with an empty
 * name and an empty-string value.
 */
namespace Fenvato.PolicyGateway.Models.Preferencing
{
    public class PreferencingMetadataModel : BasePreferencingRuleModel
    {
        public string FieldName { get; set; }
        public object FieldValue { get; set; }

        public PreferencingMetadataModel()
        {
            FieldName = string.Empty;
            FieldValue = string.Empty;
        }
    }
}
