/*
 * Holds one banner: a shop id and link, the target platform, and the image as raw bytes.
 */
namespace ValreLin.Client
{
    public class OwnAdBanner
    {
        public string ShopId { get; set; }
        public string ShopLink { get; set; }
        public Platforms Platform { get; set; }
        public byte[] Image { get; set; }
    }
}
