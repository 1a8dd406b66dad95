/*
 * An image URL with integer width and height, which stay 0 when unset.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class ImageModel
    {
        public string Url { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }        
    }
}
