namespace Brimeto.Ssi.Interfaces.Vision.Property
{
	/// <summary>
	///  Class to define an imaging property that has been build into the infrastructure
	/// </summary>
	public class ImagingPropertyType<TImagingProperty> : ImagingPropertyType
		where TImagingProperty : IImagingProperty
	{
		/// <summary>
		/// Kept only for ToString; instances are compared by reference, so two built with the same
		/// name stay distinct.
		/// </summary>
		private readonly string _name;

		public ImagingPropertyType(string name)
		{
			_name = name;
		}

		public override string ToString()
		{
			return _name;
		}
	}
}
