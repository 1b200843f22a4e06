/*
 * Plain data holder that pairs an ad type and a platform qualifier with a shop id and shop link.
 */
namespace ValreLin.Client
{
    public class AdDto
    {
        public AdType AdType { get; set; }
        public string PlatformQualifier { get; set; }
        public string ShopId { get; set; }
        public string ShopLink { get; set; }
    }
}
