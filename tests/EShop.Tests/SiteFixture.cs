/*
 * Starts one served copy of the site and shares it with the tests: the constructor copies the site
 * to a temporary folder, launches it and polls until the root answers, and Dispose stops the
 * process and deletes the copy. BaseAddress, NewVisitor and OpenDatabaseHandles are usable only
 * between those two points. The SiteCollection definition makes xUnit create one fixture for every
 * class marked with the "site" collection, so all such tests hit the same server and database.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace EShop.Tests
{
    /// <summary>
    /// Serves a copy of the site, with a fresh database and the test pages in Test/, through the
    /// README's start script on free 127.0.0.1 ports, and ends it afterwards.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        private readonly Process _server;
        private readonly StringBuilder _log = new StringBuilder();
        private readonly string _site;

        public Uri BaseAddress { get; }

        public SiteFixture()
        {
            string root = AppContext.BaseDirectory;
            // Climbs from the test output directory until a folder holding a file named serve is
            // found, and treats that folder as the repository root. If no ancestor has it,
            // GetDirectoryName reaches null and Path.Combine throws.
            while (!File.Exists(Path.Combine(root, "serve")))
            {
                root = Path.GetDirectoryName(root);
            }

            // A new Guid per fixture gives each run its own folder, so two runs never share copied
            // files or a database.
            _site = Path.Combine(Path.GetTempPath(), "eshop-site-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(root, "site"), _site);
            // Removes the copied database file, so the served copy starts without the database
            // that was in the source site folder.
            File.Delete(Path.Combine(_site, "App_Data", "EShop.db"));
            Copy(Path.Combine(root, "tests", "EShop.Tests", "pages"), Path.Combine(_site, "Test"));
            string images = Path.Combine(_site, "ProductImages");
            // Product 2 gets image files of its own, copied from the placeholders, so product 2
            // has its own files while product 1 has none.
            File.Copy(Path.Combine(images, "noImage.png"), Path.Combine(images, "2.png"));
            File.Copy(Path.Combine(images, "noThumb.png"), Path.Combine(images, "2_thumb.png"));

            // Only the first port of the pair goes to the script, and FreePortPair has also found
            // the next port free.
            int port = FreePortPair();
            BaseAddress = new Uri("http://127.0.0.1:" + port + "/");
            // Output and error are captured line by line into _log. The handlers run on other
            // threads, hence the lock.
            var start = new ProcessStartInfo("bash") { RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(Path.Combine(root, "serve"));
            start.ArgumentList.Add(port.ToString());
            start.ArgumentList.Add(_site);
            _server = Process.Start(start);
            _server.OutputDataReceived += (s, e) => { lock (_log) _log.AppendLine(e.Data); };
            _server.ErrorDataReceived += (s, e) => { lock (_log) _log.AppendLine(e.Data); };
            _server.BeginOutputReadLine();
            _server.BeginErrorReadLine();

            // Polls the root every 500 ms for up to three minutes, and each request may wait 60
            // seconds. A refused or timed-out request surfaces from Result as AggregateException
            // and is retried.
            var deadline = DateTime.UtcNow.AddMinutes(3);
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) })
            {
                while (true)
                {
                    try
                    {
                        if (client.GetAsync(BaseAddress).Result.StatusCode == HttpStatusCode.OK)
                        {
                            return;
                        }
                    }
                    catch (AggregateException)
                    {
                    }

                    // Gives up early if the server process has exited. Dispose then removes the
                    // copy, and the exception carries the captured log.
                    if (_server.HasExited || DateTime.UtcNow > deadline)
                    {
                        Dispose();
                        throw new InvalidOperationException("The site did not start:\n" + _log);
                    }

                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>A visitor of its own: its own cookies, redirects not followed.</summary>
        public HttpClient NewVisitor()
        {
            // Redirects are not followed, so tests can read the 302 and its Location. A separate
            // CookieContainer keeps each visitor's sign-in cookie apart.
            var handler = new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() };
            return new HttpClient(handler) { BaseAddress = BaseAddress, Timeout = TimeSpan.FromSeconds(60) };
        }

        /// <summary>How many open file handles, in any process, name the site's database file.</summary>
        public int OpenDatabaseHandles()
        {
            string database = Path.Combine(_site, "App_Data", "EShop.db");
            int count = 0;
            // Reads every /proc/<pid>/fd link, which is Linux-specific. Entries that are not
            // readable process folders throw IOException or UnauthorizedAccessException and are
            // skipped.
            foreach (string folder in Directory.GetDirectories("/proc"))
            {
                try
                {
                    foreach (string handle in Directory.GetFiles(Path.Combine(folder, "fd")))
                    {
                        // The link target must equal the path exactly; handles that are not links
                        // have a null target and count as zero.
                        count += new FileInfo(handle).LinkTarget == database ? 1 : 0;
                    }
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                }
            }

            return count;
        }

        public void Dispose()
        {
            if (!_server.HasExited)
            {
                // Sends SIGTERM through kill and waits up to 30 seconds for the server before the
                // copy is deleted recursively.
                Process.Start("kill", "-TERM " + _server.Id).WaitForExit();
                _server.WaitForExit(30000);
            }

            Directory.Delete(_site, true);
        }

        private static int FreePortPair()
        {
            while (true)
            {
                // Port 0 lets the OS pick a port, for example 40000. Binding 40001 then either
                // succeeds, returning 40000, or throws SocketException and the loop picks again.
                var first = new TcpListener(IPAddress.Loopback, 0);
                first.Start();
                int port = ((IPEndPoint)first.LocalEndpoint).Port;
                try
                {
                    var second = new TcpListener(IPAddress.Loopback, port + 1);
                    second.Start();
                    second.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }
                finally
                {
                    // The first listener is stopped in every case, so a returned port is free
                    // again for the server to bind.
                    first.Stop();
                }
            }
        }

        private static void Copy(string from, string to)
        {
            // Recursively copies files, then subfolders. File.Copy without overwrite throws if a
            // target file already exists.
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }

            foreach (string folder in Directory.GetDirectories(from))
            {
                Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
            }
        }
    }

    /// <summary>
    /// The fixture is created before the first test in the "site" collection and disposed after the
    /// last one.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
