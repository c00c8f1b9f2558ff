/*
 * Drives the script through Host one frame at a time and checks what it recorded: browser methods,
 * natives, notifications, subtitles, created vehicles, money and globals. Each test starts from
 * Fresh, which resets the static WebSP state, runs the script's first frame and then sets site,
 * page and money. ClearRecord between phases limits each assertion to the frames after it. Buy
 * walks a vehicle purchase through, and Play runs the example in its own process for cases where
 * the globals' signature was never set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ELDAFEN_Mod;
using GTA;
using GTA.Native;
using GTA.UI;
using Xunit;

// The script's state is static: the tests run one at a time, and each starts from Fresh.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    // Legacy globals: the first character's wallet, and the owned entry of Legendary's page 3.
    private const int Wallet = 62238, Owned = 140155, OwnedByOthers = 2;
    /// <summary>
    /// Page-name prefixes that the tests pair with sites 10 and 12, prepended to page names in
    /// AssertPagesSent.
    /// </summary>
    private const string Legendary = "WWW_LEGENDARYMOTORSPORT_NET_S_", Warstock = "WWW_WARSTOCK_D_CACHE_D_AND_D_CARRY_COM_S_";

    /// <summary>
    /// A new script as the host creates it after one frame with no web site shown; WebSP with
    /// nothing unlocked or queued; the Legacy signature in the globals; the given money, held by
    /// the first character with the wallet global and an owned entry to match, or by a character
    /// that has no wallet slot; an empty record; the given site and page on screen.
    /// </summary>
    private static Host Fresh(int site, int page, int money = 0, bool firstCharacter = false)
    {
        // WebSP is static, so items unlocked and purchases queued by an earlier test would carry
        // over without this.
        foreach (ItemName item in Enum.GetValues(typeof(ItemName))) WebSP.LockItem(item);
        while (WebSP.TryDequeuePurchase(out _)) { }
        var host = new Host();
        Host.Show(0, 0);
        // Set before the first frame so the script sees the signature, and again after it so
        // anything that frame wrote is gone.
        Globals();
        host.Frame();
        Globals();
        Game.Player.Money = money;
        // With firstCharacter false the model is 0, a character with no wallet slot.
        Game.Player.Character.Model = new Model(firstCharacter ? 0xD7114C9 : 0);
        // Owned starts at OwnedByOthers (2), so tests can see the script set its own bit (2 | 1 =
        // 3) and later restore 2.
        if (firstCharacter) { GlobalVariable.Memory[Wallet] = money; GlobalVariable.Memory[Owned] = OwnedByOthers; }
        // Setup calls are cleared so assertions see only the frames that follow.
        Host.ClearRecord();
        Host.Show(site, page);
        return host;
    }

    private static void Globals()
    {
        // Cleared first so no global written by an earlier test remains.
        GlobalVariable.Memory.Clear();
        GlobalVariable.Memory[62237] = 3;
        GlobalVariable.Memory[140154] = 312;
        GlobalVariable.Memory[78661] = -1;
    }

    /// <summary>Shows the vehicle page with swatch 2 selected, then leaves it for result page 2.</summary>
    private static void Buy(Host host, int site = 10, int vehiclePage = 3)
    {
        Host.Show(site, vehiclePage);
        Host.Select(2);
        // Ten frames, 330 ms of game time, on the vehicle page with selection 2, then one frame on
        // result page 2.
        host.Frame(10);
        Host.Show(site, 2);
        host.Frame();
    }

    private static object[][] Sent(string method) =>
        Host.BrowserMethods().Where(m => m.Method == method).Select(m => m.Args.ToArray()).ToArray();

    /// <summary>
    /// The second argument of each SET_PRICES call for the given page.
    /// </summary>
    private static int[] Prices(int page) =>
        Sent("SET_PRICES").Where(a => (int)a[0] == page).Select(a => (int)a[1]).ToArray();

    /// <summary>Player.Money, the first character's wallet global and Legendary page 3's owned entry.</summary>
    private static (int, int, int) WalletAndOwned() =>
        (Game.Player.Money, GlobalVariable.Memory[Wallet], GlobalVariable.Memory[Owned]);

    /// <summary>
    /// Plays the steps through the example in a process of its own, where no probe has confirmed
    /// the globals yet, and returns what it printed.
    /// </summary>
    private static string Play(params string[] steps)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
            { RedirectStandardInput = true, RedirectStandardOutput = true };
        using var example = Process.Start(start);
        // Closing input ends the example's read loop, so it aborts and exits, and its output ends
        // with that abort record.
        example.StandardInput.Write(string.Join("\n", steps));
        example.StandardInput.Close();
        // Reading all output before WaitForExit keeps a full output pipe from blocking the child
        // process.
        string printed = example.StandardOutput.ReadToEnd();
        example.WaitForExit();
        return printed;
    }

    private static IEnumerable<object[]> Natives(Hash hash) => Function.Calls.Where(c => c.Hash == hash).Select(c => c.Args);

    /// <summary>
    /// Compares the whole sequence of GO_TO_WEBPAGE targets; with no pages given, it asserts that
    /// none were sent.
    /// </summary>
    private static void AssertPagesSent(params string[] pages) =>
        Assert.Equal(pages.Select(p => new object[] { p }), Sent("GO_TO_WEBPAGE"));

    [Fact]
    public void HomePageGetsThePriceOfEveryVehiclePage()
    {
        var host = Fresh(10, 1);
        host.Frame();
        var priced = Sent("SET_PRICES").Select(a => (int)a[0]).Distinct();
        // The set of priced pages must be exactly the site's page keys, in any order and with
        // repeats ignored.
        Assert.Equal(WebVehicleShops.Sites[10].IdToHash.Keys.OrderBy(p => p), priced.OrderBy(p => p));
        Assert.All(Prices(3), p => Assert.Equal(950000, p));
        Assert.Equal(new[] { new object[] { false } }, Sent("UPDATE_TEXT"));

        Host.ClearRecord();
        Host.Show(11, 1);
        host.Frame();
        // Checked first because Assert.All passes on an empty list.
        Assert.NotEmpty(Prices(3));
        Assert.All(Prices(3), p => Assert.Equal(1000000, p));
    }

    [Fact]
    public void LeavingAVehiclePageForAResultPageBuysAndSpawnsTheVehicle()
    {
        var host = Fresh(10, 1, 2000000);
        Buy(host);
        AssertPagesSent(Legendary + "PURCHASE_D_SUCCESS");
        var vehicle = Assert.Single(World.Created);
        Assert.Equal(758895617, vehicle.Model.Hash);
        Assert.Equal((-832.588f, 165.8901f, 68.11966f), (vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z));
        Assert.Equal(new object[] { vehicle, 126, 126 }, Natives(Hash.SET_VEHICLE_COLOURS).Single());
        // After 80 more frames the charge shows: 2,000,000 − 950,000 = 1,050,000.
        host.Frame(80);
        Assert.Equal(1050000, Game.Player.Money);
    }

    [Fact]
    public void AWalletShortOfThePriceBuysNothing()
    {
        var host = Fresh(10, 1, 500000);
        Buy(host);
        AssertPagesSent(Legendary + "PURCHASE_D_FAILED");
        Assert.Equal(new[] { "~r~Insufficient funds. You need $950,000." }, Notification.Shown);
        Assert.Empty(World.Created);
        host.Frame(80);
        Assert.Equal(500000, Game.Player.Money);
    }

    [Fact]
    public void AFreeGarageSlotTakesTheVehicleInsteadOfASpawn()
    {
        string dir = Path.Combine("scripts", "GTAO_VinewoodClubGarage", "Garage_1");
        Directory.CreateDirectory(dir);
        // Slot1 holds a real hash and is taken; Slot2 and Slot3 hold -1 and are free, with extra
        // keys such as Plate that the rewrite must keep.
        string[] taken = { "VehicleHash = 123", "PrimaryColor = 1" };
        string[] free = { "[Vehicle]", "VehicleHash=-1", "VehicleNameHash = 0", "LiveryId = -1", "PrimaryColor = 1", "PearlCent = 1", "Plate = KEEP" };
        File.WriteAllLines(Path.Combine(dir, "Slot1.ini"), taken);
        File.WriteAllLines(Path.Combine(dir, "Slot2.ini"), free);
        File.WriteAllLines(Path.Combine(dir, "Slot3.ini"), free);
        // The finally removes the whole scripts folder, even when an assertion fails.
        try
        {
            var host = Fresh(10, 1, 2000000);
            Buy(host);
            Assert.Equal(taken, File.ReadAllLines(Path.Combine(dir, "Slot1.ini")));
            // The first free slot gets the model in both hash keys, colour 126 from swatch 2 and
            // PearlCent 0, written with " = " spacing, while LiveryId and Plate are kept.
            Assert.Equal(new[] { "[Vehicle]", "VehicleHash = 758895617", "VehicleNameHash = 758895617", "LiveryId = -1", "PrimaryColor = 126", "PearlCent = 0", "Plate = KEEP" },
                         File.ReadAllLines(Path.Combine(dir, "Slot2.ini")));
            Assert.Empty(World.Created);
            Assert.Equal(new[] { "~g~Delivered to the garage:~s~ Garage_1, слот 2" }, Notification.Shown);

            // Southern San Andreas page 179 sells the livery model 345756458.
            host = Fresh(16, 1, 2000000);
            Buy(host, 16, 179);
            // Slot2 is now taken, so this purchase lands in Slot3 with LiveryId 2, and
            // PrimaryColor and PearlCent keep their 1.
            Assert.Equal(new[] { "[Vehicle]", "VehicleHash = 345756458", "VehicleNameHash = 345756458", "LiveryId = 2", "PrimaryColor = 1", "PearlCent = 1", "Plate = KEEP" },
                         File.ReadAllLines(Path.Combine(dir, "Slot3.ini")));
        }
        finally { Directory.Delete("scripts", true); }
    }

    [Fact]
    public void AVehiclePageHidesTheWalletAndBlocksOwnership()
    {
        var host = Fresh(10, 3, 2000000, firstCharacter: true);
        host.Frame();
        // On a vehicle page, money and wallet read 0 and Owned gains bit 1: 2 | 1 = 3.
        Assert.Equal((0, 0, OwnedByOthers | 1), WalletAndOwned());
        Host.Show(10, 1);
        host.Frame();
        // Back on the home page, both amounts return and Owned is 2 again.
        Assert.Equal((2000000, 2000000, OwnedByOthers), WalletAndOwned());

        Buy(host);
        Assert.NotEmpty(World.Created);
        host.Frame(80);
        // After the purchase, both read 2,000,000 − 950,000, and Owned stays 2.
        Assert.Equal((1050000, 1050000, OwnedByOthers), WalletAndOwned());
    }

    [Fact]
    public void AnUnlockedSpecialVehicleIsSoldOnReachingItsSuccessPage()
    {
        var reports = new List<(SpecialPurchase, SpecialPurchase)>();
        // Pairs each reported purchase with LastPurchase at that moment, to check that it is
        // already set when the event is raised.
        Action<SpecialPurchase> listener = p => reports.Add((p, WebSP.LastPurchase));
        WebSP.PurchaseCompleted += listener;
        try
        {
            var host = Fresh(12, 1, 4000000);
            Function.Answers[Host.SelectionFlagsNative] = 0x1110; // all three sections
            WebSP.UnlockItem(ItemName.MOC);
            host.Frame();
            Host.Show(12, 61);
            host.Frame();
            // With flags 0x1110 the MOC costs 3,175,000: 4,000,000 − 3,175,000 = 825,000.
            Assert.Equal(825000, Game.Player.Money);
            var (bought, last) = Assert.Single(reports);
            Assert.Same(bought, last);
            Assert.Equal((ItemName.MOC, 3175000), (bought.Item, bought.Total));
            Assert.True(WebSP.TryDequeuePurchase(out var queued));
            Assert.Same(bought, queued);
            Assert.False(WebSP.TryDequeuePurchase(out _));

            // A second visit with 825,000, which is short of 3,175,000: the fail page is sent, one
            // subtitle warns, and no money is taken.
            Host.Show(12, 1);
            host.Frame();
            Host.ClearRecord();
            Host.Show(12, 61);
            host.Frame();
            AssertPagesSent(Warstock + "TRUCK_D_PURCHASE_FAIL");
            Assert.Contains("Insufficient funds", Assert.Single(Screen.Subtitles));
            Assert.Equal(825000, Game.Player.Money);

            // Once locked, the MOC is not sold even with enough money, and no new report is
            // raised.
            WebSP.LockItem(ItemName.MOC);
            Game.Player.Money = 4000000;
            Host.Show(12, 1);
            host.Frame();
            Host.Show(12, 61);
            host.Frame();
            Assert.Equal(4000000, Game.Player.Money);
            Assert.Single(reports);
        }
        finally { WebSP.PurchaseCompleted -= listener; }

        // Without the signature in the globals, the charge leaves the guessed wallet global alone.
        string run = Play("model D7114C9", "global 62238 777", "money 5000000", "unlock MOC", "site 12", "page 1", "frames 1", "page 61", "frames 1");
        // No flags were set in that process, so the answer reads 0 and the charge is 5,000,000 −
        // 3,775,000 = 1,225,000, the price without the 0x1110 options.
        Assert.Contains("money 5,000,000 -> 3,775,000", run);
        Assert.DoesNotContain("global 62238", run);
    }

    /// <summary>
    /// Each row gives the success page, the selection flags and the total charged from 10,000,000.
    /// </summary>
    [Theory]
    [InlineData(89, 0b011, 5005000)]    // Avenger with turret and vehicle workshop
    [InlineData(109, 0x1E00, 3710000)]  // Terrorbyte with every station and the workshop
    [InlineData(146, 0xFFFF, 9215000)]  // Kosatka with every option
    public void ASpecialVehicleCostsItsBasePlusEachOption(int successPage, int flags, int total)
    {
        var host = Fresh(12, 1, 10000000);
        WebSP.UnlockAll();
        Function.Answers[Host.SelectionFlagsNative] = flags;
        host.Frame();
        Host.Show(12, successPage);
        host.Frame();
        Assert.Equal(10000000 - total, Game.Player.Money);
    }

    [Fact]
    public void LockedPagesBounceAtMostOnceEvery500Ms()
    {
        // Game.Labels is static and Fresh does not clear it, so this label stays for later tests.
        Game.Labels["MBA_UNDER_CONST"] = "Under construction";
        var host = Fresh(12, 1);
        host.Frame();
        Host.Show(12, 140);
        Host.ClearRecord();
        // Fresh locked every item, so page 140 is expected to bounce.
        host.Frame();
        Assert.Equal(new[] { "~y~Kosatka:~s~ Under construction" }, Screen.Subtitles);
        Assert.Single(Sent("GO_BACK"));
        Host.ClearRecord();
        // The next frame comes only 33 ms later, too soon for another GO_BACK.
        host.Frame();
        Assert.Empty(Sent("GO_BACK"));
        host.Frame(15); // 528 ms after the first bounce
        // 16 frames of 33 ms since the first bounce pass 500 ms, so one more GO_BACK follows.
        Assert.Single(Sent("GO_BACK"));

        host = Fresh(29, 1);
        host.Frame();
        // Pages 2 to 14: pages 11 and 13 must send nothing, and every other page is sent back to
        // PAGE1.
        foreach (int page in Enumerable.Range(2, 13))
        {
            Host.Show(29, page);
            Host.ClearRecord();
            host.Frame();
            if (page == 11 || page == 13) Assert.Empty(Sent("GO_TO_WEBPAGE"));
            else AssertPagesSent("WWW_ARENAWAR_TV_S_PAGE1");
        }
        WebSP.UnlockItem(ItemName.ArenaWorkshop);
        Host.Show(29, 2);
        Host.ClearRecord();
        host.Frame();
        Assert.Empty(Sent("GO_TO_WEBPAGE"));
    }

    [Fact]
    public void WebSPKeepsTheNewest64PurchasesAndSurvivesAThrowingListener()
    {
        var host = Fresh(12, 1, int.MaxValue);
        WebSP.UnlockAll();
        // UnlockAll is expected to unlock every item except the last one.
        Assert.Equal(new[] { true, true, true, true, false },
                     Enum.GetValues<ItemName>().Select(WebSP.IsUnlocked));
        // Every purchase throws inside this listener, yet LastPurchase must still update and the
        // purchase must still queue.
        Action<SpecialPurchase> thrower = _ => throw new InvalidOperationException();
        WebSP.PurchaseCompleted += thrower;
        try
        {
            for (int i = 1; i <= 65; i++)
            {
                // Using i as the flags tags each purchase, so the queue's order can be read back.
                Function.Answers[Host.SelectionFlagsNative] = i;
                Host.Show(12, 1);
                host.Frame();
                Host.Show(12, 61);
                host.Frame();
                Assert.Equal(i, WebSP.LastPurchase.SelectionFlags);
            }
        }
        finally { WebSP.PurchaseCompleted -= thrower; }
        var queued = new List<int>();
        while (WebSP.TryDequeuePurchase(out var p)) queued.Add(p.SelectionFlags);
        // 65 purchases into a 64-entry queue: the first (flags 1) is dropped, leaving 2 through
        // 65, oldest first.
        Assert.Equal(Enumerable.Range(2, 64), queued);
    }

    [Fact]
    public void AbortRestoresTheWalletOwnershipAndAfterAPurchaseTheHud()
    {
        var host = Fresh(10, 3, 2000000, firstCharacter: true);
        host.Frame();
        // An abort while the first character is on a vehicle page restores wallet and Owned, and
        // with no purchase it leaves the HUD alone.
        host.Abort();
        Assert.Equal((2000000, 2000000, OwnedByOthers), WalletAndOwned());
        Assert.Empty(Natives(Hash.DISPLAY_HUD));

        host = Fresh(10, 1, 2000000);
        Buy(host);
        // Cleared so that only the calls made by the abort remain.
        Host.ClearRecord();
        host.Abort();
        Assert.Equal(new object[] { true }, Natives(Hash.DISPLAY_HUD).Single());
        Assert.Equal(new object[] { true }, Natives(Hash.DISPLAY_RADAR).Single());
        Assert.Equal(new object[] { Game.Player, true, 0 }, Natives(Hash.SET_PLAYER_CONTROL).Single());

        // Without the signature in the globals, frames off any site and the abort leave the guessed timer global alone.
        Assert.DoesNotContain("global 78661", Play("global 78661 5", "frames 2", "abort"));
    }

    [Fact]
    public void TheResultPageIsResentUntilAVehiclePageOrHomeEndsTheWindow()
    {
        var host = Fresh(10, 1, 2000000, firstCharacter: true);
        Buy(host);
        Host.ClearRecord();
        // Twelve frames on the result page resend its name twice, while money reads 0 because the
        // wallet stays hidden.
        host.Frame(12);
        AssertPagesSent(Legendary + "PURCHASE_D_SUCCESS", Legendary + "PURCHASE_D_SUCCESS");
        Assert.Equal(0, Game.Player.Money);
        Host.ClearRecord();
        Host.Show(10, 12);
        host.Frame();
        AssertPagesSent(Legendary + "PURCHASE_D_SUCCESS");

        Host.Show(10, 1);
        host.Frame();
        // Going home ends the window, and money and wallet alike show 2,000,000 − 950,000.
        Assert.Equal((1050000, 1050000), (Game.Player.Money, GlobalVariable.Memory[Wallet]));
        Host.ClearRecord();
        Host.Show(10, 12);
        host.Frame(12);
        // With the window over, page 12 sends nothing in 12 frames.
        Assert.Empty(Sent("GO_TO_WEBPAGE"));
    }

    [Fact]
    public void ASelectionOutside0To31KeepsTheSwatchAndANewVehiclePageClearsIt()
    {
        var host = Fresh(10, 3, 10000000);
        Host.Select(2);
        host.Frame(10);
        // 40 is outside 0 to 31, so the swatch stays 2 and the spawn gets colour 126.
        Host.Select(40);
        host.Frame(10);
        Host.Show(10, 2);
        host.Frame();
        Assert.Equal(126, Natives(Hash.SET_VEHICLE_COLOURS).Single()[1]);

        Host.Show(10, 1);
        host.Frame();
        Host.ClearRecord();
        // The selection answer still reads 40; a new visit clears swatch 2, so the spawn gets no
        // colour call.
        Host.Show(10, 3);
        host.Frame(10);
        Host.Show(10, 2);
        host.Frame();
        Assert.Single(World.Created);
        Assert.Empty(Natives(Hash.SET_VEHICLE_COLOURS));
    }

    [Fact]
    public void UnlockingASpecialVehicleTellsWarstockAndReloadsItsHomePage()
    {
        var host = Fresh(12, 1);
        host.Frame(13);
        Host.ClearRecord();
        WebSP.UnlockItem(ItemName.Avenger);
        // The unlock shows on the next frame: four SET_DATA_SLOT rows and a reload of PAGE1.
        host.Frame();
        Assert.Equal(new[]
        {
            new object[] { 0, -1, -1, -1, -1, -1, true },
            new object[] { 1, -1, -1, -1, -1, false },
            new object[] { 2, -1, -1, -1, -1, -1, -1, true },
            new object[] { 3, -1, -1, -1, -1, -1, -1, -1, true },
        }, Sent("SET_DATA_SLOT"));
        AssertPagesSent(Warstock + "PAGE1");

        Host.ClearRecord();
        // Unlocking the Avenger again sends no reload.
        WebSP.UnlockItem(ItemName.Avenger);
        host.Frame();
        Assert.Empty(Sent("GO_TO_WEBPAGE"));
    }

    [Fact]
    public void AWarningIsShownOnceHoweverManyFramesRepeatIt()
    {
        var host = Fresh(10, 3, 777000, firstCharacter: true);
        // The wallet global disagrees with the 777,000 held in money.
        GlobalVariable.Memory[Wallet] = 5;
        host.Frame(20);
        Assert.Single(Notification.Shown, n => n.Contains("кошелёк не спрятан"));
    }
}
