/*
 * Returns Core.Domain.ScreenParameters for a given WPF Visual.
 */
using System.Windows.Media;

namespace Fenvato.Controls.Services.ScreenParameters
{
    public interface IScreenParametersService
    {
        Fenvato.Core.Domain.ScreenParameters GetScreenParameters(Visual window);
    }
}
