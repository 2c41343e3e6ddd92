/*
 * Enum of deposit kinds, numbered from zero in declaration order.
 */
namespace GarreRia.Models
{
	public enum DepositEnum
	{
		BANK,
		THIRDBANK,
		THIRD,
        THIRDFIX,
        BANKWITHNUMBER,
        BIGALIPAY
	}
}
