/*
 * Names the data sources the plugin can switch between, numbered 0 to 5.
 */
namespace Fenvato.Smartpoint.Plugins.EnterpriseStartUp.Models
{
    public enum DALSwitch
    {
        DirectDatabase = 0,
        ServiceDAL = 1,
        LocalCache = 2,
        EnterpriseCache = 3,
        LocalXML = 4,
        PNR = 5
    }
}
