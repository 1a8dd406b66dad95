/*
 * Extends SupplierCode with a free-text Description, which starts null; the parameterless
 * constructor adds no other setup.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Service : SupplierCode, IService
    {
        
        public string Description
        {
            get;
            set;
        }

        #region constructors

        /// <summary>
        ///     Constructor
        /// </summary>
        public Service()
        {
        }

        #endregion
    }
}
