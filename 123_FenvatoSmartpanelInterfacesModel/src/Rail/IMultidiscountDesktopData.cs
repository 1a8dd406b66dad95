/*
 * Exchanges JSON text for multi-discount and card-population data through paired getters and
 * setters. It also holds an ISmartDialogWindow and a DoCloseWindow method.
 */
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpanel.Interfaces.Models.Rail
{
    public interface IMultiDiscountDesktopData
    {
        string MultiDiscountJSONModel { get; set; }

        string CardPopulationJSONModel { get; set; }

        ISmartDialogWindow WindowBrowser { get; set; }

        string GetMultiDiscountJSONModel();

        void SetMultiDiscountJSONModel(string data);

        void SetCardPopulationJSONModel(string data);

        string GetCardPopulationJSONModel();

        void DoCloseWindow();
    }
}
