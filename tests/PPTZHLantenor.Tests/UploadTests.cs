/*
 * Checks that MainForm's private upload method posts a file as a single multipart form part and
 * returns the server's reply. A local HttpListener takes one request, parses its body with
 * HttpContent's multipart reader and answers with the part's file name and text. The method is
 * invoked by reflection with the form's status-bar progress item.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PPTZHLantenor.Tests
{
    public class UploadTests
    {
        [Fact]
        public void UploadSendsTheFileAsAFormDataPartAndReturnsTheReply()
        {
            string file = Path.Combine(Ui.NewFolder(), "deck.tu");
            File.WriteAllText(file, "<UniPhoto/>");
            // Port 0 lets the system pick a free port; the listener is stopped at once so
            // HttpListener can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            using (HttpListener server = new HttpListener())
            using (MainForm form = Ui.Start())
            {
                server.Prefixes.Add(address);
                server.Start();
                // The server reads the body as a browser's form would be read, and replies with the part's file name and text.
                server.GetContextAsync().ContinueWith(received =>
                {
                    HttpListenerContext context = received.Result;
                    // Remains the reply if parsing throws, so the finally block still answers and
                    // the assertion then fails.
                    string answer = "error";
                    try
                    {
                        StreamContent body = new StreamContent(context.Request.InputStream);
                        // The multipart reader finds the part boundary only through this
                        // Content-Type header.
                        body.Headers.TryAddWithoutValidation("Content-Type", context.Request.ContentType);
                        // Single throws unless exactly one part was sent.
                        HttpContent part = body.ReadAsMultipartAsync().Result.Contents.Single();
                        // The disposition's file name may arrive quoted, hence the trim.
                        answer = part.Headers.ContentDisposition.FileName.Trim('"') + " " + part.ReadAsStringAsync().Result;
                    }
                    finally
                    {
                        // Disposing the writer closes the output stream, which ends the response.
                        using (StreamWriter writer = new StreamWriter(context.Response.OutputStream)) writer.WriteLine(answer);
                    }
                });
                MethodInfo upload = typeof(MainForm).GetMethod("New_Upload_Request", BindingFlags.Instance | BindingFlags.NonPublic);
                ToolStripItem progress = Ui.Get<StatusStrip>(form, "statusStrip1").Items["toolStripProgressBar1"];
                Assert.Equal("deck.tu <UniPhoto/>", upload.Invoke(form, new object[] { address, file, progress }));
            }
        }
    }
}
