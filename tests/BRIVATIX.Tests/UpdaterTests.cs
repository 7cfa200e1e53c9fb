/*
 * Runs one update pass of the updater's MainForm by reflection against an HttpListener that serves
 * gzipped files from an in-memory map and records every requested path. Serve publishes a
 * VerInfo2.xml listing files with their dates, and Put stores their packed bodies. Run then sets
 * MainForm's private fields, loads an optional client version list and calls MainLoop once. The
 * tests check which files were fetched, what ends up in the temporary directory and the allSuccess
 * flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using BRIVATIX_Update;
using Xunit;

namespace BRIVATIX.Tests
{
    // The updater's MainForm run the way its timer runs it after Prepare (fields set as Prepare sets them,
    // then MainLoop), against an update server played by an HttpListener on 127.0.0.1.
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own directory, which Dispose deletes with everything in it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "upd-" + Guid.NewGuid().ToString("N"));
        readonly HttpListener http = new HttpListener();
        readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        readonly List<string> requests = new List<string>();
        readonly string baseUri;

        public UpdaterTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "tmp"));
            // A TcpListener on port 0 finds a free port and releases it so the HTTP prefix can use
            // that number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            baseUri = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/BRIVATIX_Update/";
            probe.Stop();
            http.Prefixes.Add(baseUri);
            http.Start();
            // Serves one request at a time; closing the listener in Dispose makes GetContext
            // throw, which ends this background thread through the empty catch.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var c = http.GetContext();
                        byte[] body;
                        // Recording and lookup happen together under the files lock; a path with
                        // no entry gets a 404 and an empty body.
                        lock (files) { requests.Add(c.Request.Url.AbsolutePath); files.TryGetValue(c.Request.Url.AbsolutePath, out body); }
                        c.Response.StatusCode = body == null ? 404 : 200;
                        if (body != null) c.Response.OutputStream.Write(body, 0, body.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            http.Close();
            Directory.Delete(dir, true);
        }

        static byte[] Gz(byte[] data)
        {
            var ms = new MemoryStream();
            // The gzip stream is disposed before ToArray so its trailer is written into the memory
            // stream.
            using (var z = new GZipStream(ms, CompressionMode.Compress)) z.Write(data, 0, data.Length);
            return ms.ToArray();
        }

        // Serves VerInfo2.xml listing name=lastdate pairs (each at <base>2EM/<name>.gz, unpacked to dir/<name>).
        void Serve(string releaseDate, params string[] objs)
        {
            var xml = "<VerInfo ReleaseDate=\"" + releaseDate + "\">" + string.Concat(objs.Select(o => o.Split('=')).Select(o =>
                "<obj><type>file</type><name>" + o[0] + "</name><url>" + baseUri + "2EM/" + o[0] + ".gz</url><path>" +
                Path.Combine(dir, o[0]) + "</path><lastdate>" + o[1] + "</lastdate></obj>")) + "</VerInfo>";
            files["/BRIVATIX_Update/2EM/VerInfo2.xml"] = Encoding.UTF8.GetBytes(xml);
        }

        /// <summary>
        /// Keyed under the same 2EM path that Serve writes into each entry's url.
        /// </summary>
        void Put(string name, byte[] content) { files["/BRIVATIX_Update/2EM/" + name + ".gz"] = Gz(content); }

        /// <summary>
        /// The form's own timer is switched off so MainLoop runs only once, from this call. When
        /// clientVerInfo is given, it is the client's list of installed files and their dates.
        /// </summary>
        MainForm Run(string releaseDate, string clientVerInfo, bool regNewOrder = true)
        {
            var form = new MainForm();
            Action<string, object> set = (n, v) => typeof(MainForm).GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, v);
            ((System.Windows.Forms.Timer)typeof(MainForm).GetField("FTaskTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Enabled = false;
            set("FReleaseDate", releaseDate);
            set("FTemp", Path.Combine(dir, "tmp"));
            set("RemoteUri", baseUri);
            set("RemoteUri_Mode", baseUri + "2EM/");
            set("regNewOrder", regNewOrder);
            set("FCurrStatus", BrivatixUpdateStatus.yusCheck);
            if (clientVerInfo != null) ((System.Xml.XmlDocument)typeof(MainForm).GetField("ClientVerInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).LoadXml(clientVerInfo);
            typeof(MainForm).GetMethod("MainLoop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            return form;
        }

        static bool AllSuccess(MainForm f) => (bool)typeof(MainForm).GetField("allSuccess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

        [Fact]
        public void NewerFilesAreDownloadedAndUnpackedInPlaceCurrentOnesAreNot()
        {
            // Just over 9 MiB, with a pattern that repeats every 251 bytes, so a chunk that is
            // lost, doubled or misplaced in download or unpacking changes the bytes compared
            // below.
            var big = new byte[9 * 1024 * 1024 + 7];
            for (int i = 0; i < big.Length; i++) big[i] = (byte)(i % 251);
            File.WriteAllText(Path.Combine(dir, "a.txt"), "old a");
            File.WriteAllText(Path.Combine(dir, "same.txt"), "kept");
            // a.txt is newer than the client's 20230101, big.mdb is missing from the client's
            // list, same.txt carries the client's own date, and BRIVATIX.exe is the file held back
            // below.
            Serve("20240601", "a.txt=20240601", "big.mdb=20240601", "same.txt=20240101", "BRIVATIX.exe=20240601");
            Put("a.txt", Encoding.UTF8.GetBytes("new a"));
            Put("big.mdb", big);
            Put("same.txt", Encoding.UTF8.GetBytes("server copy"));
            Put("BRIVATIX.exe", Encoding.UTF8.GetBytes("main"));

            // BRIVATIX.exe is left out while the order component is not registered
            using (var f = Run("20240101", "<VerInfo ReleaseDate=\"20240101\"><obj><name>a.txt</name><lastdate>20230101</lastdate></obj><obj><name>same.txt</name><lastdate>20240101</lastdate></obj></VerInfo>", regNewOrder: false))
                Assert.True(AllSuccess(f));

            Assert.Equal("new a", File.ReadAllText(Path.Combine(dir, "a.txt")));
            // The replaced file is kept beside the new one with an _old suffix.
            Assert.Equal("old a", File.ReadAllText(Path.Combine(dir, "a.txt_old")));
            Assert.Equal(big, File.ReadAllBytes(Path.Combine(dir, "big.mdb")));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(dir, "same.txt")));
            Assert.False(File.Exists(Path.Combine(dir, "BRIVATIX.exe")));
            // Only the list and the newer and unlisted files were fetched; same.txt and
            // BRIVATIX.exe never were.
            Assert.Equal(new[] { "/BRIVATIX_Update/2EM/VerInfo2.xml", "/BRIVATIX_Update/2EM/a.txt.gz", "/BRIVATIX_Update/2EM/big.mdb.gz" }, requests);

            // a second run with the release date recorded fetches nothing but VerInfo2.xml
            requests.Clear();
            using (var f = Run("20240601", null))
                Assert.True(AllSuccess(f));
            Assert.Equal(new[] { "/BRIVATIX_Update/2EM/VerInfo2.xml" }, requests);
        }

        [Fact]
        public void ListedFileMissingOnServerFailsTheUpdateAndLeavesOldFiles()
        {
            File.WriteAllText(Path.Combine(dir, "a.txt"), "old a");
            Serve("20240601", "a.txt=20240601", "gone.dll=20240601");
            Put("a.txt", Encoding.UTF8.GetBytes("new a"));

            // gone.dll has no body in the map, so its download gets a 404.
            using (var f = Run("20240101", null))
                Assert.False(AllSuccess(f));

            // Although a.txt's new copy was available, its old content stays after the failed
            // pass.
            Assert.Equal("old a", File.ReadAllText(Path.Combine(dir, "a.txt")));
            Assert.False(File.Exists(Path.Combine(dir, "gone.dll")));
        }
    }
}
