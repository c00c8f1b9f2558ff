using System;
using System.Linq;
using ELDAFEN_Mod;
using GTA;
using GTA.Native;
using Xunit;

// The script's state is static: the tests run one at a time, and each starts from Fresh.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    /// <summary>
    /// A new script as the host creates it, one frame with no web site shown, WebSP with nothing
    /// unlocked or queued, the Legacy signature in the globals, and an empty record.
    /// </summary>
    private static Host Fresh(int site, int page)
    {
        foreach (ItemName item in Enum.GetValues(typeof(ItemName))) WebSP.LockItem(item);
        while (WebSP.TryDequeuePurchase(out _)) { }
        GlobalVariable.Memory.Clear();
        GlobalVariable.Memory[62237] = 3;
        GlobalVariable.Memory[140154] = 312;
        Game.Player.Money = 0;
        Game.Player.Character.Model = new Model(0);
        var host = new Host();
        Host.Show(0, 0);
        host.Frame();
        Host.ClearRecord();
        Host.Show(site, page);
        return host;
    }

    private static int[] Prices(int page) =>
        Host.BrowserMethods().Where(m => m.Method == "SET_PRICES" && (int)m.Args[0] == page).Select(m => (int)m.Args[1]).ToArray();

    [Fact]
    public void HomePageGetsThePriceOfEveryVehiclePage()
    {
        var host = Fresh(10, 1);
        host.Frame();
        var priced = Host.BrowserMethods().Where(m => m.Method == "SET_PRICES").Select(m => (int)m.Args[0]).Distinct();
        Assert.Equal(WebVehicleShops.Sites[10].IdToHash.Keys.OrderBy(p => p), priced.OrderBy(p => p));
        Assert.All(Prices(3), p => Assert.Equal(950000, p));
        Assert.Equal(new object[] { false }, Host.BrowserMethods().Single(m => m.Method == "UPDATE_TEXT").Args);

        Host.ClearRecord();
        Host.Show(11, 1);
        host.Frame();
        Assert.NotEmpty(Prices(3));
        Assert.All(Prices(3), p => Assert.Equal(1000000, p));
    }

    private static object[][] Sent(string method) =>
        Host.BrowserMethods().Where(m => m.Method == method).Select(m => m.Args.ToArray()).ToArray();

    [Fact]
    public void UnlockingASpecialVehicleTellsWarstockAndReloadsItsHomePage()
    {
        var host = Fresh(12, 1);
        host.Frame(13);
        Host.ClearRecord();
        WebSP.UnlockItem(ItemName.Avenger);
        host.Frame();
        Assert.Equal(new[]
        {
            new object[] { 0, -1, -1, -1, -1, -1, true },
            new object[] { 1, -1, -1, -1, -1, false },
            new object[] { 2, -1, -1, -1, -1, -1, -1, true },
            new object[] { 3, -1, -1, -1, -1, -1, -1, -1, true },
        }, Sent("SET_DATA_SLOT"));
        Assert.Equal(new[] { new object[] { "WWW_WARSTOCK_D_CACHE_D_AND_D_CARRY_COM_S_PAGE1" } }, Sent("GO_TO_WEBPAGE"));

        Host.ClearRecord();
        WebSP.UnlockItem(ItemName.Avenger);
        host.Frame();
        Assert.Empty(Sent("GO_TO_WEBPAGE"));
    }

    [Fact]
    public void AWarningIsShownOnceHoweverManyFramesRepeatIt()
    {
        var host = Fresh(10, 3);
        Game.Player.Character.Model = new Model(0xD7114C9);
        Game.Player.Money = 777000;
        GlobalVariable.Memory[62238] = 5;
        host.Frame(20);
        Assert.Single(GTA.UI.Notification.Shown, n => n.Contains("кошелёк не спрятан"));
    }
}
