/*
 * Pairs a deserialized value of type T with the raw JSON text it came from.
 */
namespace GARTEBEX.DataExchange.Models
{

	public class UploadJsonResult<T>
	{
		public T Result { get; set; }
		public string RawrJson { get; set; }
	}


}
