/*
 * Tests score posting and the high-score list against a score server run in the same process on a
 * loopback port. The game's HTTP reaches it through HttpClient.DefaultProxy. ServerUp starts the
 * server once, seeds it with 34 scores and points the proxy at it. ServerDown points the proxy at
 * a port with nothing listening. Tests read the server's request lines from Play's captured
 * output, so they rely on the shared static server and on tests running one at a time.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

/// <summary>The score server stand-in on a loopback port, reached as the game reaches it: through the proxy setting.</summary>
public class ScoreTests
{
    /// <summary>
    /// Static and shared by every test, so the server starts and is seeded only once. Later calls
    /// only restore the proxy.
    /// </summary>
    static WebApplication server;

    static void ServerUp()
    {
        if (server == null)
        {
            // Port 0 lets the system choose a free port, and server.Urls then gives the address
            // used below.
            server = ScoreServer.Server.Start(new[] { "--urls", "http://127.0.0.1:0" });
            // UseProxy is false so seeding goes straight to the server even if DefaultProxy still
            // points at a dead port. It posts scores 1001 to 1034 for P1 to P34, which puts P34
            // with 1034 first.
            using (HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }))
                for (int i = 1; i <= 34; i++)
                    client.GetStringAsync(server.Urls.First() + "/sc/score.jsp?partner_id=1&game_id=422&score=" + (1000 + i) + "&name=P" + i + "&mark=m" + i + "&email=").Wait();
        }
        // Set on every call, because ServerDown may have replaced it.
        HttpClient.DefaultProxy = new WebProxy(server.Urls.First());
    }

    static void ServerDown()
    {
        // The port was free a moment ago and is released again, so requests through it find
        // nothing listening.
        TcpListener unused = new TcpListener(IPAddress.Loopback, 0);
        unused.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)unused.LocalEndpoint).Port);
        unused.Stop();
    }

    /// <summary>Score posts printed by the server, waiting a little for any still on their way.</summary>
    static int Posts(int expected)
    {
        // Waits at most 50 × 20 ms = 1 s for the expected count. It reads without clearing, then
        // Printed clears so the next call counts only new posts.
        for (int i = 0; i < 50 && Regex.Matches(Play.output.ToString(), "/sc/score.jsp").Count < expected; i++) Thread.Sleep(20);
        return Regex.Matches(Play.Printed(), "/sc/score.jsp").Count;
    }

    [Fact]
    public void ResultsGameOverAndMenuEachPostTheScore()
    {
        ServerUp();
        Play.Start(Global._scene_gameplay, 1, 10);
        cls_gameplay_ctrl._instance.SendMessage("ChangeState", State_Game.NextLevel);
        Play.Run("wait 0.1");
        // The mark is the URL-escaped device identifier and the email is empty.
        Assert.Contains("request /sc/score.jsp?partner_id=1&game_id=422&score=40&name=Player&mark=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier) + "&email=\n", Play.output.ToString());
        Assert.Equal(1, Posts(1));
        cls_gameplay_ctrl._instance.SendMessage("ChangeState", State_Game.GameOver);
        Play.Run("wait 0.1", "tap btn_menu", "wait 0.1");
        Assert.Equal(2, Posts(2));
    }

    [Fact]
    public void NoPostForAScoreOfZero()
    {
        ServerUp();
        Play.Start(Global._scene_gameplay, 1);
        // The score stays at Start's default of 0.
        Play.Run("tap btn_pause", "tap btn_menu", "wait 0.1");
        Assert.Equal(0, Posts(0));
    }

    static string[] Rows(int column)
    {
        // Labels come three per row in order, so column 0 is the rank, 1 the name and 2 the score.
        return GameObject.Find("grid").GetComponentsInChildren<UILabel>().Where((l, i) => i % 3 == column).Select(l => l.text).ToArray();
    }

    [Fact]
    public void HighScoresShowThirtyRowsAPageAndPage()
    {
        ServerUp();
        Play.Start(Global._scene_highscore);
        Play.Run("wait 0.1");
        Assert.Equal(30, Rows(0).Length);
        Assert.Equal(new[] { "1", "P34", "1034" }, new[] { Rows(0)[0], Rows(1)[0], Rows(2)[0] });
        // Other tests add posts to the shared server, so the total is read from the screen instead
        // of assumed to be 34.
        int count = int.Parse(Object.FindObjectOfType<cls_hight_score>()._str_total);
        Play.Run("tap btn_down", "wait 0.1", "tap btn_down", "wait 0.1");
        Assert.Equal(count - 30, Rows(0).Length);
        Assert.Equal("31", Rows(0)[0]);
        Play.Run("tap btn_up", "wait 0.1");
        Assert.Equal("1", Rows(0)[0]);
    }

    [Fact]
    public void ServerDownShowsTheErrorAndReloadLoadsAgain()
    {
        ServerDown();
        Play.Start(Global._scene_highscore);
        Play.Run("wait 0.1");
        Assert.Equal("Internet connection problems! Please check again!", Play.Find<UILabel>("loading").text);
        Assert.Equal(1, GameObject.Find("btn_reload").transform.localScale.x);
        Assert.Empty(Rows(0));
        // The proxy is swapped before the reload, so the retry reaches the live server.
        ServerUp();
        Play.Run("tap btn_reload", "wait 0.1");
        Assert.Equal(30, Rows(0).Length);
        Assert.Equal("", Play.Find<UILabel>("loading").text);
        // Scale x 0 hides the reload button once rows load.
        Assert.Equal(0, GameObject.Find("btn_reload").transform.localScale.x);
    }

    [Fact]
    public void ListCameraFollowsItsMarkers()
    {
        // With the server down the list stays empty. The moved bottom_right marker must still set
        // the camera rect and size, checked to 3 decimal places.
        ServerDown();
        Play.Start(Global._scene_highscore);
        GameObject.Find("bottom_right").transform.localPosition = new Vector3(3, 0);
        Play.Run("wait 0.1");
        Camera list = Play.Find<Camera>("list_camera");
        Assert.Equal("(0.2, 0.5, 0.6, 0.25)", list.rect.ToString());
        Assert.Equal(0.75f, list.orthographicSize, 3);
    }
}
