using GarreRia.Attributes;

namespace GarreRia
{
	public enum ErrorEnum
	{
		Unknow,
		[ErrorTag("404")]
		HttpNotFound,
		[ErrorTag("500")]
		ServerException,
		/// <summary>
		/// Tags are matched as strings, so the negative numbers must stay exact, sign included.
		/// </summary>
		[ErrorTag("-2146233079")]
		DNSError,
		[ErrorTag("-2147012889")]
		Network,
		SESSION_TIMEOUT,
		JsonConvertError,
		LogicError,
		/// <summary>
		/// Success sits after the errors so existing error values keep their numbers.
		/// </summary>
		Success, //it should not be error,just for boolean value 
	}
}
