/*
 * Defines message severity levels, numbered from zero: information, warning, error.
 */
namespace Fenvato.Smartpoint.Enterprise
{
    public enum MessageType { Information = 0, Warning, Error };
}
