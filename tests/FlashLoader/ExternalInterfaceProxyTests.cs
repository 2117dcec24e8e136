using System.Collections.Generic;
using System.Linq;
using AxShockwaveFlashObjects;
using Dorlania.CYTETEC.Common.FlashLoader.External;
using Xunit;

namespace Cytetec.Tests.FlashLoader
{
    public class ExternalInterfaceProxyTests
    {
        /// <summary>A movie that calls the host back with each request it gets and answers with the host's reply.</summary>
        private class EchoMovie : AxShockwaveFlash
        {
            public string LastRequest;

            /// <summary>
            /// The outgoing request is recorded and then fed straight back as a call from the
            /// movie. This lets the handler see exactly what the proxy serialized.
            /// </summary>
            public override string CallFunction(string request)
            {
                LastRequest = request;
                return RaiseOnFlashCall(request);
            }

            public string Send(string request)
            {
                return RaiseOnFlashCall(request);
            }
        }

        [Fact]
        public void Call_CarriesEachKindOfValueToTheMovieAndBack()
        {
            var movie = new EchoMovie();
            var proxy = new ExternalInterfaceProxy(movie);
            ExternalInterfaceCall received = null;
            // The handler returns the arguments unchanged, so the reply is serialized and parsed a
            // second time.
            proxy.ExternalInterfaceCall += (sender, e) => { received = e.FunctionCall; return e.FunctionCall.Arguments; };

            proxy.Call("main.SetWeight", 1.5, true);
            // Numbers are sent as <number> and booleans as empty <true/> or <false/> elements.
            Assert.Equal("<invoke name=\"main.SetWeight\" returntype=\"xml\"><arguments><number>1.5</number><true/></arguments></invoke>",
                movie.LastRequest);

            var obj = new Dictionary<string, object> { { "a&b", "<x>" }, { "n", 2 } };
            var answer = Assert.IsType<object[]>(proxy.Call("LoadPage", "l'\"<&>", 3, -0.25, true, false, null, new object[] { "x", 1 }, obj));

            Assert.Equal("LoadPage", received.FunctionName);
            // Integers come back as doubles (3 becomes 3.0, and the nested 1 becomes 1.0). Quotes,
            // < and & in strings survive the round trip.
            Assert.Equal(new object[] { "l'\"<&>", 3.0, -0.25, true, false, null, new object[] { "x", 1.0 } }, answer.Take(7));
            var back = Assert.IsType<Dictionary<string, object>>(answer[7]);
            Assert.Equal("<x>", back["a&b"]);
            Assert.Equal(2.0, back["n"]);
        }

        [Fact]
        public void MalformedRequest_ReachesTheHandlerWithoutArguments()
        {
            var movie = new EchoMovie();
            var proxy = new ExternalInterfaceProxy(movie);
            var received = new List<ExternalInterfaceCall>();
            proxy.ExternalInterfaceCall += (sender, e) => { received.Add(e.FunctionCall); return null; };

            // The handler's null reply reaches the movie as "<null/>". A non-numeric <number>, a
            // cut-off tag and a non-invoke root all still reach the handler, with Arguments null.
            Assert.Equal("<null/>", movie.Send("<invoke name=\"ClickLinkData\"><arguments><number>x</number></arguments></invoke>"));
            movie.Send("<invoke name=");
            movie.Send("<call name=\"ClickLinkData\"/>");

            Assert.Equal(3, received.Count);
            Assert.All(received, call => Assert.Null(call.Arguments));
        }
    }
}
