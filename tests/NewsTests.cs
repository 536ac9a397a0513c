using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class NewsTests
{
    /// <summary>
    /// The news server, on a free local port: answers each path it holds, 404 otherwise. The
    /// game's requests reach it through the WWW stand-in's host override.
    /// </summary>
    private sealed class NewsServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, byte[]> files;
        private readonly string hostBefore = Environment.GetEnvironmentVariable("UNITY_WWW_HOST_OVERRIDE");

        public NewsServer(Dictionary<string, byte[]> files)
        {
            this.files = files;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task.Run(Serve);
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST_OVERRIDE", "127.0.0.1:" + port);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                bool found = files.TryGetValue(context.Request.Url.AbsolutePath, out byte[] body);
                context.Response.StatusCode = found ? 200 : 404;
                if (found)
                {
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST_OVERRIDE", hostBefore);
            listener.Close();
        }
    }

    /// <summary>A PNG header of the given size: what the texture reads from a download.</summary>
    private static byte[] Png(int width, int height)
    {
        var data = new byte[24];
        new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(data, 0);
        BitConverter.GetBytes(IPAddress.HostToNetworkOrder(width)).CopyTo(data, 16);
        BitConverter.GetBytes(IPAddress.HostToNetworkOrder(height)).CopyTo(data, 20);
        return data;
    }

    /// <summary>Steps frames while the downloads run, until the condition holds (10 s at most).</summary>
    private static void StepUntil(Func<bool> condition)
    {
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            Engine.Step();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void TheNewsFeedAndBillboardsComeFromTheNewsServer()
    {
        const string feed = "{\"updateDateStr\": \"2026/01/02 10:00:00\", " +
            "\"news\": [{\"title\": \"n1\", \"index\": 0, \"imageUrlTH\": \"https://cdn.example/news/n1_th.png\", \"imageUrlEN\": \"https://cdn.example/news/n1_en.png\"}, " +
            "{\"title\": \"n2\", \"index\": 1, \"imageUrlTH\": \"https://cdn.example/news/n2_th.png\", \"imageUrlEN\": \"https://cdn.example/news/n2_en.png\"}], " +
            "\"billboard\": [{\"title\": \"b1\", \"index\": 0, \"imageUrlTH\": \"https://cdn.example/board/b1_th.png\", \"imageUrlEN\": \"https://cdn.example/board/b1_en.png\"}]}";
        // A new player reads the news in the device's language, English here.
        using var server = new NewsServer(new Dictionary<string, byte[]>
        {
            ["/data/news_v2.json"] = System.Text.Encoding.UTF8.GetBytes(feed),
            ["/news/n1_en.png"] = Png(4, 3),
            ["/news/n2_en.png"] = Png(6, 5),
            ["/board/b1_en.png"] = Png(8, 2),
        });
        Game.Boot();
        NewsManager news = Main.NewsManager;
        var badge = Object.Instantiate(Resources.Load<NewsNotificationComponent>("Prefabs/UI/NewsBadge"));
        StepUntil(() => news.NewsPod != null && news.NewsPod.NewsDict.Values.All(n => n.texture2D != null)
            && news.NewsPod.BillboardDict.Values.All(n => n.texture2D != null));

        Assert.True(news.HasUpdateNews);
        Assert.True(badge.gameObject.activeSelf);
        Assert.Equal(8, news.NewsPod.BillboardDict["b1"].texture2D.width);
        Assert.Equal(6, news.NewsPod.NewsDict["n2"].texture2D.width);
        var billboard = Object.Instantiate(Resources.Load<BillBoardController>("Prefabs/World/BillBoard"));
        StepUntil(() => Child<MeshRenderer>(billboard, "meshRender").material.mainTexture != null);
        Assert.Same(news.NewsPod.BillboardDict["b1"].texture2D, Child<MeshRenderer>(billboard, "meshRender").material.mainTexture);

        Engine.Step();
        TabletMenuController tablet = Main.UIManager.generalRoot.tabletController;
        tablet.OpenPanel(TabletButtonType.News);
        Engine.Step();

        Assert.False(news.HasUpdateNews);
        Assert.Equal("2026/01/02 10:00:00", DialogueLua.GetVariable("newsLastCheckDate").AsString);
        Assert.False(Child<Transform>(tablet.newsPanelController, "notificationGameObject").gameObject.activeSelf);
        GalleryPanelController gallery = Child<GalleryPanelController>(tablet.newsPanelController, "galleryPanelController");
        Assert.Equal("1/2", Child<UILabel>(gallery, "amountLabel").text);
        Assert.True(Child<Transform>(gallery, "container").gameObject.activeSelf);
    }

    [Fact]
    public void WithoutTheNewsServerTheDefaultNewsAndBillboardsShow()
    {
        using var server = new NewsServer(new Dictionary<string, byte[]>());
        Game.Boot();
        NewsManager news = Main.NewsManager;
        var badge = Object.Instantiate(Resources.Load<NewsNotificationComponent>("Prefabs/UI/NewsBadge"));
        StepUntil(() => news.NewsPod != null);
        Engine.Step();

        Assert.Equal(new[] { "pcr1", "pcr2", "pcr3", "pcr4" }, news.NewsPod.NewsDict.Keys.OrderBy(k => k));
        Assert.False(news.HasUpdateNews);
        Assert.False(badge.gameObject.activeSelf);
        var billboard = Object.Instantiate(Resources.Load<BillBoardController>("Prefabs/World/BillBoard"));
        Engine.Step(2);
        Assert.Contains(Child<MeshRenderer>(billboard, "meshRender").material.mainTexture, news.defaultBillBoardList.Select(b => b.texture2D));
    }

    private static T Child<T>(Component parent, string path) where T : Component
    {
        return parent.transform.Find(path).GetComponent<T>();
    }
}
