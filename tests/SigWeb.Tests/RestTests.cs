/*
 * Drives the SigWeb REST routes over HTTP through the Rest helper, usually by posting a setting or
 * a signature and reading the result back through other routes. All tests share one host and its
 * state, and they run one at a time. Many tests therefore end by undoing what they set
 * (EncryptionMode/0, TabletState/0, ResetParameters, a zero SigWindow) so the next test starts
 * from a known state. Pen builds raw pen packets as hex, and Png with Dark decode image answers
 * and test single pixels for ink.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using System.Text;
using System.Threading;
using SigRESTHost;
using Xunit;

namespace SigWeb.Tests
{
    /// <summary>The REST routes, over http against the host that SigWebHost.Start() opens.</summary>
    [Collection("host")]
    public class RestTests
    {
        /// <summary>
        /// Builds one 5-byte pen packet as 10 hex characters: status byte 81 for pen down or 80 for
        /// pen up, then X and Y as four hex digits each. For example, Pen(true, 200, 150) gives
        /// "81" + "00C8" + "0096".
        /// </summary>
        private static string Pen(bool down, int x, int y)
        {
            return (down ? "81" : "80") + x.ToString("X4") + y.ToString("X4");
        }

        /// <summary>
        /// Matches a string answer as the service serializes it, in quotes; nothing is escaped, so
        /// this only fits strings without quotes or backslashes.
        /// </summary>
        private static string Json(string s)
        {
            return "\"" + s + "\"";
        }

        private static Bitmap Png(byte[] data)
        {
            return new Bitmap(new MemoryStream(data));
        }

        /// <summary>
        /// Any pixel with brightness under 0.5 counts as ink.
        /// </summary>
        private static bool Dark(Bitmap b, int x, int y)
        {
            return b.GetPixel(x, y).GetBrightness() < 0.5;
        }

        [Fact]
        public void EveryGetRouteOfTheContractAnswers()
        {
            // Every method carrying WebGet is called once with its template filled in, so a route
            // that fails or answers "nil" is caught; methods without WebGet are skipped.
            foreach (var method in typeof(ISigWeb).GetMethods())
            {
                var get = method.GetCustomAttributes(typeof(WebGetAttribute), false).Cast<WebGetAttribute>().FirstOrDefault();
                if (get == null)
                    continue;
                // {name} gets a real script name, so the script route finds a file instead of
                // failing.
                string route = get.UriTemplate.TrimStart('/').Replace("{name}", "SigWeb.js");
                // Each pass swaps the first {…} pair for "1"; for example, "A/{x}/{y}" becomes
                // "A/1/{y}" and then "A/1/1".
                while (route.Contains("{"))
                    route = route.Substring(0, route.IndexOf('{')) + "1" + route.Substring(route.IndexOf('}') + 1);
                Assert.DoesNotContain("nil", Rest.Get(route));
            }
        }

        [Fact]
        public void StatusAndDocumentsAreServed()
        {
            Assert.Contains("up and running", Rest.Get(""));
            Assert.Contains("SigWeb REST Interface", Rest.Get("TopazRESTDocs"));
            // The version is a quoted JSON string of four dot-separated numbers.
            Assert.Matches("^\"\\d+\\.\\d+\\.\\d+\\.\\d+\"$", Rest.Get("SigWebVersion"));

            // Send is used instead of Get so the response's content type can be checked, not just
            // its body.
            var policy = Rest.Send("GET", "clientaccesspolicy.xml");
            Assert.Equal("text/xml", policy.Content.Headers.ContentType.MediaType);
            Assert.Contains("<domain uri=\"*\"", policy.Content.ReadAsStringAsync().Result);

            var script = Rest.Send("GET", "SigGetScript/SigWeb.js");
            Assert.Equal("text/javascript", script.Content.Headers.ContentType.MediaType);
            Assert.Contains("http://localhost:47289/SigWeb/", script.Content.ReadAsStringAsync().Result);
            Assert.Contains("https://localhost:47290/SigWeb/", Rest.Get("SigGetScript/SigWebSecure.js"));

            var routes = Rest.Send("GET", "SigGetScript/SigWebREST.txt");
            Assert.Equal("text/plain", routes.Content.Headers.ContentType.MediaType);
            Assert.Contains("POST /TabletState/{state}", routes.Content.ReadAsStringAsync().Result);
            // An unknown script name still succeeds, with an empty body.
            Assert.Equal("", Rest.Get("SigGetScript/Unknown.js"));
        }

        [Fact]
        public void TabletOpensClosesAndDescribesItself()
        {
            // TabletState/1 and OpenTablet/0 both open the pad, and CloseTablet and TabletState/0
            // both close it; TabletConnectQuery follows each of these.
            Rest.Post("TabletState/1");
            Assert.Equal("1", Rest.Get("TabletState"));
            Assert.Equal("1", Rest.Get("TabletConnectQuery"));
            Rest.Post("CloseTablet");
            Assert.Equal("0", Rest.Get("TabletState"));
            Rest.Post("OpenTablet/0");
            Assert.Equal("1", Rest.Get("TabletConnectQuery"));
            Rest.Post("TabletState/0");
            Assert.Equal("0", Rest.Get("TabletConnectQuery"));

            Assert.Matches("^\\d+$", Rest.Get("TabletModelNumber"));
            Assert.Matches("^\\d+$", Rest.Get("TabletSerialNumber"));
            Assert.Equal(Rest.Get("Version"), Rest.Get("FirmwareRevision"));
            Assert.NotEqual("\"\"", Rest.Get("Version"));
        }

        [Fact]
        public void SignatureIsReadPointByPointAndClearedByWindow()
        {
            // Mode 0 keeps SigString in plain text. In that text, points within a stroke are
            // separated by spaces and strokes by ';', so stroke 0 has three points and stroke 1
            // has one point, four in total.
            Rest.Post("EncryptionMode/0");
            Rest.Post("SigString", "10,20 30,40 50,60;1000,500");
            Assert.Equal(Json("10,20 30,40 50,60;1000,500"), Rest.Get("SigString"));
            Assert.Equal("2", Rest.Get("NumberOfStrokes"));
            Assert.Equal("3", Rest.Get("NumberOfPointsInStroke/0"));
            Assert.Equal("30", Rest.Get("PointXValue/0/1"));
            Assert.Equal("500", Rest.Get("PointYValue/1/0"));
            Assert.Equal("4", Rest.Get("TotalPoints"));

            // The window covers the first three points but not 1000,500. Mode 0 leaves 3 points,
            // so it dropped the point outside the window; mode 1 then drops the three inside it.
            Rest.Post("SigWindow/0,0,0,100,100");
            Rest.Post("ClearSigWindow/0");
            Assert.Equal("3", Rest.Get("TotalPoints"));
            Rest.Post("ClearSigWindow/1");
            Assert.Equal("0", Rest.Get("TotalPoints"));

            Rest.Post("SigString", "1,1");
            // ClearSignature is reached by GET here.
            Rest.Get("ClearSignature");
            Assert.Equal("0", Rest.Get("NumberOfStrokes"));
            // A zero window stops later tests from being clipped to this one.
            Rest.Post("SigWindow/0,0,0,0,0");
        }

        [Fact]
        public void StrokeQueriesAnswerBadIndexes()
        {
            Rest.Post("SigString", "10,20");
            // A non-numeric index answers -1, while a stroke index past the end answers 0.
            Assert.Equal("-1", Rest.Get("NumberOfPointsInStroke/x"));
            Assert.Equal("0", Rest.Get("NumberOfPointsInStroke/5"));
            Assert.Equal("-1", Rest.Get("PointXValue/0/x"));
        }

        [Fact]
        public void PenPacketsAddStrokesRaiseEventsAndEchoBack()
        {
            // Reading TabletData and EventStatus first drains any bytes and events left by earlier
            // tests.
            Rest.Post("TabletState/1");
            Rest.Get("ClearSignature");
            Rest.Get("TabletData");
            Rest.Get("EnableEvents");
            Rest.Get("EventStatus");
            // Two strokes, each two pen-down points followed by a pen-up: 6 packets, 60 hex
            // characters.
            string packets = Pen(true, 100, 100) + Pen(true, 200, 150) + Pen(false, 200, 150)
                + Pen(true, 300, 300) + Pen(true, 400, 350) + Pen(false, 400, 350);
            Rest.Post("TabletData", packets);

            Assert.Equal("2", Rest.Get("NumberOfStrokes"));
            Assert.Equal("200", Rest.Get("PointXValue/0/1"));
            Assert.Equal("350", Rest.Get("PointYValue/1/1"));
            // Bit 2 of EventStatus is set once pen data has arrived.
            Assert.Equal(2, int.Parse(Rest.Get("EventStatus")) & 2);
            // The byte count is half the hex length (60 / 2 = 30); reading TabletData returns the
            // bytes as hex and empties the buffer, so the count drops to 0.
            Assert.Equal((packets.Length / 2).ToString(), Rest.Get("TabletDataBytes"));
            Assert.Equal(Json(packets), Rest.Get("TabletData"));
            Assert.Equal("0", Rest.Get("TabletDataBytes"));
            Rest.Get("DisableEvents");
            Rest.Post("TabletState/0");
        }

        [Fact]
        public void SigImageIsDarkWhereTheStrokesAre()
        {
            Rest.Post("ResetParameters");
            // A diagonal from 0,0 to 2000,600 drawn in a 200x60 image passes through the centre
            // 100,30, while 190,5 lies well above the line.
            Rest.Post("SigString", "0,0 2000,600");
            Rest.Post("ImageXSize/200");
            Rest.Post("ImageYSize/60");
            Rest.Post("ImagePenWidth/3");
            using (var image = Png(Rest.Send("GET", "SigImage/1").Content.ReadAsByteArrayAsync().Result))
            {
                Assert.Equal(200, image.Width);
                Assert.True(Dark(image, 100, 30));
                Assert.False(Dark(image, 190, 5));
            }

            // With JustifyMode/1 the short stroke is stretched to fill the image, so ink reaches
            // both near corners, 3,1 and 196,59.
            Rest.Post("SigString", "1000,300 1300,390");
            Rest.Post("JustifyMode/1");
            using (var image = Png(Rest.Send("GET", "SigImage/1").Content.ReadAsByteArrayAsync().Result))
            {
                Assert.True(Dark(image, 3, 1));
                Assert.True(Dark(image, 196, 59));
            }
            Rest.Post("ResetParameters");
            // The JSON string may escape '/' as "\/", and that has to be undone before base64
            // decoding.
            Assert.NotEmpty(Convert.FromBase64String(Rest.Get("SigLiveImage").Trim('"').Replace("\\/", "/")));
        }

        [Fact]
        public void SigStringIsEncryptedUnderTheKey()
        {
            Rest.Post("EncryptionMode/0");
            Rest.Post("SigString", "10,20 30,40;50,60");
            Rest.Post("KeyString", "first key");
            Assert.Equal(Json("first key"), Rest.Get("KeyString"));
            Rest.Post("EncryptionMode/1");
            // With mode 1 on, SigString answers in encrypted form, so the plain coordinates must
            // not appear.
            string encrypted = Rest.Get("SigString").Trim('"');
            Assert.DoesNotContain("10,20", encrypted);

            Rest.Get("ClearSignature");
            Rest.Post("EncryptionMode/1");
            Rest.Post("SigString", encrypted);
            Assert.Equal("2", Rest.Get("NumberOfStrokes"));
            Rest.Post("KeyString", "other key");
            // Loading the same text under a different key yields no strokes.
            Rest.Post("SigString", encrypted);
            Assert.Equal("0", Rest.Get("NumberOfStrokes"));

            string receipt = Rest.Get("KeyReceiptAscii");
            // Adding key data replaces the key string and changes the key receipt.
            Assert.Equal("true", Rest.Post("AutoKeyAddData", "key data"));
            Assert.NotEqual(Json("other key"), Rest.Get("KeyString"));
            Assert.NotEqual(receipt, Rest.Get("KeyReceiptAscii"));
            Assert.NotEqual("\"\"", Rest.Get("SigReceiptAscii"));
            Rest.Post("EncryptionMode/0");
        }

        [Fact]
        public void LcdShowsImagesAndAnswersCommands()
        {
            // A one-shot local server serves exactly one request with a black 20x20 PNG, which
            // LcdWriteImage fetches.
            var listener = new HttpListener();
            int port = 47391;
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            var server = new Thread(() =>
            {
                var context = listener.GetContext();
                using (var square = new Bitmap(20, 20))
                {
                    using (var g = Graphics.FromImage(square))
                        g.Clear(Color.Black);
                    square.Save(context.Response.OutputStream, System.Drawing.Imaging.ImageFormat.Png);
                }
                context.Response.Close();
            });
            server.Start();

            Rest.Post("TabletState/1");
            Rest.Post("LcdClear");
            // The image URL is written with '_' in place of each '/', since a slash would split
            // the route. Drawn at 10,10, it covers 15,15 but not 5,5.
            Rest.Post("LcdWriteImage/0,1,10,10,http:__localhost:" + port + "_a.png");
            // Join waits until the pad has fetched the image; only then is the listener stopped.
            server.Join();
            listener.Stop();
            // The streamed image is placed at 100,100 with size 4x2, so 103,101 gets ink and
            // 104,101 does not.
            Rest.Post("LcdWriteImageStreamParams/0,1,100,100,4,2");
            Rest.Post("LcdWriteImageStream/", "BBBBBBBB");
            // The LCD's content is read back from the PNG file the service writes in the temp
            // folder.
            using (var lcd = Png(File.ReadAllBytes(Path.Combine(Path.GetTempPath(), "SigPlusNET_LCD.png"))))
            {
                Assert.True(Dark(lcd, 15, 15));
                Assert.False(Dark(lcd, 5, 5));
                Assert.True(Dark(lcd, 103, 101));
                Assert.False(Dark(lcd, 104, 101));
            }
            // A file: URL is refused with a 500 status, so Send is used here rather than the
            // asserting Post.
            Assert.Equal(HttpStatusCode.InternalServerError, Rest.Send("POST", "LcdWriteImage/0,1,10,10,file:___etc_hostname").StatusCode);

            Rest.Get("TabletData");
            Rest.Post("LcdSendCmdStringParams/2,100");
            // With a reply length of 2, the three bytes 0A0B0C come back as their first two bytes.
            Assert.Equal(Json("0A0B"), Rest.Post("LcdSendCmdString/", "0A0B0C"));
            Rest.Post("LcdSendCmdDataParams/1,100");
            // Here the body is taken as text: "AB" with a reply length of 1 answers the byte of
            // 'A', 0x41.
            Assert.Equal(Json("41"), Rest.Post("LcdSendCmdData/", "AB"));
            // The size is packed with width in the low 16 bits and height in the high bits: 320 |
            // (240 << 16) = 15728960.
            Assert.Equal((320 | 240 << 16).ToString(), Rest.Get("LcdGetLcdSize"));
            Rest.Post("TabletState/0");
        }

        [Fact]
        public void HotSpotCountsThePointsInIt()
        {
            Rest.Post("EncryptionMode/0");
            Rest.Post("SigString", "10,10 20,20 500,500");
            // Hot spot 5 spans 0..100, which holds 10,10 and 20,20 but not 500,500, so it counts
            // 2; hot spot 6 was never added and counts 0.
            Rest.Post("KeyPadAddHotSpot/5,0,0,0,100,100");
            Assert.Equal("2", Rest.Get("KeyPadQueryHotSpot/5"));
            Assert.Equal("0", Rest.Get("KeyPadQueryHotSpot/6"));
            Rest.Post("KeyPadClearHotSpotList");
            Assert.Equal("0", Rest.Get("KeyPadQueryHotSpot/5"));
        }

        [Fact]
        public void TabletEventStreamQueuesBytesAcrossResponses()
        {
            // Each POST queues one byte by its code (65 'A', 66 'B'); a GET returns all queued
            // bytes as text and empties the queue.
            Rest.Post("TabletEvents/65");
            Rest.Post("TabletEvents/65");
            Assert.Equal("AA", Rest.Get("TabletEvents"));
            Assert.Equal("", Rest.Get("TabletEvents"));
            Rest.Post("TabletEvents/66");
            Assert.Equal("B", Rest.Get("TabletEvents"));
        }

        [Fact]
        public void TabletTypeIsKeptApartFromRotation()
        {
            Rest.Post("TabletRotation/90");
            Rest.Post("TabletType/3");
            Assert.Equal("90", Rest.Get("TabletRotation"));
            Assert.Equal("3", Rest.Get("TabletType"));
            // ResetParameters returns the type to 0.
            Rest.Post("ResetParameters");
            Assert.Equal("0", Rest.Get("TabletType"));
        }

        [Fact]
        public void ResetClosesThePadWithTheWindowOverTheWholeLcd()
        {
            // After Reset the pad is closed, and the 10x10 window is replaced. A point at
            // 1900,550, far outside it, is still recorded after reopening.
            Rest.Post("SigWindow/0,0,0,10,10");
            Rest.Post("TabletState/1");
            Rest.Post("Reset");
            Assert.Equal("0", Rest.Get("TabletState"));

            Rest.Post("TabletState/1");
            Rest.Post("TabletData", Pen(true, 1900, 550) + Pen(false, 1900, 550));
            Assert.NotEqual("0", Rest.Get("TotalPoints"));
            Rest.Post("Reset");
        }
    }
}
