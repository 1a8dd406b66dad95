/*
 * Holds three independent string values, each null until a caller assigns it.
 */
namespace Fenvato.LocalData
{
    public class CarVend
    {
        public string VEND_CD { get; set; }
        public string VEND_NM { get; set; }
        public string VEND_ABBR_NM { get; set; }
    }
}
