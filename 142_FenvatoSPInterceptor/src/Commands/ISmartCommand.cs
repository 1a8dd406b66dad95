using Fenvato.Smartpoint.Controls;

namespace Fenvato.SPInterceptor.Commands
{
    /// <summary>Where the back link of an intercepted entry's screen is shown.</summary>
    public enum ButtonVerticalPosition
    {
        Bottom,

        Top
    }

    /// <summary>A host entry the plug-in takes over: the entries matching <see cref="Command"/>.</summary>
    public interface ISmartCommand
    {
        string Id { get; }

        /// <summary>Pattern (regular expression, case ignored) of the entries taken over.</summary>
        string Command { get; }

        /// <summary>Runs the entry <paramref name="input"/> on <paramref name="terminal"/> and shows the result there.</summary>
        void RunCommand(string input, TEControl terminal);
    }
}
