// Stand-in for the vendor's update server: the two pages that the updater posts to, served on 127.0.0.1
// at a given port from a folder of update files laid out as <folder>/<licence number>/<file>.lstuf.
// The server sells these files. Like any billing stand-in it answers "Pending" (unpaid) for every file;
// only a test's own call to MarkPaid marks one paid, and no start option, setting or page does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace UpdateServer
{
    public class Server
    {
        private class UpdateFile
        {
            public string Licence, Path, Status = "";
            public bool Paid;
        }

        // A file's File_ID is its place in this list, counted from 1.
        private readonly List<UpdateFile> files = new List<UpdateFile>();
        private readonly HttpListener listener = new HttpListener();

        public Server(int port, string folder)
        {
            string[] paths = Directory.GetFiles(folder, "*.lstuf", SearchOption.AllDirectories);
            Array.Sort(paths, StringComparer.Ordinal);
            foreach (string path in paths)
            {
                files.Add(new UpdateFile { Licence = Path.GetFileName(Path.GetDirectoryName(path)), Path = path });
            }
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        public void Stop()
        {
            listener.Close();
        }

        public void MarkPaid(string fileId)
        {
            lock (files) files[int.Parse(fileId) - 1].Paid = true;
        }

        /// <summary>
        /// The last status that the updater reported for the file.
        /// </summary>
        public string StatusOf(string fileId)
        {
            lock (files) return files[int.Parse(fileId) - 1].Status;
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception)
            {
                return; // stopped
            }
            var fields = new Dictionary<string, string>();
            foreach (string pair in new StreamReader(context.Request.InputStream).ReadToEnd().Split('&'))
            {
                string[] nameValue = pair.Split(new[] { '=' }, 2);
                if (nameValue.Length == 2) fields[WebUtility.UrlDecode(nameValue[0])] = WebUtility.UrlDecode(nameValue[1]);
            }
            string reply;
            lock (files) reply = Answer(context.Request.Url.AbsolutePath, fields).ToString();
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private JObject Answer(string path, Dictionary<string, string> fields)
        {
            if (path.EndsWith("/client/updatefile_get.php"))
            {
                fields.TryGetValue("License_No", out string licence);
                for (int i = 0; i < files.Count; i++)
                {
                    UpdateFile file = files[i];
                    if (file.Licence != licence || file.Status == "Installed") continue;
                    if (!file.Paid) return new JObject { ["Response"] = "Pending" };
                    return new JObject
                    {
                        ["success"] = true,
                        ["File_ID"] = (i + 1).ToString(),
                        ["File_Name"] = Path.GetFileName(file.Path),
                        ["file_src"] = Convert.ToBase64String(File.ReadAllBytes(file.Path))
                    };
                }
                return new JObject { ["Response"] = "Error", ["Mess"] = "No update file for licence " + licence + "." };
            }
            if (path.EndsWith("/client/updatefilestatus.php"))
            {
                fields.TryGetValue("File_ID", out string fileId);
                if (!int.TryParse(fileId, out int number) || number < 1 || number > files.Count)
                {
                    return new JObject { ["Response"] = "Error", ["Mess"] = "Unknown File_ID " + fileId + "." };
                }
                fields.TryGetValue("Status", out files[number - 1].Status);
                return new JObject { ["success"] = true };
            }
            // Any other page answers 200, for the updater's connection test.
            return new JObject { ["Response"] = "OK" };
        }

        /// <summary>
        /// UpdateServer.exe PORT FOLDER serves until it is stopped.
        /// </summary>
        static void Main(string[] args)
        {
            new Server(int.Parse(args[0]), args[1]).Start();
            Console.WriteLine("Update server stand-in on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
