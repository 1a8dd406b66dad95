namespace Fenvato.EMDQuotaControl.EMDQuotaService
{
    /// <summary>
    /// The client of the EMD quota service: each call goes to the endpoint that the configuration
    /// names "EMDQuotaService.IEMDQuotaService" (App.config).
    /// </summary>
    public partial class EMDQuotaServiceClient : global::System.ServiceModel.ClientBase<IEMDQuotaService>, IEMDQuotaService
    {
        public EMDQuotaServiceClient()
        {
        }

        public int GetCurrentQuota(string pcc, string iataNumber, string district, string airline, string token)
        {
            return Channel.GetCurrentQuota(pcc, iataNumber, district, airline, token);
        }

        public bool IssueEMD(string pcc, string iataNumber, string district, string airline, string token)
        {
            return Channel.IssueEMD(pcc, iataNumber, district, airline, token);
        }

        public void UnIssueEMD(string pcc, string iataNumber, string district, string airline, string token)
        {
            Channel.UnIssueEMD(pcc, iataNumber, district, airline, token);
        }
    }
}
