/*
 * System message holding a code, content and type, with a readable one-line text form.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    using Interfaces.Common;

    public class SystemMessage : Resource, ISystemMessage
    {
        public string Code { get; set; }

        public string Content { get; set; }

        public string Type { get; set; }

        /// <summary>
        /// Content "Timeout", Code "E1" and Type "Error" give "Timeout (E1 - Error)"; a null field
        /// formats as empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1} - {2})", Content, Code, Type);
        }
    }
}
