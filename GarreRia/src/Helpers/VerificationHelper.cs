/*
 * Checks user-entered text against regular expressions for a phone number, mail address, user
 * name, password and bank card number.
 */
using System.Text.RegularExpressions;

namespace GarreRia.Helpers
{
    public static class VerificationHelper
    {
        public static bool IsValidateMobile(string str)
        {
            return Regex.IsMatch(str, @"^[1]+\d{10}");
        }

        public static bool IsValidateMail(string str)
        {
            return Regex.IsMatch(str, @"^\w+@\w{2,8}.com"); ;
        }

        public static bool IsValidateUserName(string str)
        {
            // Allows letters and digits only, 5 to 15 characters, anchored at both ends.
            return Regex.IsMatch(str, @"^[A-Za-z0-9]{5,15}$");
        }

        public static bool IsValidatePassword(string mobile)
        {
            return Regex.IsMatch(mobile, @"^.{8,20}$");
        }

        public static bool IsValidateBankNumber(string number)
        {
            // Allows 10 to 19 digits and nothing else, so a 16-digit number passes.
            return Regex.IsMatch(number, @"^\d{10,19}$");
        }
    }
}
