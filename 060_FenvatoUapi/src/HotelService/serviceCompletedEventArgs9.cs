namespace Fenvato.Uapi.HotelService
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class serviceCompletedEventArgs9 : System.ComponentModel.AsyncCompletedEventArgs
    {
        #region Fields
        private object[] results;
        #endregion

        public serviceCompletedEventArgs9(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        /// <remarks/>
        public HotelSuperShopperRsp Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return ((HotelSuperShopperRsp)(results[0]));
            }
        }
    }
}
