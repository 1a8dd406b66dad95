/*
 * Id and Code pair; GetEnumId matches Code against an enum name, ignoring case, and returns Id, or
 * 0.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    public interface IGenericEnum
    {
        long Id { get; set; }

        string Code { get; set; }
    }
    
}
