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

		// The purchase's data as '|'-separated fields (the product ID), or empty when there is none.
		public string CheckPurchase()
		{
			if( string.IsNullOrEmpty( productId ) )
				return string.Empty;
			return productId;
		}

		public override string ToString()
		{
			return "<GooglePurchase> productId: " + productId;
		}
	}
}
