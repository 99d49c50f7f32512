// Stand-in for the game's score server, which cannot be had here: keeps each device's best score
// per game in memory and answers the two requests the game sends, score.jsp and GetDC.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ScoreServer
{
    public static class Server
    {
        const int PageSize = 30;

        class Entry
        {
            public int id, score;
            public string name, email, mark;
        }

        public static void Main(string[] args)
        {
            Start(args).WaitForShutdown();
        }

        /// <summary>Listens on --urls, or on 127.0.0.1:8089, and prints one line a request.</summary>
        public static WebApplication Start(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Logging.ClearProviders();
            WebApplication app = builder.Build();
            if (app.Configuration["urls"] == null) app.Urls.Add("http://127.0.0.1:8089");
            // game id -> mark (device) -> best entry
            Dictionary<string, Dictionary<string, Entry>> games = new Dictionary<string, Dictionary<string, Entry>>();
            int lastId = 0;

            app.Use((context, next) =>
            {
                Console.WriteLine("request " + context.Request.Path + context.Request.QueryString);
                return next();
            });

            app.MapGet("/sc/score.jsp", (string game_id, int score, string name, string mark, string email) =>
            {
                lock (games)
                {
                    Dictionary<string, Entry> players;
                    if (!games.TryGetValue(game_id, out players)) games[game_id] = players = new Dictionary<string, Entry>();
                    Entry entry;
                    if (!players.TryGetValue(mark, out entry)) players[mark] = entry = new Entry { id = ++lastId, mark = mark, score = score };
                    entry.score = Math.Max(entry.score, score);
                    entry.name = name;
                    entry.email = email ?? "";
                }
                return "OK";
            });

            app.MapGet("/sc/GetDC", (string game_id, int page) =>
            {
                lock (games)
                {
                    Dictionary<string, Entry> players;
                    List<Entry> ranked = games.TryGetValue(game_id, out players) ? players.Values.OrderByDescending(e => e.score).ThenBy(e => e.id).ToList() : new List<Entry>();
                    XElement root = new XElement("players", new XAttribute("count", ranked.Count),
                        ranked.Select((e, i) => new XElement("player", new XElement("id", e.id), new XElement("name", e.name),
                            new XElement("score", e.score), new XElement("email", e.email), new XElement("mark", e.mark), new XElement("pos", i + 1)))
                        .Skip((page - 1) * PageSize).Take(PageSize));
                    return Results.Text(root.ToString(), "text/xml");
                }
            });

            app.Start();
            return app;
        }
    }
}
