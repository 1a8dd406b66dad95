/*
 * Base type giving each model a settable string Id; the parameterless constructor chains with an
 * empty string, so derived types that pass no id start with "" rather than null.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Resource : IResource
    {
        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public Resource() : this(string.Empty)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        public Resource(string id)
        {
            Id = id;
        }

        #endregion constructor

        /// <summary>
        /// unique identifier
        /// </summary>
        /// <value>string value</value>
        public string Id
        {
            get;
            set;
        }

    }
}
