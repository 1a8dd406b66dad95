namespace Fenvato.TravelData.Advertisement
{
    /// <summary>
    /// Day of week.
    /// </summary>
    public enum DayOfWeekType
    {
        /// <summary>
        /// Sunday.
        /// </summary>
        SUN,

        /// <summary>
        /// Monday.
        /// </summary>
        MON,

        /// <summary>
        /// Tuesday.
        /// </summary>
        TUE,

        /// <summary>
        /// Wednesday.
        /// </summary>
        WED,

        /// <summary>
        /// Thursday.
        /// </summary>
        THU,

        /// <summary>
        /// Friday.
        /// </summary>
        FRI,

        /// <summary>
        /// Saturday.
        /// </summary>
        SAT
    }

    /// <summary>
    /// Choice of advertisement item.
    /// </summary>
    public enum ItemsChoiceType
    {
        /// <summary>
        /// Advertisement id.
        /// </summary>
        ADID,

        /// <summary>
        /// Advertisement name.
        /// </summary>
        ADNAME,

        /// <summary>
        /// Advertisement size.
        /// </summary>
        ADSIZE,

        /// <summary>
        /// Advertisement data information.
        /// </summary>
        AdDataInfo,

        /// <summary>
        /// ROI.
        /// </summary>
        ROI
    }

    /// <summary>
    /// Month.
    /// </summary>
    public enum MonthType
    {
        /// <summary>
        /// 01
        /// </summary>
        Item01,

        /// <summary>
        /// 02
        /// </summary>
        Item02,

        /// <summary>
        /// 03
        /// </summary>
        Item03,

        /// <summary>
        /// 04
        /// </summary>
        Item04,

        /// <summary>
        /// 05
        /// </summary>
        Item05,

        /// <summary>
        /// 06
        /// </summary>
        Item06,

        /// <summary>
        /// 07
        /// </summary>
        Item07,

        /// <summary>
        /// 08
        /// </summary>
        Item08,

        /// <summary>
        /// 09
        /// </summary>
        Item09,

        /// <summary>
        /// 10
        /// </summary>
        Item10,

        /// <summary>
        /// 11
        /// </summary>
        Item11,

        /// <summary>
        /// 12
        /// </summary>
        Item12
    }

    /// <summary>
    /// Advertisement request type.
    /// </summary>
    public enum RequestTypeValue
    {
        /// <summary>
        /// Text advertisements.
        /// </summary>
        TextAds,

        /// <summary>
        /// Graphical advertisements.
        /// </summary>
        GraphicalAds,

        /// <summary>
        /// Click URL.
        /// </summary>
        ClickUrl,

        /// <summary>
        /// Cancel URL.
        /// </summary>
        CancelUrl,

        /// <summary>
        /// Book URL.
        /// </summary>
        BookUrl,

        /// <summary>
        /// ROI.
        /// </summary>
        ROI,

        /// <summary>
        /// Banner clicked URL.
        /// </summary>
        BannerClickedUrl
    }

    /// <summary>
    /// User type.
    /// </summary>
    public enum UserType
    {
        /// <summary>
        /// T
        /// </summary>
        T,

        /// <summary>
        /// N
        /// </summary>
        N
    }
}
