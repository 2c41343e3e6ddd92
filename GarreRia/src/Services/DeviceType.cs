/*
 * Enum of the three device platforms the device service reports.
 */
namespace GarreRia.Services
{
	public enum DeviceType
	{
		Android,
		Ios,
		WindowsPhone
	}
}
