namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    /// <summary>
    /// Una nota sobre la condición de un viaje. Ofrece soporte para referenciar a un texto localizado
    /// propio en las Remarks de la respuesta.
    /// Ej. reembolsable, no reembolsable, pago en ventanilla
    /// </summary>
    public interface ICondition
    {
        /// <summary>
        /// Texto asociado en caso de no tener un remark relacionado
        /// </summary>
        string Content { get; }

        /// <summary>
        /// Lenguaje opcional para el texto asociado (ISO 639-1, Alpha-2 code)
        /// </summary>
        string Lang { get; }

        /// <summary>
        /// Referencia de un remark (si es que la hay)
        /// </summary>
        string Reference { get; }
    }
}
