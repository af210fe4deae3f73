// Stands in for the Prime31 Google Play billing plug-in's GooglePurchase: one purchase the store
// reports, with its product ID.
namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;

		public GooglePurchase( string sku )
		{
			productId = sku;
		}

		// The purchase's data as '|'-separated fields: here the one field, the product ID ("" without one).
		public string CheckPurchase()
		{
			return productId ?? string.Empty;
		}

		public override string ToString()
		{
			return "<GooglePurchase> productId: " + productId;
		}
	}
}
