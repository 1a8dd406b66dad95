/*
 * Names the two directions an external connection parameter can have.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class ExternalConnectionParametersTypes
    {
        public const string Input = "Input";
        public const string Output = "Output";
    }
}
