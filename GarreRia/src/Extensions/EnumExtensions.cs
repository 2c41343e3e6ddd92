using System;

namespace GarreRia.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// True when value shares any bit with flag, so a mask of two bits matches either one.
        /// </summary>
        public static bool Has(this Enum value, Enum flag)
        {
            return (Convert.ToInt64(value) & Convert.ToInt64(flag)) != 0;
        }
    }
}
