/*
 * Runs ServiceStatusChecker against a local HttpListener. The constructor writes the settings file
 * for a free port and starts a background thread. That thread answers each request with the next
 * queued body and records the request's path and API key. Each test queues its answers before
 * creating checkers, in the order the checkers will ask. Dispose closes the listener and deletes
 * the settings file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Dorlania.CYTETEC.PrintCreator.SprUploader;
using Xunit;

namespace Cytetec.Tests.SprUploader
{
    /// <summary>
    /// The checker against a small HTTP server on 127.0.0.1, reached through the test-settings file
    /// (配信テスト用設定.xml in the data folder), which gives the URL and the API key.
    /// </summary>
    public class ServiceStatusCheckerTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Bodies are handed out one per request, first in first out. The queue is also the lock
        /// shared with the serving thread.
        /// </summary>
        private readonly Queue<string> answers = new Queue<string>();
        /// <summary>
        /// Each entry is the path and query, a space, then the x-api-key header. It is written
        /// under the same lock.
        /// </summary>
        private readonly List<string> requests = new List<string>();
        private readonly string settingsPath = Path.Combine(GlobalMethod.CYTETECDataPath, "配信テスト用設定.xml");
        /// <summary>
        /// The port is chosen during field setup, before the constructor body writes the settings
        /// and the prefix.
        /// </summary>
        private readonly int port = freePort();

        public ServiceStatusCheckerTests()
        {
            Directory.CreateDirectory(GlobalMethod.CYTETECDataPath);
            // The checker appends service_status and its query to this base URL, as the request
            // recorded in the first test shows.
            File.WriteAllText(settingsPath, string.Format(
                "<settings end_point_url=\"http://127.0.0.1:{0}/viewer/v1\" api_key=\"test-key\"/>", port));
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            // A background thread does not keep the test process alive once the tests end.
            new Thread(serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // Closing makes the blocked GetContext throw, which ends the serve loop through its
            // catch.
            listener.Close();
            File.Delete(settingsPath);
        }

        private static int freePort()
        {
            // Port 0 lets the system pick an unused loopback port. It is read back and released
            // for the HttpListener to take.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        private void serve()
        {
            try
            {
                while (listener.IsListening)
                {
                    // This call blocks until a request arrives or the listener is stopped or
                    // closed.
                    var context = listener.GetContext();
                    string answer;
                    lock (answers)
                    {
                        requests.Add(context.Request.Url.PathAndQuery + " " + context.Request.Headers["x-api-key"]);
                        // A request with nothing queued throws here. The catch swallows it and the
                        // serving thread ends.
                        answer = answers.Dequeue();
                    }
                    byte[] body = Encoding.UTF8.GetBytes(answer);
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        [Fact]
        public void CheckNow_AsTheHostReadsIt_RunningStoppedAndBadAnswer()
        {
            // The three checkers below each make one request, so they receive these bodies in this
            // order.
            answers.Enqueue("{\"service_status_code\":200,\"service_status_message\":\"\"}");
            answers.Enqueue("{\"service_status_code\":503,\"service_status_message\":\"メンテナンス中です。<br>しばらくお待ちください。\"}");
            answers.Enqueue("<html>error</html>");

            // With true as the first argument, the check has finished when the constructor
            // returns, because the asserts follow without waiting.
            var running = new ServiceStatusChecker(true, false);
            var stopped = new ServiceStatusChecker(true, false);
            var bad = new ServiceStatusChecker(true, false);

            Assert.True(running.IsRunning);
            Assert.Equal(200, running.StatusCode);
            // An empty status message comes back as null.
            Assert.Null(running.Message);
            // The check sends system_version 18.34 and the API key from the settings file.
            Assert.Equal("/viewer/v1/service_status?system_version=18.34 test-key", requests[0]);

            Assert.False(stopped.IsRunning);
            Assert.Equal(503, stopped.StatusCode);
            // The <br> in the service message is turned into a newline.
            Assert.Equal("メンテナンス中です。\nしばらくお待ちください。", stopped.Message);

            Assert.False(bad.IsRunning);
            // A reply that is not JSON gives status code 0 and a general error message.
            Assert.Equal(0, bad.StatusCode);
            Assert.StartsWith("エラーが発生しました。", bad.Message);
        }

        [Fact]
        public void CheckServiceStatusAsync_HandsTheAnswerAndUserStateToTheWindow()
        {
            answers.Enqueue("{\"service_status_code\":200,\"service_status_message\":\"\"}");
            // With false as the first argument, construction makes no request, so only the async
            // call uses the queued answer.
            var checker = new ServiceStatusChecker(false, false);
            var done = new ManualResetEvent(false);
            object sender = null;
            DownloadStringCompletedEventArgs args = null;
            checker.CheckServiceStatusCompleted += (s, e) => { sender = s; args = e; done.Set(); };

            checker.CheckServiceStatusAsync("P123");

            // The test waits up to ten seconds for the completion event.
            Assert.True(done.WaitOne(10000));
            Assert.Same(checker, sender);
            Assert.Null(args.Error);
            Assert.Equal("P123", args.UserState);
            Assert.Contains("\"service_status_code\":200", args.Result);
            // IsRunning already reflects the async answer when the event fires.
            Assert.True(checker.IsRunning);
        }

        [Fact]
        public void NoServer_GivesTheConnectionMessage()
        {
            // With the listener stopped, the connection fails, and the message asks for an
            // internet connection.
            listener.Stop();

            var checker = new ServiceStatusChecker(true, false);

            Assert.False(checker.IsRunning);
            Assert.Equal(0, checker.StatusCode);
            Assert.StartsWith("この機能を使用するにはインターネットへの接続が必要です。", checker.Message);
        }
    }
}
