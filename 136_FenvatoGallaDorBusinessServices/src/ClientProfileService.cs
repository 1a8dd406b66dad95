/*
 * Builds a map from each pseudo city code tied to the session's current PCC to the client file
 * names found there for a given bar and par name. The current PCC comes from the travel data
 * factory. The tenant repository then supplies the pseudo cities under that parent for the chosen
 * reservation system. The current PCC is added if it is missing, and the client file service is
 * queried once per PCC.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Comparers;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;
using Fenvato.TravelData.Factory;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Framework.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class ClientProfileService : IClientProfileService
    {
        private IClientFileService clientFileService;
        private ITenantRepository tenantRepository;
        private ITraveldataService traveldataService;

        public ClientProfileService(IClientFileService clientFileService, ITenantRepository tenantRepository, ITraveldataService traveldataService)
        {
            this.clientFileService = clientFileService;
            this.tenantRepository = tenantRepository;
            this.traveldataService = traveldataService;
        }

        public Dictionary<string, List<string>> GetClientFileLines(string barName, string parName)
        {
            // The cast throws InvalidCastException when the current factory is not a
            // CommunicationFactory.
            CommunicationFactory factory = (CommunicationFactory) this.traveldataService.CurrentFactory;
            string currentPcc = factory.GetCurrentPcc();
            // Any reservation system other than Apollo is treated as Elsavan for the tenant
            // lookup.
            Gds gds = this.traveldataService.CurrentGds == Fenvato.TravelData.Gds.Apollo ? Gds.Apollo : Gds.Elsavan;
            List<string> list = this.tenantRepository.GetPseudoCitiesByParent(currentPcc, gds).Select(p => p.PseudoCityCode.Pcc).ToList();
            // The SamePCC comparer decides whether the current PCC is already listed, so the
            // result always has at least one key.
            if (!list.Contains(currentPcc, new SamePCC()))
                list.Add(currentPcc);
            // ToDictionary throws ArgumentException if the list holds the same PCC string twice.
            return list.ToDictionary(pcc => pcc, pcc => this.clientFileService.GetClientFileNames(barName, parName, pcc));
        }
    }
}
