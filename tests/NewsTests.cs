/*
 * Checks where news items and billboard textures come from. With a news server listening on a
 * local port, downloads fill NewsManager.NewsPod and raise the update badge. With nothing
 * listening, the default news and billboards are used. NewsServerPort sets the host override
 * before Game.Boot, so it must be created first and disposed last, which the using declarations
 * arrange. StepUntil polls the downloads frame by frame.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;
using static PanelTests;
using Object = UnityEngine.Object;

public class NewsTests
{
    /// <summary>
    /// Points the game's requests at a free local port through the WWW stand-in's host override;
    /// with started, the news server's stand-in (stubs/NewsServer) serves its files there.
    /// </summary>
    private sealed class NewsServerPort : IDisposable
    {
        /// <summary>
        /// This is read at construction so that Dispose can restore the previous value. Setting it
        /// back to null removes the variable.
        /// </summary>
        private readonly string hostBefore = Environment.GetEnvironmentVariable("UNITY_WWW_HOST_OVERRIDE");
        private readonly NewsServer server;

        public NewsServerPort(bool started)
        {
            // Binding to port 0 lets the OS pick a free port. The listener is stopped at once so
            // the server can bind that port, or, when none is started, so requests meet nothing
            // listening.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = started ? new NewsServer(port) : null;
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST_OVERRIDE", "127.0.0.1:" + port);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST_OVERRIDE", hostBefore);
            server?.Dispose();
        }
    }

    /// <summary>Steps frames while the downloads run, until the condition holds (10 s at most).</summary>
    private static void StepUntil(Func<bool> condition)
    {
        // The condition is checked before each step, so this returns at once if it already holds.
        // After 1000 tries it returns without failing and leaves the asserts to report.
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            Engine.Step();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void TheNewsFeedAndBillboardsComeFromTheNewsServer()
    {
        using var server = new NewsServerPort(started: true);
        Game.Boot();
        NewsManager news = Main.NewsManager;
        var badge = Main.UIManager.generalRoot.gameObject.GetComponentInChildren<NewsNotificationComponent>(true);
        // Waits until the pod exists and every news and billboard item has a texture.
        StepUntil(() => news.NewsPod != null && news.NewsPod.NewsDict.Values.Concat(news.NewsPod.BillboardDict.Values).All(n => n.texture2D != null));

        Assert.True(news.HasUpdateNews);
        Assert.True(badge.gameObject.activeSelf);
        // Sorting the keys makes the check independent of dictionary order.
        Assert.Equal(new[] { "billboard1", "billboard2" }, news.NewsPod.BillboardDict.Keys.OrderBy(k => k));
        var billboard = Object.Instantiate(Resources.Load<BillBoardController>("Prefabs/World/BillBoard"));
        // A billboard created after the download shows one of the downloaded billboard textures.
        StepUntil(() => Child<MeshRenderer>(billboard, "meshRender").material.mainTexture != null);
        Assert.Contains(Child<MeshRenderer>(billboard, "meshRender").material.mainTexture, news.NewsPod.BillboardDict.Values.Select(b => b.texture2D));

        Engine.Step();
        TabletMenuController tablet = Main.UIManager.generalRoot.tabletController;
        // Opening the News app clears the update flag, stores the last-check time in a Lua
        // variable and hides the badge. Its gallery lists two items and pages between 1/2 and 2/2.
        Child<Transform>(tablet, "panel/News").gameObject.SendMessage("OnClick");
        Engine.Step();

        Assert.False(news.HasUpdateNews);
        Assert.Equal("2026/01/02 10:00:00", DialogueLua.GetVariable("newsLastCheckDate").AsString);
        Assert.False(badge.gameObject.activeSelf);
        GalleryPanelController gallery = Child<GalleryPanelController>(tablet.newsPanelController, "galleryPanelController");
        Assert.Equal(new[] { "news1", "news2" }, gallery.GetComponentsInChildren<GalleryItemController>().Select(item => item.GalleryBean.title));
        Assert.Equal("1/2", Child<UILabel>(gallery, "container/amountLabel").text);
        Assert.True(Child<Transform>(gallery, "container").gameObject.activeSelf);
        gallery.transform.Find("container/rightButton").SendMessage("OnClick");
        Assert.Equal("2/2", Child<UILabel>(gallery, "container/amountLabel").text);
        gallery.transform.Find("container/leftButton").SendMessage("OnClick");
        Assert.Equal("1/2", Child<UILabel>(gallery, "container/amountLabel").text);
    }

    [Fact]
    public void WithoutTheNewsServerTheDefaultNewsAndBillboardsShow()
    {
        using var server = new NewsServerPort(started: false);
        Game.Boot();
        NewsManager news = Main.NewsManager;
        var badge = Main.UIManager.generalRoot.gameObject.GetComponentInChildren<NewsNotificationComponent>(true);
        // Only the pod is awaited; with nothing to download there are no textures to wait for.
        StepUntil(() => news.NewsPod != null);
        Engine.Step();

        // These keys are the defaults. The defaults do not count as an update, so the badge stays
        // hidden.
        Assert.Equal(new[] { "pcr1", "pcr2", "pcr3", "pcr4" }, news.NewsPod.NewsDict.Keys.OrderBy(k => k));
        Assert.False(news.HasUpdateNews);
        Assert.False(badge.gameObject.activeSelf);
        var billboard = Object.Instantiate(Resources.Load<BillBoardController>("Prefabs/World/BillBoard"));
        Engine.Step(2);
        // With nothing downloaded, the billboard takes a texture from defaultBillBoardList.
        Assert.Contains(Child<MeshRenderer>(billboard, "meshRender").material.mainTexture, news.defaultBillBoardList.Select(b => b.texture2D));
    }
}
