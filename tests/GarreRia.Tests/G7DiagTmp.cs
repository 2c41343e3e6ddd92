using System;
using Xunit;
namespace GarreRia.Tests
{
    public class G7DiagTmp
    {
        [Fact]
        public void Diag()
        {
            using (var app = TestApp.Start())
            {
                try { app.LogIn(); }
                catch { Console.Error.WriteLine("DIAG\n" + app.Output + "\nENDDIAG"); throw; }
            }
        }
    }
}
