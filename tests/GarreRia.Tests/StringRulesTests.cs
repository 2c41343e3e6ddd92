using GarreRia.Extensions;
using GarreRia.Helpers;
using Xunit;

namespace GarreRia.Tests
{
    public class StringRulesTests
    {
        // Ids in market arrays and hd/hu lists must equal the ids of "o<id>" update heads; no id
        // at all is "0", the id that makes a pick yield no bet.
        [Theory]
        [InlineData("o9001", "9001")]
        [InlineData("9001", "9001")]
        [InlineData(null, "0")]
        public void OddsIdValue_GivesTheBareIdOrZero(string raw, string expected)
        {
            Assert.Equal(expected, raw.OddsIdValue());
        }

        // The sport login reads "sni" from the login answer's url; the statements read "q" from
        // the src attribute of the query page, where pairs are separated by "&amp;".
        [Theory]
        [InlineData("http://sport.example/zh-cn/sports?sni=Ab12Cd&lang=zh", false, "sni", "Ab12Cd")]
        [InlineData("src=\"/zh-cn/my-account/statement/betting-history/sports/settled-bets?opcode=IXDAZA&amp;q=TOKEN9&amp;theme=ixdaz", true, "q", "TOKEN9")]
        public void ParseString_ReadsTheQueryValueTheCallerNeeds(string text, bool isHtml, string key, string expected)
        {
            Assert.Equal(expected, StringHelper.ParseString(text, isHtml)[key]);
        }
    }
}
