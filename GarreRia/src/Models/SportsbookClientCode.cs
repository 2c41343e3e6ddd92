/*
 * Client codes with explicit numeric values: 200 for kick-out, 300 for an incorrect parameter.
 */
namespace GarreRia.Models
{
	public enum SportsbookClientCode
	{
		ClientKickOut = 200,
		ClientParameterIncorrect = 300
	}


}
