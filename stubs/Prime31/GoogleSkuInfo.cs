// Stands in for the Prime31 Google Play billing plug-in's GoogleSkuInfo: a product's store listing.
// The game only passes the type through (queryInventorySucceededEvent).
namespace Prime31
{
	public class GoogleSkuInfo
	{
	}
}
