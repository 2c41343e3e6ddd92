namespace GarreRia.Models
{
    /// <summary>
    /// User name and password handed to the account login command.
    /// </summary>
    public class AccountInfo
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}

