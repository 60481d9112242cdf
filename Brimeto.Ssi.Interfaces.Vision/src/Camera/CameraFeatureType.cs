namespace Brimeto.Ssi.Interfaces.Vision.Camera
{
	/// <summary>
	/// Static Class to create instances of CameraFeatureTypes
	/// </summary>
	public class CameraFeatureType
	{
		/// <summary>
		/// Instance to image feature definition
		/// </summary>
		public static readonly CameraFeatureType<ICameraFeatureImage> Image =
			new CameraFeatureType<ICameraFeatureImage>("Image");

		/// <summary>
		/// Instance to Panorama feature definition
		/// </summary>
		public static readonly CameraFeatureType<ICameraFeaturePanorama> Panoramic =
			new CameraFeatureType<ICameraFeaturePanorama>("Panorama");

		/// <summary>
		/// Instance to Video feature definition
		/// </summary>
		public static readonly CameraFeatureType<ICameraFeatureVideo> Video =
			new CameraFeatureType<ICameraFeatureVideo>("Video");

		/// <summary>
		/// Instance to Focus feature definition
		/// </summary>
		public static readonly CameraFeatureType<ICameraFeatureFocus> Focus =
			new CameraFeatureType<ICameraFeatureFocus>("Focus");
	}

	/// <summary>
	/// Definition of a camera feature type
	/// </summary>
	/// <typeparam name="TCameraFeature">Type of the camera feature</typeparam>
	public class
		CameraFeatureType<TCameraFeature> : CameraFeatureType
		where TCameraFeature : ICameraFeature
	{
		/// <summary>
		/// Kept only for ToString, which returns the names given above such as "Panorama".
		/// </summary>
		private readonly string _name;

		/// <summary>
		/// Constructor of a CameraFeatureType class
		/// </summary>
		/// <param name="name">Name of the CameraFeatureType</param>
		public CameraFeatureType(string name)
		{
			_name = name;
		}

		/// <summary>
		/// Returns the CameraFeatureType as string
		/// </summary>
		/// <returns>The name of the CameraFeatureType</returns>
		public override string ToString()
		{
			// Note that Panoramic returns "Panorama", not its field name.
			return _name;
		}
	}
}
