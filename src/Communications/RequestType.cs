/*
 * Kind of payload a request fetches: general data, an image, or an asset bundle.
 */
namespace Communications
{
	public enum RequestType
	{
		General = 0,
		Image,
		AssetBundle
	}

}
