using System;
using System.Windows.Threading;
using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;


namespace Fenvato.Smartpanel.Models.Rail
{
    /// <summary>
    /// Carries JSON strings between the discount dialog and the panel; storing the multi discount
    /// result also closes the dialog window.
    /// </summary>
    public class MultiDiscountDesktopData : IMultiDiscountDesktopData
    {
        /// <summary>
        /// Gets or sets the MultiDiscountJSONModel
        /// </summary>
        public string MultiDiscountJSONModel { get; set; }

        /// <summary>
        /// Gets or sets the CardPopulationJSONModel
        /// </summary>
        public string CardPopulationJSONModel { get; set; }
        /// <summary>
        /// The browser instance.
        /// </summary>
        public ISmartDialogWindow WindowBrowser { get; set; }

        /// <summary>
        /// Get the MultiDiscountJSONModel
        /// </summary>
        /// <returns></returns>
        public string GetMultiDiscountJSONModel()
        {
            return MultiDiscountJSONModel;
        }
        /// <summary>
        /// Set the MultiDiscountJSONModel
        /// </summary>
        /// <param name="data">Data</param>
        public void SetMultiDiscountJSONModel(string data)
        {
            MultiDiscountJSONModel = data;
            // Saving the multi discount data is what ends the dialog, so the value is stored first
            // and is already readable when the window closes.
            DoCloseWindow();
        }

        public void SetCardPopulationJSONModel(string data)
        {
            // Unlike the multi discount setter, this one leaves the window open.
            CardPopulationJSONModel = data;
        }

        public string GetCardPopulationJSONModel()
        {
            return CardPopulationJSONModel;
        }


        /// <summary>
        /// Closes the form.
        /// </summary>
        public void DoCloseWindow()
        {
            // Close is queued on the dispatcher of the current control at background priority, so
            // it runs later on that thread instead of inside the caller's call.
            UIHelper.Instance.CurrentTEControl.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                // WindowBrowser must be assigned before the queued action runs.
                WindowBrowser.Close();
            }));
        }
    }
}
