// Stand-in for the game's metrics web service (MetricsService.svc): a small HTTP service on a local
// port that takes the GET routes AzureSQLMetrics sends, values as path segments, stores each row in
// memory and prints it. SaveMetrics answers the new game's id as a JSON string; a player row must
// name a stored game. A request it can't read answers 400 or 404, as a service would.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Metrics
{
    public sealed class MetricsService : IDisposable
    {
        // Each route's columns, in the order of the path segments.
        static readonly Dictionary<string, string[]> Routes = new Dictionary<string, string[]>
        {
            { "SaveMetrics", new[] { "version", "mode", "type", "arena", "winner", "finalHP1", "finalHP2", "initialHP", "serveMade", "serveScored", "totalTime", "streakMade", "totalStreak" } },
            { "SavePlayerGameMetrics", new[] { "gameId", "player", "playerName", "characterNumber", "team", "winner", "matchmakingTime" } },
            { "SavePlayerComboMetrics", new[] { "gameId", "player", "blockComboMade", "jumpComboMade", "dashBlockComboMade", "blockJumpComboMade", "dashBlockJumpComboMade" } },
            { "SavePlayerActionMetrics", new[] { "gameId", "player", "godBlessingsMade", "staminaRecovered", "energyRecovered" } },
            { "SavePlayerNormalLaunchMetrics", Launch() },
            { "SavePlayerEffectLaunchMetrics", Launch() },
            { "SavePlayerParabolicLaunchMetrics", Launch() },
            { "SavePlayerSkillsMetrics", new[] { "gameId", "player", "offensiveBasicMade", "offensiveBasicScored", "offensiveBasicDamage", "offensiveUltimateMade", "offensiveUltimateScored", "offensiveUltimateDamage", "defensiveBasicMade", "defensiveBasicScored", "defensiveBasicDamage", "defensiveUltimateMade", "defensiveUltimateScored", "defensiveUltimateDamage", "healMade" } },
            { "SavePlayerMaxDamageMetrics", new[] { "gameId", "player", "typeMaxDamage", "isSkillMaxDamage", "isCriticMaxDamage", "isImprovedMaxDamage", "maxDamage" } },
        };

        static string[] Launch()
        {
            return new[] { "gameId", "player", "shotMade", "shotScored", "shotDamage", "improvedShotMade", "improvedShotScored", "improvedShotDamage" };
        }

        readonly HttpListener listener = new HttpListener();
        readonly List<KeyValuePair<string, Dictionary<string, string>>> rows = new List<KeyValuePair<string, Dictionary<string, string>>>();

        /// <summary>The base address the game's settings point at (http://127.0.0.1:port).</summary>
        public readonly string Address;

        /// <summary>Starts the service on a free local port.</summary>
        public MetricsService()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Address + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The stored rows of a route, each its columns by name.</summary>
        public List<Dictionary<string, string>> Rows(string route)
        {
            List<Dictionary<string, string>> found = new List<Dictionary<string, string>>();
            lock (rows)
                foreach (KeyValuePair<string, Dictionary<string, string>> row in rows)
                    if (row.Key == route) found.Add(row.Value);
            return found;
        }

        public void Dispose()
        {
            listener.Close();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                int status = 200;
                string body;
                lock (rows) body = Store(Uri.UnescapeDataString(context.Request.Url.AbsolutePath), ref status);
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        // Reads one request's path; answers the body and sets the status.
        string Store(string path, ref int status)
        {
            const string service = "/MetricsService.svc/";
            string[] columns = null;
            string[] segments = null;
            if (path.StartsWith(service))
            {
                segments = path.Substring(service.Length).TrimEnd('/').Split('/');
                Routes.TryGetValue(segments[0], out columns);
            }
            if (columns == null)
            {
                status = 404;
                return "\"Unknown route\"";
            }
            if (segments.Length - 1 != columns.Length)
            {
                status = 400;
                return "\"" + segments[0] + " takes " + columns.Length + " values, not " + (segments.Length - 1) + "\"";
            }
            if (segments[0] != "SaveMetrics" && (Rows("SaveMetrics").Count < ToInt(segments[1]) || ToInt(segments[1]) < 1 || ToInt(segments[2]) < 1))
            {
                status = 400;
                return "\"No game " + segments[1] + " or player " + segments[2] + "\"";
            }

            Dictionary<string, string> row = new Dictionary<string, string>();
            StringBuilder printed = new StringBuilder("[metrics] " + segments[0] + ":");
            for (int i = 0; i < columns.Length; i++)
            {
                row[columns[i]] = segments[i + 1];
                printed.Append(" " + columns[i] + "=" + segments[i + 1]);
            }
            rows.Add(new KeyValuePair<string, Dictionary<string, string>>(segments[0], row));
            Console.WriteLine(printed);
            return segments[0] == "SaveMetrics" ? "\"" + Rows("SaveMetrics").Count + "\"" : "true";
        }

        static int ToInt(string value)
        {
            int number;
            return int.TryParse(value, out number) ? number : 0;
        }
    }
}
