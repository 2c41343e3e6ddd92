/*
 * Tests parse JSON in the server's layouts into the models and check what each model reads:
 * handicap lines as groups, 1x2 pairs, proposition triples, the sport-competition-event nesting, a
 * refresh that changes prices, lines and version, the bet leg built from a tapped selection, and a
 * bet-slip answer. ParseEvent and ParseSport build new models from the Event text on every call,
 * so no test sees another test's changes.
 */
using GarreRia.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarreRia.Tests
{
    /// <summary>
    /// The odds and bet-slip layouts, read by the project's models.
    /// </summary>
    public class ModelTests
    {
        // Two handicap lines (8 elements each), a 1x2 market and one proposition market.
        const string Event = @"{""k"":""5001"",
            ""i"":[""Home FC"",""Away FC"",12,false,""01/15"",""20:00"",3,true,""0"",""0"",""0"",""0"","""",""""],
            ""pci"":{""ctid"":0,""ctn"":""match""},
            ""o"":{""ah"":{""s"":1,""k"":""ah"",""n"":""Handicap"",""v"":[
                        ""h9001"",""-0.5"",""h9002"",""+0.5"",""9001"",0.95,""9002"",""0.90"",
                        ""h9003"",""-0.25"",""h9004"",""+0.25"",""9003"",0.80,""9004"",1.05]},
                   ""1x2"":{""s"":1,""k"":""1x2"",""n"":""1X2"",""v"":[""9011"",2.10,""9012"",3.30,""9013"",3.60]}},
            ""p-o"":[{""k"":""p77"",""n"":""First goal"",""v"":[""Home FC"",""9021"",1.85,""Away FC"",""9022"",1.95]}]}";

        static GenericEventModel ParseEvent()
        {
            var model = new GenericEventModel();
            model.Initialize(JObject.Parse(Event));
            return model;
        }

        static GenericSportModel ParseSport()
        {
            var sport = new GenericSportModel();
            // The Event text becomes the only entry of competition 1001's "es" list, so the sport
            // and its one competition hold exactly that event.
            sport.Initialize(JObject.Parse(@"{""sid"":1,""n"":""Football"",""v"":17,
                ""cs"":[{""k"":1001,""n"":""Premier"",""es"":[" + Event + "]}]}"));
            return sport;
        }

        [Fact]
        public void HandicapMarket_ReadsOneEightElementUnitPerLine()
        {
            // The whole "ah" object (s, k, n, v) is passed. Its 16-element v splits into two
            // 8-element units: home line id, home line, away line id, away line, home odds id,
            // home price, away odds id, away price. The second unit gives -0.25/9003/0.80 and
            // +0.25/9004/1.05.
            var market = OddsModel.OddsWithName("ah", (JObject)JObject.Parse(Event)["o"]["ah"]);

            var handicap = Assert.IsType<HandicapOddsModel>(market);
            Assert.Equal("Handicap", handicap.RuleName);
            Assert.Equal(2, handicap.Groups.Count);
            var second = Assert.IsType<ParameterVersusOddsModel>(handicap.Groups[1]);
            Assert.Equal(("-0.25", "9003", 0.80f), (second.HomeParameter, second.HomeOddsId, second.HomeOdds));
            Assert.Equal(("+0.25", "9004", 1.05f), (second.AwayParameter, second.AwayOddsId, second.AwayOdds));
        }

        [Fact]
        public void Market1x2_ReadsHomeDrawAwayIdPricePairs()
        {
            // Here a bare array is passed instead of a market object: three id/price pairs, taken
            // in the order home, draw, away.
            var market = OddsModel.OddsWithName("1x2", JArray.Parse(@"[""9011"",2.10,""9012"",3.30,""9013"",3.60]"));

            Assert.IsType<Odds1x2Model>(market);
            Assert.Equal(2.10f, market.OddsForId("9011"));
            Assert.Equal(3.30f, market.OddsForId("9012"));
            Assert.Equal(3.60f, market.OddsForId("9013"));
        }

        [Fact]
        public void PropositionMarket_ReadsNameIdPriceTriples()
        {
            var evt = ParseEvent();

            // "p-o" holds one market. Its v is read in threes (name, id, price), so "Home
            // FC"/9021/1.85 and "Away FC"/9022/1.95 become two selections.
            var market = Assert.Single(evt.PropositionOdds);
            Assert.Equal(OddsBetType.OddsBetProposition, market.BetType);
            Assert.Equal("First goal", market.RuleName);
            var selection = evt.PropositionOddsById("9022");
            Assert.Equal(("Away FC", 1.95f), (selection.Name, selection.Odds));
        }

        [Fact]
        public void Sport_ReadsCompetitionsAndGivesEveryEventItsSportId()
        {
            var sport = ParseSport();

            // "sid" 1 is read as SportId.Football and "v" 17 as the version.
            Assert.Equal((SportId.Football, 17), (sport.Id, sport.Version));
            var competition = Assert.Single(sport.AllCompetitions);
            Assert.Equal(((CompetitionId)1001, "Premier"), (competition.Id, competition.Name));
            var evt = Assert.Single(competition.AllEvents);
            // The event text has no "sid", so the event's SportId can only come from the sport
            // that holds it.
            Assert.Equal(("5001", SportId.Football), (evt.Id, evt.SportId));
        }

        // A refresh entry (us/ir) changes prices and lines in place, reports which prices rose,
        // and moves the sport to the version the server sent.
        [Fact]
        public void SportUpdate_SetsPricesAndLinesAndVersion()
        {
            var sport = ParseSport();
            var evt = sport.AllCompetitions[0].AllEvents[0];

            // "o<id>" entries set a price and "h<id>" entries set a line. 9002 goes from 0.90 to
            // 1.02 (a rise, true), 9001 from 0.95 to 0.90 (a fall, false) and 9012 from 3.30 to
            // 3.50 (true). Line h9003 goes from -0.25 to -0.5.
            var moved = sport.UpdateOdds(JObject.Parse(
                @"{""sid"":1,""v"":18,""d"":[[""o9002"",1.02],[""o9001"",0.90],[""o9012"",3.50],[""h9003"",""-0.5""]]}"));

            Assert.Equal(new[] { ("9001", false), ("9002", true), ("9012", true) },
                new[] { ("9001", moved["9001"]), ("9002", moved["9002"]), ("9012", moved["9012"]) });
            Assert.Equal(1.02f, evt.OddsById("9002").OddsForId("9002"));
            Assert.Equal(3.50f, evt.OddsById("9012").OddsForId("9012"));
            // Lines are reached through IParameterOddsModel on the market that holds 9003.
            Assert.Equal("-0.5", ((IParameterOddsModel)evt.OddsById("9003")).ParameterForId("9003"));
            Assert.Equal(18, sport.Version);
        }

        // Tapping a selection builds the leg that addbs/placebet send: the price of that selection
        // and, on a line market only, its own line.
        [Theory]
        [InlineData("9002", 0.90f, "+0.5", "0.90")]
        [InlineData("9012", 3.30f, "", "3.30")]
        [InlineData("9022", 1.95f, "", "1.95")]
        public void PickedSelection_GivesTheBetLegItsPriceAndLine(string oddsId, float price, string line, string sentPrice)
        {
            var evt = ParseEvent();

            // In the rows, 9002 is the away side of the first handicap line, whose price is the
            // string "0.90" in the fixture and is still read as 0.90f. 9012 is the 1x2 draw and
            // 9022 a proposition selection, so both have an empty line.
            var pick = BettingParameterModel.BettingParameterWithEvent(evt, null, oddsId, false);
            // The leg carries the price as text with two decimals kept, so 0.90f is sent as
            // "0.90".
            var leg = new BettingModel().InitWithParameter(pick).ConvertParameters()[0];

            Assert.Equal((price, line), (pick.Odds, pick.OddsParameter));
            Assert.Equal((oddsId, "5001", sentPrice, line, "null:null"), (leg.OddsId, leg.EventId, leg.Odds, leg.OddsParameter, leg.Score));
        }

        [Fact]
        public void BetSlipAnswer_ReadsKindsLegsAndStatusFlags()
        {
            var slip = new BettingModel();
            // One bet kind and one leg. "ot" 2 is expected as OddsHK and "rst" 8888 as BetSuccess.
            // Stake, order number and limits come from "sa", "wn" and the inner "bs"; the leg's
            // line comes from "hp" and its id from "slid".
            slip.Initialize(JObject.Parse(@"{""ot"":2,""cc"":""RMB"",""rst"":8888,
                ""bs"":[{""noc"":1,""o"":0.95,""sa"":50,""wn"":880001,""wt"":""single"",""s"":0,""rst"":"""",""bs"":{""minb"":10,""maxb"":5000}}],
                ""ss"":[{""eid"":""5001"",""hn"":""Home FC"",""an"":""Away FC"",""hs"":0,""as"":0,""bn"":""Handicap"",""bot"":2,
                        ""f"":{""ds"":false,""ip"":false},""hp"":""-0.5"",""o"":0.95,""eo"":1.95,""s"":24,""slid"":""9001"",""sln"":""Home FC""}]}"));

            Assert.Equal((OddsType.OddsHK, BetStatus.BetSuccess), (slip.OddsType, slip.Status));
            var kind = Assert.Single(slip.Details);
            Assert.Equal((880001L, 50f, 10f, 5000f), (kind.OrderNo, kind.Stake, kind.MinBet, kind.MaxBet));
            var leg = Assert.Single(slip.Sports);
            Assert.Equal(("9001", "-0.5", 0.95f), (leg.OddsId, leg.OddsParameter, leg.Odds));
            // s = 16 (open) | 8 (price down); "changed" is the mask of both price bits.
            Assert.Equal((true, true, true, false, false), (leg.DidOpened(), leg.DidOddsChanged(), leg.DidOddsDescreased(), leg.DidOddsInscreased(), leg.DidPaused()));
        }

        [Theory]
        [InlineData(200, "您已退出登录!")]
        [InlineData(500, "系统错误:500")]
        public void BetSlipAnswer_SyscodeGivesTheErrorText(int code, string message)
        {
            var slip = new BettingModel();
            // An answer with only "syscode" gives the error text: 200 gives the logged-out text,
            // and 500 gives a generic text with the code appended.
            slip.Initialize(new JObject { ["syscode"] = code });

            Assert.Equal(message, slip.ErrorMessage);
        }
    }
}
