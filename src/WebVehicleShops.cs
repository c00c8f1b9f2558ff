/*
 * Runs once per frame to follow the in-game web browser's current site and page, and treats
 * leaving a vehicle page for any page other than home as buying that vehicle. The price comes from
 * PriceByHash, or FallbackPrice when the hash is missing. The vehicle then goes to a free garage
 * slot file, or is spawned at a spot chosen by site or player model. While a vehicle page is
 * shown, the wallet is hidden through a script global and Player.Money, and the current
 * character's bit is set in an owned-array element. After a purchase, a short fix window pins the
 * wallet to its target value and keeps re-sending the browser to the success or fail page. Global
 * indexes depend on the game edition, chosen by probing array lengths, and the first failing
 * global access turns all later global reads and writes off. Update feeds prices and lock slots
 * into the browser's scaleform movie and bounces away from locked pages; FinalizeOnAbort undoes
 * hidden money and ownership changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using ELDAFEN_Mod;
using GTA;
using GTA.Math;
using GTA.Native;
using GTA.UI;

public static class WebVehicleShops
{
  /// <summary>
  /// Unknown until EnsureEdition decides; Legacy and Enhanced pick LegacyGlobals or EnhancedGlobals
  /// as the global index set.
  /// </summary>
  private enum GameEdition
  {
    Unknown,
    Legacy,
    Enhanced
  }

  /// <summary>
  /// Base indexes of three script globals for one edition. For the two arrays, the base element
  /// holds the array length (ProbeSet checks it), and element n sits at base + 1 + n.
  /// </summary>
  private struct GlobalSet
  {
    public int PendingNavTimer;
    public int SpWalletArray;
    public int OwnedArray;
  }

  /// <summary>
  /// Page id treated as home: arriving there ends any fix window, undoes hiding and ownership, and
  /// re-runs FeedAll. Leaving a vehicle page for it never counts as a purchase.
  /// </summary>
  public const int HomePageId = 1;
  public const int WarstockWebsiteId = 12;
  public const int ArenaWebsiteId = 29;
  public const int BennysWebsiteId = 26;
  public const int ElitasWebsiteId = 11;
  public const int PandMWebsiteId = 15;
  /// <summary>
  /// Returned by GetPrice for any model hash not in PriceByHash, so it is both the displayed and
  /// the charged price for such vehicles.
  /// </summary>
  private const int FallbackPrice = 1000000;
  /// <summary>
  /// PollColour starts a new GET_CURRENT_SELECTION call on every 8th call when no return value is
  /// pending.
  /// </summary>
  private const int PollEvery = 8;
  private const float SpawnForward = 6f;
  private const bool LogPages = false;


  /// <summary>
  /// Fix window length; TryPurchase restarts it after a delivery, so the window is counted from
  /// delivery, and Update finalizes the window once GameTime passes it.
  /// </summary>
  private const int CorrectionWindowMs = 2500;
  /// <summary>
  /// Component id passed to HIDE_HUD_COMPONENT_THIS_FRAME by HideCashThisFrame.
  /// </summary>
  private const int HudCashComponent = 3;
  private const int CashHideTailMs = 5000;
  /// <summary>
  /// Number of further page changes during a fix window on which Update sends the browser back to
  /// _assertPage.
  /// </summary>
  private const int MaxReasserts = 6;
  /// <summary>
  /// While a fix window is open and the browser sits on neither a vehicle page nor home,
  /// _assertPage is reloaded on every 6th Update frame.
  /// </summary>
  private const int AssertEvery = 6;
  /// <summary>
  /// Expected array lengths stored at the array bases; ProbeSet matches an edition only when both
  /// agree, and OwnedArrayLen also bounds the index BlockOwnership may touch.
  /// </summary>
  private const int SpWalletArrayLen = 3;
  private const int OwnedArrayLen = 312;
  /// <summary>
  /// Upper limit on how long MaintainFixWindow keeps writing 0 after OpenFixWindow before it
  /// switches to the target amount.
  /// </summary>
  private const int HoldZeroTimeoutMs = 1200;
  /// <summary>
  /// Number of consecutive frames on which prices (and, on Warstock, special slots) are re-sent
  /// after a site or page change.
  /// </summary>
  private const int FeedBurstFrames = 12;

  /// <summary>
  /// Price parts that BuildSpecialPurchase adds up: each vehicle's base price plus one amount per
  /// option selected.
  /// </summary>
  private const int MocBase = 1225000;
  private const int MocSection = 650000;
  private const int AvBase = 3450000;
  private const int AvTurret = 800000;
  private const int AvVehShop = 755000;
  private const int AvWeaShop = 815000;
  private const int AvTerminal = 1650000;
  private const int TbBase = 1375000;
  private const int TbMissile = 780000;
  private const int TbDrone = 815000;
  private const int TbWeapon = 245000;
  private const int TbWorkshop = 495000;
  private const int KosBase = 2200000;
  private const int KosSonar = 1200000;
  private const int KosMissiles = 1900000;
  private const int KosWeaShop = 350000;
  private const int KosHeli = 1815000;
  private const int KosMiniSub = 1750000;

  /// <summary>
  /// Set once FeedAll has run on the home page; cleared on entering a configured site or returning
  /// home.
  /// </summary>
  private static bool _fed;
  /// <summary>
  /// Frames left in the current price re-send burst.
  /// </summary>
  private static int _feedBurst;
  /// <summary>
  /// Set once a vehicle page has had its one-time price feed and GO_BACK/GO_FORWARD pair; cleared
  /// on each page change to a vehicle page.
  /// </summary>
  private static bool _fedVeh;
  /// <summary>
  /// GameTime until which Update hides HUD cash each frame; WriteWallet pushes it forward on every
  /// write.
  /// </summary>
  private static int _hideCashUntil;

  /// <summary>
  /// Index set probed first by EnsureEdition.
  /// </summary>
  private static readonly GlobalSet LegacyGlobals = new GlobalSet
  {
    PendingNavTimer = 78661,
    SpWalletArray = 62237,
    OwnedArray = 140154
  };

  /// <summary>
  /// Index set probed when LegacyGlobals does not match.
  /// </summary>
  private static readonly GlobalSet EnhancedGlobals = new GlobalSet
  {
    PendingNavTimer = 78678,
    SpWalletArray = 62254,
    OwnedArray = 140181
  };

  /// <summary>
  /// Starts Unknown with the Legacy set, so the properties return usable indexes before any probe.
  /// </summary>
  private static GameEdition _edition = GameEdition.Unknown;
  private static GlobalSet _g = LegacyGlobals;
  /// <summary>
  /// True once a probe matched; from then on EnsureEdition returns at once and the edition is fixed
  /// for the session.
  /// </summary>
  private static bool _editionByProbe;

  /// <summary>
  /// Each property calls EnsureEdition first, so every global access uses the latest edition
  /// decision.
  /// </summary>
  private static int GlobalPendingNavTimer
  {
    get { EnsureEdition(); return _g.PendingNavTimer; }
  }
  private static int GlobalSpWalletArray
  {
    get { EnsureEdition(); return _g.SpWalletArray; }
  }
  private static int GlobalOwnedArray
  {
    get { EnsureEdition(); return _g.OwnedArray; }
  }
  /// <summary>
  /// Probes LegacyGlobals, then EnhancedGlobals, by their array-length signatures. With no match it
  /// guesses from the process name, but only while still Unknown. It leaves _editionByProbe false,
  /// so every later call probes again until one set matches. It does nothing once a probe has
  /// matched or global access has failed.
  /// </summary>
  private static void EnsureEdition()
  {
    if (_editionByProbe || _globalsUnavailable) return;
    if (ProbeSet(LegacyGlobals))
    {
      _edition = GameEdition.Legacy;
      _editionByProbe = true;
    }
    else if (ProbeSet(EnhancedGlobals))
    {
      _edition = GameEdition.Enhanced;
      _editionByProbe = true;
    }
    else if (_edition == GameEdition.Unknown)
    {
      _edition = IsEnhancedProcess() ? GameEdition.Enhanced : GameEdition.Legacy;
    }
    // Reassigned on every unconfirmed call, so a probe that matches later switches the index set
    // even after a guess.
    _g = _edition == GameEdition.Enhanced ? EnhancedGlobals : LegacyGlobals;
    // Runs on every confirmed call but shows once, because DiagOnce keeps each distinct message to
    // one display.
    if (_editionByProbe) DiagOnce(string.Format("~b~guard: издание {0} (по подписи глобалов)", _edition));
  }

  /// <summary>
  /// A set matches only when both bases read exactly 3 and 312. A failed read returns -1, which
  /// never matches, and also sets _globalsUnavailable, which stops further probing.
  /// </summary>
  private static bool ProbeSet(GlobalSet s)
  {
    return ReadGlobalInt(s.SpWalletArray, -1) == SpWalletArrayLen
      && ReadGlobalInt(s.OwnedArray, -1) == OwnedArrayLen;
  }

  /// <summary>
  /// Case-insensitive substring test on the current process name; any exception while querying the
  /// process counts as not Enhanced, so the guess falls back to Legacy.
  /// </summary>
  private static bool IsEnhancedProcess()
  {
    try
    {
      var name = Process.GetCurrentProcess().ProcessName;
      return name.IndexOf("enhanced", StringComparison.OrdinalIgnoreCase) >= 0;
    }
    catch { return false; }
  }

  /// <summary>
  /// Calls a raw-hash native with idx and returns its int; BuildSpecialPurchase unpacks the result
  /// as packed option fields, reading 17 for the MOC and 18 for the rest.
  /// </summary>
  private static int ReadSelectionFlags(int idx)
  {
    return Function.Call<int>((Hash)0xE3B05614DCE1D014, idx);
  }

  /// <summary>
  /// Extracts width bits starting at bit at. Example: v = 0x3A5, at 4, width 4 gives (0x3A5
  /// &gt;&gt; 4) = 0x3A, masked with 0xF to 0xA = 10.
  /// </summary>
  private static int Bits(int v, int at, int width)
  {
    return (v >> at) & ((1 << width) - 1);
  }

  /// <summary>
  /// Unpacks one packed flags value into named fields and prices the result; only the option fields
  /// change the total, never cab, colour, tint, decal, interior or flag. Example for the MOC: f =
  /// 0x110 gives Section1 1, Section2 1, Section3 0, so 1,225,000 + 2 × 650,000 = 2,525,000. The
  /// default branch serves any key other than the three named; from the shown callers that is only
  /// the Kosatka.
  /// </summary>
  private static SpecialPurchase BuildSpecialPurchase(ItemName key)
  {
    var m = new Dictionary<string, int>();
    int f, total;
    switch (key)
    {
      case ItemName.MOC:
        f = ReadSelectionFlags(17);
        m["Cab"] = Bits(f, 0, 4);
        m["Section1"] = Bits(f, 4, 4);
        m["Section2"] = Bits(f, 8, 4);
        m["Section3"] = Bits(f, 12, 4);
        m["Colour"] = Bits(f, 16, 4);
        // Sections are 4-bit fields, so any nonzero value adds exactly one MocSection, whatever
        // the number.
        total = MocBase + (m["Section1"] != 0 ? MocSection : 0) + (m["Section2"] != 0 ? MocSection : 0) + (m["Section3"] != 0 ? MocSection : 0);
        break;
      case ItemName.Avenger:
        f = ReadSelectionFlags(18);
        m["GunTurret"] = Bits(f, 0, 1);
        m["VehicleWorkshop"] = Bits(f, 1, 1);
        m["WeaponWorkshop"] = Bits(f, 2, 1);
        m["Interior"] = Bits(f, 3, 4);
        // Example: f = 0b011 sets GunTurret and VehicleWorkshop, so 3,450,000 + 800,000 + 755,000
        // = 5,005,000.
        total = AvBase + m["GunTurret"] * AvTurret + m["VehicleWorkshop"] * AvVehShop + m["WeaponWorkshop"] * AvWeaShop;
        break;
      case ItemName.Terrorbyte:
        f = ReadSelectionFlags(18);
        m["Tint"] = Bits(f, 0, 4);
        m["Decal"] = Bits(f, 4, 5);
        m["MissileLauncher"] = Bits(f, 9, 1);
        m["DroneStation"] = Bits(f, 10, 1);
        m["WeaponStation"] = Bits(f, 11, 1);
        m["VehicleWorkshop"] = Bits(f, 12, 1);
        // Example: bits 9 and 12 set (missile launcher and workshop) give 1,375,000 + 780,000 +
        // 495,000 = 2,650,000.
        total = TbBase + m["MissileLauncher"] * TbMissile + m["DroneStation"] * TbDrone + m["WeaponStation"] * TbWeapon + m["VehicleWorkshop"] * TbWorkshop;
        break;
      default:
        f = ReadSelectionFlags(18);
        m["Colour"] = Bits(f, 0, 5);
        m["Flag"] = Bits(f, 5, 6);
        m["Sonar"] = Bits(f, 11, 1);
        m["GuidedMissiles"] = Bits(f, 12, 1);
        m["WeaponWorkshop"] = Bits(f, 13, 1);
        m["Helicopter"] = Bits(f, 14, 1);
        m["MiniSub"] = Bits(f, 15, 1);
        // Example: Sonar (bit 11) and Helicopter (bit 14) set give 2,200,000 + 1,200,000 +
        // 1,815,000 = 5,215,000.
        total = KosBase + m["Sonar"] * KosSonar + m["GuidedMissiles"] * KosMissiles + m["WeaponWorkshop"] * KosWeaShop + m["Helicopter"] * KosHeli + m["MiniSub"] * KosMiniSub;
        break;
    }
    // The raw flags go along with the decoded map, so WebSP.ReportPurchase receives both.
    return new SpecialPurchase(key, total, f, m);
  }

  /// <summary>
  /// Update calls this on arriving at a Warstock page listed in SpecialSuccessPages. It returns at
  /// once when WebSP.IsUnlocked is false. When Player.Money is short it sends the browser to the
  /// item's fail page and shows the shortfall; otherwise it writes the reduced balance once and
  /// reports the purchase. No fix window is opened, so nothing re-pins this value afterwards.
  /// </summary>
  private static void SpecialVehiclePurchase(int browserId, ItemName key)
  {
    if (!WebSP.IsUnlocked(key)) return;

    SpecialPurchase pur = BuildSpecialPurchase(key);
    // Compares against Player.Money directly, not against a balance captured on a vehicle page.
    int cur = Game.Player.Money;
    if (cur < pur.Total)
    {
      GoToPage(browserId, SpecialFailPage[key]);
      Screen.ShowSubtitle(string.Format("~r~Insufficient funds:~s~ ${0:N0} required, ${1:N0} available", pur.Total, cur), 6000);
      return;
    }
    WriteWallet(cur - pur.Total);
    WebSP.ReportPurchase(pur);
  }

  private static void FeedSlot(int browserId, int slot, int[] vals)
  {
    Begin(browserId, "SET_DATA_SLOT");
    AddInt(slot);
    for (int i = 0; i < vals.Length; i++) AddInt(vals[i]);
    End();
  }

  /// <summary>
  /// Sends one SET_DATA_SLOT call: the slot id, then purchasedFields values of -1, then the locked
  /// flag. Example: the MOC slot gets its id, five -1 values and the locked bool.
  /// </summary>
  private static void FeedStatusSlot(int browserId, int slot, int purchasedFields, bool locked)
  {
    Begin(browserId, "SET_DATA_SLOT");
    AddInt(slot);
    for (int i = 0; i < purchasedFields; i++) AddInt(-1);
    AddBool(locked);
    End();
  }

  /// <summary>
  /// One status slot per special vehicle, with one field for each option BuildSpecialPurchase
  /// records, so the site knows which ones are still locked.
  /// </summary>
  private static void FeedSpecialSlots(int browserId)
  {
    FeedStatusSlot(browserId, (int)ItemName.MOC, 5, !WebSP.IsUnlocked(ItemName.MOC));
    FeedStatusSlot(browserId, (int)ItemName.Avenger, 4, !WebSP.IsUnlocked(ItemName.Avenger));
    FeedStatusSlot(browserId, (int)ItemName.Terrorbyte, 6, !WebSP.IsUnlocked(ItemName.Terrorbyte));
    FeedStatusSlot(browserId, (int)ItemName.Kosatka, 7, !WebSP.IsUnlocked(ItemName.Kosatka));
  }

  /// <summary>
  /// Warstock page ids that trigger SpecialVehiclePurchase on arrival. Each lies inside that item's
  /// row in SpecialRanges.
  /// </summary>
  private static readonly Dictionary<int, ItemName> SpecialSuccessPages = new Dictionary<int, ItemName>
  {
    { 61, ItemName.MOC },
    { 89, ItemName.Avenger },
    { 109, ItemName.Terrorbyte },
    { 146, ItemName.Kosatka }
  };

  /// <summary>
  /// Display names for the subtitle shown when a locked special page is bounced.
  /// </summary>
  private static readonly Dictionary<ItemName, string> SpecialNames = new Dictionary<ItemName, string>
  {
    { ItemName.MOC, "Mobile Operations Center" },
    { ItemName.Avenger, "Avenger" },
    { ItemName.Terrorbyte, "Terrorbyte" },
    { ItemName.Kosatka, "Kosatka" },
  };
   
  /// <summary>
  /// Page-name suffixes for GoToPage, which prefixes SiteName + "_S_" before sending them.
  /// </summary>
  private static readonly Dictionary<ItemName, string> SpecialFailPage = new Dictionary<ItemName, string>
  {
    { ItemName.MOC, "TRUCK_D_PURCHASE_FAIL" },
    { ItemName.Avenger, "AVENGER_D_BUY_D_FAIL" },
    { ItemName.Terrorbyte, "HACKERTRUCK_D_NOSALE" },
    { ItemName.Kosatka, "SUB_D_PURCHASE_FAIL" }
  };

  /// <summary>
  /// Inclusive first/last Warstock page ids, row-parallel to SpecialRangeItem; the Avenger has two
  /// rows. The rows do not overlap, so the first match is the only match.
  /// </summary>
  private static readonly int[,] SpecialRanges = new int[,]
  {
    { 51, 62 }, { 80, 90 }, { 160, 163 }, { 98, 110 }, { 135, 147 }
  };
  private static readonly ItemName[] SpecialRangeItem = new ItemName[]
  {
    ItemName.MOC, ItemName.Avenger, ItemName.Avenger, ItemName.Terrorbyte, ItemName.Kosatka
  };

  /// <summary>
  /// Linear scan of SpecialRanges. Example: page 161 falls in row 2 (160 to 163) and yields the
  /// Avenger. On a miss, item is set to MOC only because an out value is required, and the false
  /// result is what callers check.
  /// </summary>
  private static bool TryGetSpecialItem(int page, out ItemName item)
  {
    for (int i = 0; i < SpecialRanges.GetLength(0); i++)
      if (page >= SpecialRanges[i, 0] && page <= SpecialRanges[i, 1]) { item = SpecialRangeItem[i]; return true; }
    item = ItemName.MOC;
    return false;
  }

  /// <summary>
  /// Last page bounced and the GameTime after which that same page may be bounced again; this
  /// spaces GO_BACK calls at least 500 ms apart instead of sending one every frame.
  /// </summary>
  private static int _specialBouncePage = -1;
  private static int _specialBounceRetryAt;

  /// <summary>
  /// Same throttle for the arena workshop bounce.
  /// </summary>
  private static int _arenaBouncePage = -1;
  private static int _arenaBounceRetryAt;

  /// <summary>
  /// Pages 2 to 10, 12 and 14 count as workshop pages; 11 and 13 do not, so they stay reachable
  /// while locked.
  /// </summary>
  private static bool IsArenaWorkshopPage(int page)
  {
    return (page >= 2 && page <= 10) || page == 12 || page == 14;
  }

  /// <summary>
  /// Swatch index from the last GET_CURRENT_SELECTION result, or -1 for none; cleared on each
  /// arrival at a vehicle page and used by TryPurchase for colour or livery.
  /// </summary>
  private static int _selectedColour = -1;
  /// <summary>
  /// Return-value handle of an outstanding GET_CURRENT_SELECTION call, or -1 when none is pending.
  /// </summary>
  private static int _pendingRet = -1;
  /// <summary>
  /// Parallel tables indexed by swatch (0 to 7): primary is used for both body colours, and pearl
  /// is the first extra colour. ApplyColour and WriteGarageSlot ignore swatches outside this
  /// length.
  /// </summary>
  private static readonly int[] ColourPrimary = new[] { 27, 135, 126, 138, 53, 64, 0, 134 };
  private static readonly int[] ColourPearl = new[] { 139, 70, 0, 132, 53, 64, 0, 134 };

  /// <summary>
  /// Set by every TryPurchase that finds the vehicle, including failures; FinalizeOnAbort then
  /// restores HUD, radar and control once and clears it.
  /// </summary>
  private static bool _restoreAfterClose;
  /// <summary>
  /// Starts or replaces the correction window: wallet target (negative clamped to 0), page to
  /// re-assert, reassert budget and frame counter. If money was hidden (and globals work), the
  /// wallet is held at 0 first, until a pending navigation timer is cancelled or HoldZeroTimeoutMs
  /// passes. The wallet is not written here; each caller runs MaintainFixWindow next.
  /// </summary>
  private static void OpenFixWindow(int targetMoney, string page)
  {
    _fixActive = true;
    _fixUntil = Game.GameTime + CorrectionWindowMs;
    _targetMoney = targetMoney < 0 ? 0 : targetMoney;
    _assertPage = page;
    _reassertLeft = MaxReasserts;
    _assertTick = 0;
    _holdZero = _moneyHidden && !_globalsUnavailable;
    _holdZeroUntil = Game.GameTime + HoldZeroTimeoutMs;
    _navDiagPending = true;
  }

  /// <summary>
  /// Clears only the window state; hidden-money and ownership state are left for the caller to
  /// settle.
  /// </summary>
  private static void CloseFixWindow()
  {
    _fixActive = false;
    _fixUntil = 0;
    _assertPage = null;
    _reassertLeft = 0;
    _assertTick = 0;
    _holdZero = false;
  }

  /// <summary>
  /// Writes the target one last time, then drops the hidden flag without writing back the hidden
  /// amount, since the target was derived from it. The write comes before _hiddenSlot is reset, so
  /// it still lands in the slot captured at hide time. Ownership is restored before the window
  /// closes.
  /// </summary>
  private static void FinalizeFixWindow()
  {
    if (!_fixActive) return;
    _holdZero = false;
    ForceTargetMoney();
    _moneyHidden = false;
    _hiddenSlot = -1;
    RestoreOwnership();
    CloseFixWindow();
  }

  /// <summary>
  /// Runs every Update frame during a window and every frame of TryPurchase's model wait.
  /// Cancelling a pending navigation timer ends the zero-hold at once; otherwise the hold ends at
  /// its timeout, after which the target is written each call.
  /// </summary>
  private static void MaintainFixWindow()
  {
    if (!_fixActive) return;
    if (TryCancelPendingGameNav()) _holdZero = false;
    if (_holdZero && Game.GameTime >= _holdZeroUntil) _holdZero = false;
    if (_holdZero) WriteWallet(0);
    else ForceTargetMoney();
  }

  /// <summary>
  /// No-op outside a window, so FinalizeFixWindow and MaintainFixWindow cannot write a stale
  /// target.
  /// </summary>
  private static void ForceTargetMoney()
  {
    if (!_fixActive) return;
    WriteWallet(_targetMoney);
  }

  /// <summary>
  /// True while the wallet shows 0 and the real balance sits in _moneyOnVehPage.
  /// </summary>
  private static bool _moneyHidden;
  private static bool _navDiagPending;
  /// <summary>
  /// Value of the owned-array element before BlockOwnership set a bit in it.
  /// </summary>
  private static int _blockedOrig;
  /// <summary>
  /// Tri-state cache for ArraysValidated: 0 not yet decided, 1 confirmed, -1 rejected.
  /// </summary>
  private static int _arraysValid;
  /// <summary>
  /// Set by the first exception from any global read or write; after that, reads return their
  /// fallback and writes are skipped for the session.
  /// </summary>
  private static bool _globalsUnavailable;

  /// <summary>
  /// Zeroes the wallet only when the current character's wallet global equals Player.Money, so the
  /// saved amount is known to match. It skips when already hidden, when globals are off or
  /// unconfirmed, or for an unmapped model. Example: both 250,000 saves 250,000 and writes 0;
  /// global 200,000 against 250,000 shows a diagnostic and changes nothing.
  /// </summary>
  private static void HideMoney()
  {
    if (_moneyHidden || _globalsUnavailable || !ArraysValidated()) return;
    int s = CurrentCharSlot();
    if (s < 0) return;
    // Slot s lives at base + 1 + s; slot 2 gives base + 3, the last of the three elements.
    int i = GlobalSpWalletArray + 1 + s;
    int orig = ReadGlobalInt(i, int.MinValue);
    // _globalsUnavailable is checked again because the read just above may have set it.
    if (_globalsUnavailable || orig == int.MinValue) return;
    if (orig != Game.Player.Money)
    {
      DiagOnce(string.Format("~o~guard: кошелёк не спрятан — глобал {0:N0} != стат {1:N0}", orig, Game.Player.Money));
      return;
    }
    _moneyOnVehPage = orig;
    _hiddenSlot = s;
    _moneyHidden = true;
    WriteWallet(0);
  }

  /// <summary>
  /// Writes the saved amount back through the captured slot, then clears the slot so later writes
  /// follow the current model.
  /// </summary>
  private static void RestoreHiddenMoney()
  {
    if (!_moneyHidden) return;
    WriteWallet(_moneyOnVehPage);
    _moneyHidden = false;
    _hiddenSlot = -1;
  }

  /// <summary>
  /// This writes both the global element and Player.Money, and skips the setter when the value is
  /// unchanged. It prefers the slot captured at hide time, so the same element is written even if
  /// the player model changes. With no slot, or with global indexes that ArraysValidated did not
  /// confirm, only Player.Money is set. Cash on the HUD stays hidden for 5 s after every write.
  /// </summary>
  private static void WriteWallet(int value)
  {
    // Hides cash in this frame too, since Update's own hide check may already have run earlier in
    // the frame.
    HideCashThisFrame();
    _hideCashUntil = Game.GameTime + CashHideTailMs;
    int s = _hiddenSlot >= 0 ? _hiddenSlot : CurrentCharSlot();
    if (s >= 0 && ArraysValidated()) WriteGlobalInt(GlobalSpWalletArray + 1 + s, value);
    if (Game.Player.Money != value) Game.Player.Money = value;
  }

  /// <summary>
  /// The native affects only the current frame, which is why Update calls this each frame until
  /// _hideCashUntil.
  /// </summary>
  private static void HideCashThisFrame()
  {
    Function.Call(Hash.HIDE_HUD_COMPONENT_THIS_FRAME, HudCashComponent);
  }

  /// <summary>
  /// Maps three player model hashes to slots 0, 1 and 2, used both as the wallet element offset and
  /// as the owned-array bit. Any other model gives -1, which turns hiding and ownership marking off
  /// and makes WriteWallet set only Player.Money.
  /// </summary>
  private static int CurrentCharSlot()
  {
    int model = Game.Player.Character.Model.Hash;
    if (model == 0xD7114C9) return 0;
    if (model == unchecked((int)0x9B22DBAF)) return 1;
    if (model == unchecked((int)0x9B810FA2)) return 2;
    return -1;
  }

  /// <summary>
  /// Marks the vehicle on this page as owned by the current character: it sets bit (1 &lt;&lt;
  /// slot) in its owned-array element and saves the original. Only one element is changed at a
  /// time; moving to another vehicle restores the previous one first. Example: slot 1 and element
  /// value 0b001 write 0b011 and save 1.
  /// </summary>
  private static void BlockOwnership(int page)
  {
    if (_globalsUnavailable || !ArraysValidated()) return;
    int sbvIdx;
    // Sites without IdToSbv, or pages missing from it, get -1; this still restores any earlier
    // block below.
    if (_cfg.IdToSbv == null || !_cfg.IdToSbv.TryGetValue(page, out sbvIdx)) sbvIdx = -1;
    // Stops repeat frames on the same page from re-reading the already-modified element and saving
    // it as the original.
    if (sbvIdx == _blockedSbv) return;
    RestoreOwnership();
    // Indexes of 312 or more, present in some IdToSbv tables, are never written.
    if (sbvIdx < 0 || sbvIdx >= OwnedArrayLen) return;

    int s = CurrentCharSlot();
    if (s < 0) return;
    int gi = GlobalOwnedArray + 1 + sbvIdx;
    int orig = ReadGlobalInt(gi, int.MinValue);
    if (_globalsUnavailable || orig == int.MinValue) return;
    _blockedSbv = sbvIdx;
    _blockedOrig = orig;
    WriteGlobalInt(gi, orig | (1 << s));
  }

  private static int _blockedSbv = -1;

  /// <summary>
  /// Writes back the saved element and forgets it; no-op when nothing is blocked.
  /// </summary>
  private static void RestoreOwnership()
  {
    if (_blockedSbv < 0) return;
    WriteGlobalInt(GlobalOwnedArray + 1 + _blockedSbv, _blockedOrig);
    _blockedSbv = -1;
  }

  /// <summary>
  /// Messages DiagOnce has already shown.
  /// </summary>
  private static readonly HashSet<string> _diagShown = new HashSet<string>();

  /// <summary>
  /// Confirmed only when EnsureEdition matched a set by probe; a process-name guess is not enough.
  /// The decision is cached after the first call. A rejection shows one diagnostic, after which
  /// HideMoney, BlockOwnership and the global write in WriteWallet are skipped.
  /// </summary>
  private static bool ArraysValidated()
  {
    if (_arraysValid != 0) return _arraysValid > 0;
    EnsureEdition();
    if (_globalsUnavailable) { _arraysValid = -1; return false; }
    _arraysValid = _editionByProbe ? 1 : -1;
    if (_arraysValid < 0)
      DiagOnce(string.Format("~o~guard: индексы глобалов не подтвердились ни на Legacy-, ни на Enhanced-наборе (ждём длины {0}/{1}) — глушение до клика отключено",
                             SpWalletArrayLen, OwnedArrayLen));
    return _arraysValid > 0;
  }

  /// <summary>
  /// A value above -1 is treated as an armed timer, and writing -1 disarms it. This returns true
  /// only when something was disarmed. The timer is touched only once a probe has confirmed the
  /// edition's globals; until then EnsureEdition keeps probing on each call.
  /// </summary>
  private static bool TryCancelPendingGameNav()
  {
    if (_globalsUnavailable) return false;
    EnsureEdition();
    // A read of -1, which is also the failure fallback, means nothing to disarm.
    if (!_editionByProbe || ReadGlobalInt(GlobalPendingNavTimer, -1) <= -1) return false;
    WriteGlobalInt(GlobalPendingNavTimer, -1);
    return true;
  }

  /// <summary>
  /// Each distinct message is shown once per session.
  /// </summary>
  private static void DiagOnce(string msg)
  {
    if (_diagShown.Add(msg)) Notification.Show(msg, false);
  }

  /// <summary>
  /// Callers pass a sentinel fallback (-1 or int.MinValue) so they can tell a failed read from a
  /// real value; any exception turns global access off for the session.
  /// </summary>
  private static int ReadGlobalInt(int index, int fallback)
  {
    if (_globalsUnavailable) return fallback;
    try { return ReadGlobalIntCore(index); }
    catch { _globalsUnavailable = true; return fallback; }
  }

  /// <summary>
  /// Any exception turns global access off; the value is then not written anywhere.
  /// </summary>
  private static void WriteGlobalInt(int index, int value)
  {
    if (_globalsUnavailable) return;
    try { WriteGlobalIntCore(index, value); }
    catch { _globalsUnavailable = true; }
  }

  /// <summary>
  /// Kept out of line so that any exception raised when this method is compiled or run, such as a
  /// missing member in the scripting library, is thrown at the call inside ReadGlobalInt's try
  /// block.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static int ReadGlobalIntCore(int index)
  {
    return GlobalVariable.Get(index).Read<int>();
  }

  /// <summary>
  /// Kept out of line for the same reason, so the exception surfaces inside WriteGlobalInt's try
  /// block.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private static void WriteGlobalIntCore(int index, int value)
  {
    GlobalVariable.Get(index).Write<int>(value);
  }

  /// <summary>
  /// Settles all pending state and is safe to call every frame: each step is a no-op when its state
  /// is clear. An open window is finalized at its target; otherwise the hidden balance and
  /// ownership bit are restored. HUD, radar and control come back once after a purchase attempt.
  /// Update calls it when its first check fires and on every frame outside a configured site.
  /// </summary>
  public static void FinalizeOnAbort()
  {
    TryCancelPendingGameNav();
    if (_fixActive) FinalizeFixWindow();
    else { RestoreHiddenMoney(); RestoreOwnership(); }
    if (_restoreAfterClose) { _restoreAfterClose = false; RestorePhoneUi(); }
  }

  /// <summary>
  /// Exceptions from these natives are swallowed so the restore cannot stop Update.
  /// </summary>
  private static void RestorePhoneUi()
  {
    try
    {
      Function.Call(Hash.DISPLAY_HUD, true);
      Function.Call(Hash.DISPLAY_RADAR, true);
      Function.Call(Hash.SET_PLAYER_CONTROL, Game.Player, true, 0);
    }
    catch {}
  }

  /// <summary>
  /// Per-frame driver whose order matters. The abort check runs first, then the cash tail and
  /// site/config tracking. Next comes fix-window upkeep, then hiding and ownership on vehicle
  /// pages. Page-change handling, including purchases, follows, and after it lock bounces, then
  /// price feeding and colour polling. The web_browser movie is requested each frame, and every
  /// return after that request releases it.
  /// </summary>
  public static void Update()
  {
    // When this raw-hash native returns true, everything is settled and nothing else runs this
    // frame.
    if (Function.Call<bool>((Hash)0x10FAB35428CCC9D7))
    { FinalizeOnAbort(); return; }

    if (Game.GameTime < _hideCashUntil) HideCashThisFrame();

    // siteId and pageId come from two raw-hash natives and are matched against Sites keys and
    // IdToHash page ids.
    int siteId = Function.Call<int>((Hash)0x97D47996FC48CBAD);
    int pageId = Function.Call<int>((Hash)0x01A358D9128B7A86);
    // TryGetValue leaves _cfg null for unlisted sites. Entering a listed site re-arms the home
    // feed and starts a feed burst.
    if (siteId != _lastSiteId)
    {
      _lastSiteId = siteId;
      Sites.TryGetValue(siteId, out _cfg);
      if (_cfg != null) { _fed = false; _feedBurst = FeedBurstFrames; }
    }
    // Outside configured sites, state is settled and the page is still tracked, so entering a site
    // later compares against a current page id. A pending colour query is dropped.
    if (_cfg == null)
    {
      FinalizeOnAbort();
      _lastPageId = pageId;
      _pendingRet = -1;
      return;
    }

    int browserId = Function.Call<int>(Hash.REQUEST_SCALEFORM_MOVIE, "web_browser");
    bool active = browserId != 0 && Function.Call<bool>(Hash.HAS_SCALEFORM_MOVIE_LOADED, browserId);
    // A page is a vehicle page exactly when its id is a key in the site's IdToHash.
    bool onVehPage = _cfg.IdToHash.ContainsKey(pageId);

    // Upkeep first, then finalizing on timeout; the _fixActive recheck covers the window being
    // closed in between.
    if (_fixActive)
    {
      MaintainFixWindow();
      if (_fixActive && Game.GameTime >= _fixUntil) FinalizeFixWindow();
    }
    // Landing on any vehicle page or home ends the window early at its target.
    if (_fixActive && (onVehPage || pageId == HomePageId)) FinalizeFixWindow();
    // Keeps steering a wandering browser back to the result page every AssertEvery frames.
    if (_fixActive && _assertPage != null && active && !onVehPage && pageId != HomePageId)
    {
      if (++_assertTick >= AssertEvery) { _assertTick = 0; GoToPage(browserId, _assertPage); }
    }

    // Only outside a window: vehicle pages hide money and block ownership, and home undoes both.
    // Other pages change nothing, so the hidden state lasts from the vehicle page into
    // TryPurchase.
    if (!_fixActive)
    {
      if (onVehPage) { HideMoney(); BlockOwnership(pageId); }
      else if (pageId == HomePageId) { RestoreHiddenMoney(); RestoreOwnership(); }
    }

    // Tracks Player.Money while not hidden, so TryPurchase still has a recent balance when
    // HideMoney declined to hide.
    if (onVehPage && !_moneyHidden) _moneyOnVehPage = Game.Player.Money;

    // Runs once per page change, always comparing against the page seen last frame.
    if (pageId != _lastPageId)
    {
      bool wasVeh = _cfg.IdToHash.ContainsKey(_lastPageId);

      // Leaving a vehicle page for a non-home page counts as buying the vehicle just left.
      // Example: from IdToHash page 45 to page 2 calls TryPurchase(45).
      if (wasVeh && !onVehPage && pageId != HomePageId && active)
        TryPurchase(browserId, _lastPageId);
      else if (onVehPage) { _selectedColour = -1; _pendingRet = -1; }
      else if (_fixActive && _assertPage != null && _reassertLeft > 0 && active)
      {
        --_reassertLeft; _assertTick = 0; GoToPage(browserId, _assertPage);
      }

      ItemName item;
      // Reaching a Warstock success page charges for that special vehicle.
      if (_cfg.WebsiteId == WarstockWebsiteId && active && SpecialSuccessPages.TryGetValue(pageId, out item))
        SpecialVehiclePurchase(browserId, item);

      _lastPageId = pageId;
      // Every page change restarts the feed burst; returning home also re-runs FeedAll, and
      // entering a vehicle page re-arms its one-time refresh.
      _feedBurst = FeedBurstFrames;
      if (pageId == HomePageId) _fed = false;
      if (onVehPage) _fedVeh = false;
    }

    // With no loaded movie, only tracking and money handling run this frame.
    if (!active) { if (browserId != 0) Release(browserId); return; }

    // On Warstock, a locked special page triggers GO_BACK and a subtitle, at most once per 500 ms
    // per page. An unlocked or non-special page clears the throttle, so the next locked visit
    // bounces at once.
    if (_cfg.WebsiteId == WarstockWebsiteId)
    {
      ItemName sp;
      if (TryGetSpecialItem(pageId, out sp) && !WebSP.IsUnlocked(sp))
      {
        if (_specialBouncePage != pageId || Game.GameTime > _specialBounceRetryAt)
        {
          _specialBouncePage = pageId;
          _specialBounceRetryAt = Game.GameTime + 500;
          string under = Game.GetLocalizedString("MBA_UNDER_CONST");
          Screen.ShowSubtitle("~y~" + SpecialNames[sp] + ":~s~ " + under, 4000);
          Begin(browserId, "GO_BACK"); End();
        }
        // Returning here skips feeding and colour polling while on a locked page.
        Release(browserId); return;
      }
      _specialBouncePage = -1;
    }

    // Same bounce for arena workshop pages while ArenaWorkshop is locked, except the target is
    // PAGE1 rather than GO_BACK.
    if (_cfg.WebsiteId == ArenaWebsiteId && !WebSP.IsUnlocked(ItemName.ArenaWorkshop) && IsArenaWorkshopPage(pageId))
    {
      if (_arenaBouncePage != pageId || Game.GameTime > _arenaBounceRetryAt)
      {
        _arenaBouncePage = pageId;
        _arenaBounceRetryAt = Game.GameTime + 500;
        Screen.ShowSubtitle(Game.GetLocalizedString("MBA_UNDER_CONST"), 4000);
        GoToPage(browserId, "PAGE1");
      }
      Release(browserId); return;
    }
    if (_cfg.WebsiteId == ArenaWebsiteId) _arenaBouncePage = -1;

    // When WebSP.ConsumeDirty returns true, the lock slots are re-sent; on home, PAGE1 is loaded
    // as well.
    if (_cfg.WebsiteId == WarstockWebsiteId && WebSP.ConsumeDirty())
    {
      FeedSpecialSlots(browserId);
      if (pageId == HomePageId) GoToPage(browserId, "PAGE1");
    }

    // During a burst, prices (and Warstock lock slots) are re-sent each frame until the counter
    // reaches 0.
    if (_feedBurst > 0) { FeedPrices(browserId); if (_cfg.WebsiteId == WarstockWebsiteId) FeedSpecialSlots(browserId); _feedBurst--; }

    if (pageId == HomePageId && !_fed) { FeedAll(browserId); _fed = true; }

    // First frame on a vehicle page: prices, then a GO_BACK/GO_FORWARD pair, once per visit.
    if (onVehPage && !_fedVeh)
    {
      FeedPrices(browserId);
      Begin(browserId, "GO_BACK"); End();
      Begin(browserId, "GO_FORWARD"); End();
      _fedVeh = true;
    }

    // The selection is polled only on vehicle pages, where TryPurchase will read it when the page
    // is left.
    if (onVehPage) PollColour(browserId);
    Release(browserId);
  }

  /// <summary>
  /// Sends one SET_PRICES call per page in IdToHash with its page id and price. Pages that share a
  /// model hash, such as Legendary pages 19 and 45, show the same price.
  /// </summary>
  private static void FeedPrices(int browserId)
  {
    foreach (var kv in _cfg.IdToHash)
    {
      Begin(browserId, "SET_PRICES");
      AddInt(kv.Key);
      AddInt(GetPrice(kv.Key, kv.Value));
      End();
    }
  }

  /// <summary>
  /// Home-page feed: all prices, then UPDATE_TEXT with false.
  /// </summary>
  private static void FeedAll(int browserId)
  {
    FeedPrices(browserId);
    Begin(browserId, "UPDATE_TEXT");
    AddBool(false);
    End();
  }

  /// <summary>
  /// The price depends on the model hash alone, so a model listed on several sites costs the same
  /// everywhere. Example: 345756458 returns 1,842,050, and an unlisted hash returns 1,000,000.
  /// </summary>
  private static int GetPrice(int id, int modelHash)
  {
    int price;
    if (PriceByHash.TryGetValue(modelHash, out price)) return price;
    return FallbackPrice;
  }

  /// <summary>
  /// Frame counter for PollColour, reset each time a query is started.
  /// </summary>
  private static int _pollTick;
  /// <summary>
  /// Config of the current site, or null outside configured sites; every method using it runs only
  /// after Update's null check.
  /// </summary>
  private static SiteConfig _cfg;
  /// <summary>
  /// Starts at -1 so the first Update always treats its site as new.
  /// </summary>
  private static int _lastSiteId = -1;
  private static int _lastPageId = -1;
  /// <summary>
  /// Real balance captured on the vehicle page, read by TryPurchase and restored by
  /// RestoreHiddenMoney.
  /// </summary>
  private static int _moneyOnVehPage;
  private static bool _fixActive;
  private static int _fixUntil;
  private static int _targetMoney;
  private static string _assertPage;
  private static int _reassertLeft;
  private static int _assertTick;
  private static bool _holdZero;
  private static int _holdZeroUntil;

  /// <summary>
  /// A two-step query. When no call is pending, every PollEvery frames it starts
  /// GET_CURRENT_SELECTION and keeps the return handle. On later frames it waits until the value is
  /// ready, accepts 0 to 31, and frees the handle. Values 8 to 31 are kept, but ApplyColour ignores
  /// them, and the livery path clamps them.
  /// </summary>
  private static void PollColour(int browserId)
  {
    if (_pendingRet != -1)
    {
      if (Function.Call<bool>(Hash.IS_SCALEFORM_MOVIE_METHOD_RETURN_VALUE_READY, _pendingRet))
      {
        int idx = Function.Call<int>(Hash.GET_SCALEFORM_MOVIE_METHOD_RETURN_VALUE_INT, _pendingRet);
        if (idx >= 0 && idx < 32) _selectedColour = idx;
        _pendingRet = -1;
      }
      return;
    }
    if (++_pollTick < PollEvery) return;
    _pollTick = 0;
    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, browserId, "GET_CURRENT_SELECTION");
    _pendingRet = Function.Call<int>(Hash.END_SCALEFORM_MOVIE_METHOD_RETURN_VALUE);
  }

  /// <summary>
  /// Slot captured by HideMoney, so wallet writes hit the same element even if the model changes;
  /// -1 when none.
  /// </summary>
  private static int _hiddenSlot = -1;

  /// <summary>
  /// Charges the balance captured on the vehicle page. Example: 500,000 against a 408,000 price
  /// sets the fix window target to 92,000 and re-asserts the success page. A shortfall, an invalid
  /// model or a load timeout reopens the window at the full balance and targets the fail page. On
  /// success the vehicle goes to a free garage slot file, or is spawned with the player moved
  /// beside it.
  /// </summary>
  private static void TryPurchase(int browserId, int vehId)
  {
    if (_cfg == null) return;
    int modelHash;
    if (!_cfg.IdToHash.TryGetValue(vehId, out modelHash)) return;

    _restoreAfterClose = true;

    // A captured 0 cannot be told from nothing captured, so Player.Money is read instead.
    int wallet = _moneyOnVehPage != 0 ? _moneyOnVehPage : Game.Player.Money;
    int price = GetPrice(vehId, modelHash);
    if (wallet < price)
    {
      OpenFixWindow(wallet, _cfg.FailPage);
      MaintainFixWindow();
      GoToPage(browserId, _cfg.FailPage);
      Notification.Show(string.Format("~r~Insufficient funds. You need ${0:N0}.", price), false);
      return;
    }

    OpenFixWindow(wallet - price, _cfg.SuccessPage);
    MaintainFixWindow();

    string desc;
    // A garage delivery restarts the window and reassert budget, so the correction counts from
    // delivery.
    if (TryStoreInGarage(modelHash, _selectedColour, out desc))
    {
      _fixUntil = Game.GameTime + CorrectionWindowMs;
      _reassertLeft = MaxReasserts;
      MaintainFixWindow();
      GoToPage(browserId, _cfg.SuccessPage);
      Notification.Show("~g~Delivered to the garage:~s~ " + desc, false);
      return;
    }

    Model m = new Model(modelHash);
    // An unknown or invalid model reopens the window at the full balance, which cancels the
    // charge.
    if (!m.IsInCdImage || !m.IsValid) { OpenFixWindow(wallet, _cfg.FailPage); MaintainFixWindow(); GoToPage(browserId, _cfg.FailPage); return; }
    m.Request();
    int t0 = Environment.TickCount;
    // Waits at most 3 s of real time for the model to load, yielding each frame with
    // Script.Wait(0) and pinning the wallet on each pass.
    while (!m.IsLoaded && Environment.TickCount - t0 < 3000) { MaintainFixWindow(); Script.Wait(0); }
    if (!m.IsLoaded) { OpenFixWindow(wallet, _cfg.FailPage); MaintainFixWindow(); GoToPage(browserId, _cfg.FailPage); return; }

    Ped player = Game.Player.Character;
    Vector3 spawn = new Vector3(0f, 0f, 0f);
    Vector3 dest = new Vector3(0f, 0f, 0f);
    float spawnH = 0f, destH = 0f;
    bool warstock = _cfg != null && _cfg.WebsiteId == WarstockWebsiteId;
    bool arena = _cfg != null && _cfg.WebsiteId == ArenaWebsiteId;
    bool elitas = _cfg != null && _cfg.WebsiteId == ElitasWebsiteId;
    bool benny = _cfg != null && (_cfg.WebsiteId == BennysWebsiteId || _cfg.WebsiteId == PandMWebsiteId);
    // Spawn and stand positions are chosen by site, with Benny's and P&M sharing one; other sites
    // choose by player model, where an unmapped model uses the same spot as 0xD7114C9.
    if (arena)
    {
      spawn = new Vector3(-248.9f, -2010.6f, 30.1f); dest = new Vector3(-244.2f, -2007.9f, 30.1f); spawnH = 330f; destH = 150f;
    }
    else if (elitas)
    {
      spawn = new Vector3(-1336.0f, -3044.0f, 13.94f); dest = new Vector3(-1345.0f, -3044.0f, 13.94f); spawnH = 240f; destH = 60f;
    }
    else if (benny)
    {
      spawn = new Vector3(15.26051f, 548.606f, 175.2319f); dest = new Vector3(15.51985f, 542.9874f, 175.0254f); spawnH = 33.71111f; destH = 18.08809f;
    }
    else if (warstock)
    {
      spawn = new Vector3(1579.996f, 3216.63f, 39.41154f);
      dest = new Vector3(1599.687f, 3221.712f, 39.41153f);
      spawnH = 286.953f; destH = 102.3166f;
    }
    else
    {
      switch (player.Model.Hash)
      {
        case unchecked((int)0x9B22DBAF): spawn = new Vector3(15.26051f, 548.606f, 175.2319f); dest = new Vector3(15.51985f, 542.9874f, 175.0254f); spawnH = 33.71111f; destH = 18.08809f; break;
        case unchecked((int)0x9B810FA2): spawn = new Vector3(1989.94f, 3812.412f, 31.10216f); dest = new Vector3(1984.801f, 3815.135f, 31.258f); spawnH = 118.5547f; destH = 205.1949f; break;
        case 0xD7114C9: spawn = new Vector3(-832.588f, 165.8901f, 68.11966f); dest = new Vector3(-835.6437f, 167.1582f, 67.95599f); spawnH = 132.9139f; destH = 237.6823f; break;
        default: spawn = new Vector3(-832.588f, 165.8901f, 68.11966f); dest = new Vector3(-835.6437f, 167.1582f, 67.95599f); spawnH = 132.9139f; destH = 237.6823f; break;
      }
    }
    // The player is placed at dest before the vehicle is created at spawn.
    player.Position = dest;
    player.Heading = destH;
    Vehicle v = World.CreateVehicle(m, spawn, spawnH);
    m.MarkAsNoLongerNeeded();

    // Restarting the window here makes the correction time count from the moment of delivery.
    _fixUntil = Game.GameTime + CorrectionWindowMs;
    _reassertLeft = MaxReasserts;
    MaintainFixWindow();
    GoToPage(browserId, _cfg.SuccessPage);

    v.PlaceOnGround();
    v.IsPersistent = true;
    ApplySelection(v, _selectedColour);
  }

  /// <summary>
  /// Looks for the garage folder relative to the working directory first, then under the app domain
  /// base directory; returns null when neither exists or the base lookup throws.
  /// </summary>
  private static string FindGarageRoot()
  {
    string rel = Path.Combine("scripts", "GTAO_VinewoodClubGarage");
    if (Directory.Exists(rel)) return rel;
    try
    {
      string basePath = AppDomain.CurrentDomain.BaseDirectory;
      if (!string.IsNullOrEmpty(basePath))
      {
        rel = Path.Combine(basePath, "scripts", "GTAO_VinewoodClubGarage");
        if (Directory.Exists(rel)) return rel;
      }
    }
    catch { }
    return null;
  }

  /// <summary>
  /// Scans Garage_1 to Garage_5 and Slot1.ini to Slot20.ini in order and writes the first free
  /// slot, so the lowest garage and slot win. Missing folders or files are skipped. A full scan or
  /// any exception shows a notification and returns false, which sends TryPurchase to the spawn
  /// path.
  /// </summary>
  private static bool TryStoreInGarage(int hash, int sel, out string info)
  {
    info = null;
    string root = FindGarageRoot();
    if (root == null) return false;

    try
    {
      for (int g = 1; g <= 5; g++)
      {
        string dir = Path.Combine(root, "Garage_" + g.ToString());
        if (!Directory.Exists(dir)) continue;
        for (int s = 1; s <= 20; s++)
        {
          string file = Path.Combine(dir, "Slot" + s.ToString() + ".ini");
          if (!File.Exists(file)) continue;
          if (!SlotIsFree(file)) continue;
          WriteGarageSlot(file, hash, sel);
          // info names the garage and slot for the delivery notification.
          info = string.Format("Garage_{0}, слот {1}", g, s);
          return true;
        }
      }
      Notification.Show("~o~All garage spaces are full—the car will be delivered to your home", false);
    }
    catch (Exception)
    {
      Notification.Show("~o~Garage: Slot booking error — the car will be delivered to your home", false);
    }
    return false;
  }

  /// <summary>
  /// The first VehicleHash key decides: the slot is free only when its trimmed value is exactly -1.
  /// A file without that key counts as taken, and lines with no '=' or a leading '=' are ignored.
  /// </summary>
  private static bool SlotIsFree(string file)
  {
    string[] lines = File.ReadAllLines(file);
    for (int i = 0; i < lines.Length; i++)
    {
      int eq = lines[i].IndexOf('=');
      if (eq <= 0) continue;
      if (lines[i].Substring(0, eq).Trim().Equals("VehicleHash", StringComparison.OrdinalIgnoreCase))
        return lines[i].Substring(eq + 1).Trim() == "-1";
    }
    return false;
  }

  /// <summary>
  /// Rewrites only keys already present in the file as "key = value" and never adds missing keys.
  /// The name is the localized display name, or the raw display key when localization is empty.
  /// Livery models store the selection as LiveryId. Other models store colour names for swatches 0
  /// to 7 and leave colour keys untouched otherwise.
  /// </summary>
  private static void WriteGarageSlot(string file, int hash, int sel)
  {
    string displayKey = Function.Call<string>(Hash.GET_DISPLAY_NAME_FROM_VEHICLE_MODEL, hash);
    string gameName = Game.GetLocalizedString(displayKey);
    if (string.IsNullOrEmpty(gameName)) gameName = displayKey;

    bool liveryShop = LiverySelectionModels.Contains(hash);
    var set = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
      { "VehicleNameHash", hash.ToString() },
      { "VehicleHash", hash.ToString() },
      { "VehicleName", gameName },
      { "LiveryId", liveryShop && sel >= 0 ? sel.ToString() : "-1" },
    };
    if (!liveryShop && sel >= 0 && sel < ColourPrimary.Length)
    {
      // The enum's ToString gives the member name for defined values and the number otherwise.
      string c = ((VehicleColor)ColourPrimary[sel]).ToString();
      set["PrimaryColor"] = c;
      set["SecondaryColor"] = c;
      set["UseCustomPrimaryColor"] = "False";
      set["UseCustomSecondaryColor"] = "False";
      set["PearlCent"] = ((VehicleColor)ColourPearl[sel]).ToString();
    }

    string[] lines = File.ReadAllLines(file);
    for (int i = 0; i < lines.Length; i++)
    {
      int eq = lines[i].IndexOf('=');
      if (eq <= 0) continue;
      string key = lines[i].Substring(0, eq).Trim();
      string val;
      if (set.TryGetValue(key, out val)) lines[i] = key + " = " + val;
    }
    File.WriteAllLines(file, lines);
  }

  /// <summary>
  /// Livery models clamp the selection to the available liveries and to mod slot 48's count.
  /// Example: selection 5 with three liveries sets livery 2. With zero liveries the selection is
  /// passed as is; any other model gets ApplyColour. A negative selection leaves the vehicle
  /// unchanged.
  /// </summary>
  private static void ApplySelection(Vehicle v, int sel)
  {
    if (sel < 0) return;
    if (LiverySelectionModels.Contains(v.Model.Hash))
    {
      int count = Function.Call<int>(Hash.GET_VEHICLE_LIVERY_COUNT, v);
      int liv = count > 0 ? Math.Min(sel, count - 1) : sel;
      Function.Call(Hash.SET_VEHICLE_LIVERY, v, liv);
      Function.Call(Hash.SET_VEHICLE_MOD_KIT, v, 0);
      int tierCount = Function.Call<int>(Hash.GET_NUM_VEHICLE_MODS, v, 48);
      if (tierCount > 0) Function.Call(Hash.SET_VEHICLE_MOD, v, 48, Math.Min(sel, tierCount - 1), false);
      return;
    }
    ApplyColour(v, sel);
  }

  /// <summary>
  /// Sets both body colours to the primary entry and the extra colours to the pearl entry and 111;
  /// swatches outside 0 to 7 are ignored.
  /// </summary>
  private static void ApplyColour(Vehicle v, int swatch)
  {
    if (swatch < 0 || swatch >= ColourPrimary.Length) return;
    int p = ColourPrimary[swatch];
    Function.Call(Hash.SET_VEHICLE_COLOURS, v, p, p);
    Function.Call(Hash.SET_VEHICLE_EXTRA_COLOURS, v, ColourPearl[swatch], 111);
  }

  /// <summary>
  /// Sends GO_TO_WEBPAGE with one string argument built from the site name and page. Example:
  /// Warstock with "PAGE1" gives WWW_WARSTOCK_D_CACHE_D_AND_D_CARRY_COM_S_PAGE1.
  /// </summary>
  private static void GoToPage(int browserId, string pageName)
  {
    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, browserId, "GO_TO_WEBPAGE");
    Function.Call((Hash)0x80338406F3475E55, "STRING");
    Function.Call((Hash)0x94CF4AC034C9C986, _cfg.SiteName + "_S_" + pageName);
    Function.Call((Hash)0x362E2D3FE93A9959);
    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
  }

  /// <summary>
  /// Each Begin must be matched by End before the next movie call, as every caller here does.
  /// </summary>
  private static void Begin(int browserId, string method)
  {
    Function.Call(Hash.BEGIN_SCALEFORM_MOVIE_METHOD, browserId, method);
  }

  private static void End()
  {
    Function.Call(Hash.END_SCALEFORM_MOVIE_METHOD);
  }

  /// <summary>
  /// Pushes an int argument onto the method started by Begin, using a raw-hash native.
  /// </summary>
  private static void AddInt(int v)
  {
    Function.Call((Hash)0xC3D0841A0CC546A6, v);
  }

  /// <summary>
  /// Pushes a bool argument onto the method started by Begin, using a raw-hash native.
  /// </summary>
  private static void AddBool(bool v)
  {
    Function.Call((Hash)0xC58424BA936EB458, v);
  }

  private static void Release(int browserId)
  {
    // The native takes the handle by pointer.
    unsafe { Function.Call(Hash.SET_SCALEFORM_MOVIE_AS_NO_LONGER_NEEDED, (void*)&browserId); }
  }

  /// <summary>
  /// Price per model hash, shared by every site. GetPrice falls back to FallbackPrice for hashes
  /// not listed, including many Arena, Benny's and Elitas models.
  /// </summary>
  private static readonly Dictionary<int, int> PriceByHash = new Dictionary<int, int>
  {
    {-1216765807, 1000000}, {1283517198, 550000}, {1181327175, 4500000}, {1672195559, 9000}, {-38879449, 1835000}, {-365873403, 4350000}, {767087018, 150000}, {295054921, 1825000}, {562680400, 3092250}, {159274291, 1150000},
    {1118611807, 408000}, {-1809822327, 12000}, {-1903012613, 26000}, {-741120335, 459000}, {1596736441, 1475500}, {629969764, 1580000}, {-313185164, 1955000}, {-2115793025, 116000}, {-2140431165, 16000}, {-808831384, 1000000},
    {142944341, 90000}, {1878062887, 149000}, {634118882, 247000}, {359875117, 890000}, {-863358884, 1715000}, {-1041692462, 126000}, {-660007725, 1989500}, {-823509173, 450000}, {-212993243, 2121350}, {-114291515, 15000},
    {-891462355, 15000}, {728350375, 685000}, {1274868363, 610000}, {86520421, 95000}, {1126868326, 16000}, {-349601129, 75000}, {-16948145, 30000}, {850565707, 27000}, {-1205801634, 100000}, {-2128233223, 8000},
    {-48031959, 8000}, {-1269889662, 69000}, {-440768424, 81000}, {-1590337689, 1755600}, {1039032026, 42000}, {-591651781, 1000000}, {1069929536, 23000}, {-1435919434, 25000}, {-32878452, 4750000}, {996383885, 1280000},
    {-1987130134, 1000000}, {444171386, 59850}, {682434785, 1300000}, {-842765535, 398000}, {-1479664699, 715000}, {-305727417, 555000}, {-1576586413, 555000}, {-654498607, 1499000}, {1549126457, 155000}, {1429622905, 610000},
    {-1933242328, 925000}, {117401876, 750000}, {-831834716, 550000}, {-602287871, 982000}, {-304802106, 35000}, {736902334, 35000}, {237764926, 535000}, {-619930876, 2150000}, {165968051, 2140000}, {-1696146015, 155000},
    {-907477130, 598500}, {-713569950, 1900000}, {788747387, 1750000}, {-1193912403, 1995000}, {1254014755, 1775000}, {-1349095620, 1775000}, {2072687711, 195000}, {11251904, 40000}, {-50547061, 1790000}, {1621617168, 1790000},
    {-352682313, 1995000}, {941800958, 904400}, {1307736079, 1650000}, {2006918058, 60000}, {-789894171, 70000}, {-1029730482, 1665000}, {-915234475, 3750000}, {1992041063, 1420000}, {-988501280, 145000}, {-1311154784, 650000},
    {223240013, 650000}, {471399650, 865000}, {-692292317, 1500000}, {6774487, 210000}, {349605904, 225000}, {-1527436269, 1740000}, {390201602, 225000}, {-1566607184, 909000}, {-979292575, 909000}, {-2098954619, 1280000},
    {-2072933068, 525000}, {906642318, 154000}, {330661258, 185000}, {-2030171296, 254000}, {-1045541610, 100000}, {1561920505, 710000}, {661493923, 1145000}, {-1726022652, 1878000}, {1141395928, 1797000}, {-1659004814, 2450000},
    {683047626, 250000}, {108773431, 138000}, {1011753235, 138000}, {784565758, 665000}, {-1728685474, 1510000}, {-1958428933, 1730000}, {127317925, 1500000}, {-754687673, 1795000}, {610429990, 1990000}, {321739290, 225000},
    {1392481335, 1890000}, {1755697647, 1550000}, {-1404136503, 1000000}, {822018448, 412000}, {1532171089, 1845000}, {1483171323, 5750000}, {1591739866, 1795000}, {1279262537, 512000}, {-1130810103, 25000}, {-980573366, 1850000},
    {80636076, 1447000}, {1579902654, 1550000}, {-915704871, 315000}, {-986944621, 725000}, {426742808, 1775000}, {736672010, 1220000}, {-441209695, 2195000}, {-768044142, 1375000}, {-1670998136, 12000}, {686471183, 718000},
    {-768236378, 1870000}, {-1982433631, 1403750}, {-1237253773, 249000}, {723973206, 62000}, {-326143852, 62000}, {2134119907, 378000}, {-2130482718, 1000000}, {-1661854193, 1385000}, {1897744184, 3192000}, {-312295511, 3192000},
    {310284501, 450000}, {-566387422, 95000}, {-1267543371, 565000}, {1323778901, 2750000}, {1753414259, 48000}, {-2120700196, 2305000}, {1748565021, 2355000}, {-1291952903, 795000}, {1121330119, 2472000}, {2035069708, 264000},
    {-1249788006, 1250000}, {2038480341, 1800000}, {-999594302, 1499000}, {-1756021720, 1475000}, {-131348178, 1475000}, {554408685, 1665000}, {-5153954, 205000}, {-591610296, 80000}, {1617472902, 335000}, {-1842748181, 5000},
    {55628203, 5000}, {-1289178744, 55000}, {-391594584, 90000}, {-89291282, 90000}, {-1995326987, 145000}, {-1566741232, 975000}, {-973016778, 1894500}, {1938952078, 3295000}, {-1259134696, 1675000}, {1426219628, 1750000},
    {-1007324375, 1750000}, {-1137532101, 50000}, {-465825307, 1610000}, {-54332285, 597000}, {1909141499, 24000}, {960812448, 2740000}, {-1089039904, 448000}, {499169875, 36000}, {2016857647, 9000}, {-1507230520, 9000},
    {741090084, 120000}, {-1800170043, 32000}, {349315417, 32000}, {722226637, 615000}, {1934384720, 745000}, {1336514315, 5420000}, {1909189272, 940000}, {296357396, 86450}, {75131841, 200000}, {1234311532, 1260000},
    {-1775728740, 35000}, {-261346873, 35000}, {40817712, 1465000}, {-1543762099, 29000}, {1304459735, 1627000}, {-2079788230, 785000}, {1380582820, 1247000}, {-2107990196, 375000}, {884422927, 42000}, {1265391242, 82000},
    {-255678177, 82000}, {-32236122, 2254350}, {1580292663, 1380000}, {-362150785, 835000}, {15219735, 535000}, {301427732, 15000}, {37348240, 90000}, {1115909093, 830000}, {-42959138, 4123000}, {486987393, 195000},
    {600450546, 625000}, {970385471, 3990000}, {-1444114309, 2765000}, {-1132721664, 2165000}, {-2096690334, 331835}, {-478639183, 1280000}, {-178442374, 1465000}, {418536135, 440000}, {-1405937764, 440000}, {-1289722222, 9000},
    {-159126838, 92500}, {-1860900134, 897750}, {2071877360, 897750}, {886934177, 16000}, {-1177863319, 18000}, {931280609, 360000}, {1854776567, 897000}, {1550581940, 1835000}, {893780296, 2025000}, {-331467772, 1965000},
    {-1149725334, 3465000}, {662793086, 1720000}, {-624529134, 60000}, {1051415893, 350000}, {394110044, 350000}, {-1297672541, 240000}, {-1106353882, 240000}, {-214906006, 790000}, {-1582061455, 1970000}, {1484920335, 2290000},
    {-120287622, 15000}, {-1627077503, 790000}, {461465043, 1650000}, {-208911803, 1225000}, {92612664, 40000}, {-121446169, 345000}, {409049982, 580000}, {-64075878, 1370000}, {-402415705, 810000}, {544021352, 100000},
    {-1435527158, 3850350}, {-834353991, 1700000}, {-664141241, 2875000}, {-1372848492, 126350}, {410882957, 126350}, {-1763675285, 1670000}, {691148275, 1303700}, {1269098716, 58000}, {-838099166, 58000}, {-1281684762, 6500000},
    {640818791, 997500}, {469291905, 865000}, {-114627507, 1650000}, {-10917683, 2915000}, {-941272559, 1625000}, {-938068410, 2697500}, {2068293287, 650000}, {482197771, 1735000}, {-1660945322, 995000}, {-1523428744, 67000},
    {1086534307, 67000}, {1233534620, 500000}, {-142942670, 275000}, {-631760477, 275000}, {2044532910, 1775000}, {-2064372143, 87000}, {1046206681, 1225000}, {-1101107018, 1417000}, {-1254331310, 2275000}, {-310465116, 30000},
    {-749299473, 3125500}, {1565978651, 4788000}, {-433375717, 490000}, {-845961253, 742014}, {802856453, 1485000}, {904750859, 27000}, {-2052737935, 43225}, {1945374990, 95760}, {-882629065, 797000}, {-634879114, 12000},
    {-1620126302, 1875000}, {-1848994066, 1500000}, {-1606187161, 100000}, {-1943285540, 585000}, {433954513, 1245000}, {1032823388, 120000}, {-1461482751, 130000}, {1881415402, 1880000}, {1036591958, 2653350}, {-1829436850, 608000},
    {-777172681, 701000}, {-505223465, 1795000}, {884483972, 2750000}, {2069146067, 2750000}, {1348744438, 80000}, {-511601230, 80000}, {1987142870, 1950000}, {408825843, 1268000}, {2100457220, 2170000}, {-431692672, 85000},
    {1488164764, 25000}, {-447711397, 905000}, {-946047670, 2010000}, {867799010, 1420000}, {-808457413, 50000}, {-420911112, 50000}, {-670086588, 1710000}, {-276744698, 2955000}, {-2007026063, 731500}, {345756458, 1842050},
    {-909201658, 9000}, {-1758137366, 880000}, {-377465520, 24000}, {-631322662, 24000}, {-1804415708, 658000}, {-1649536104, 2553600}, {1507916787, 9000}, {1078682497, 400000}, {-223461503, 2950000}, {1968807591, 195000},
    {-773802025, 4950000}, {-1233767450, 5420000}, {-1973172295, 3950000}, {-1674384553, 1000000}, {-1921512137, 4960000}, {1249425552, 4720000}, {-294678663, 1310000}, {1653666139, 320530}, {-1386336041, 1605000}, {-1450650718, 25000},
    {-488123221, 3780000}, {-1883869285, 10000}, {1416471345, 1490000}, {-1150599089, 9000}, {2123327359, 2700000}, {-1386191424, 4455500}, {1076201208, 2075000}, {-1651067813, 32000}, {-1529242755, 1375000}, {239897677, 6855000},
    {-2103821244, 695000}, {1645267888, 9000}, {-1934452204, 132000}, {1737773231, 132000}, {2049897956, 885000}, {1761301369, 2705500}, {-674927303, 648000}, {1873600305, 48000}, {-536105557, 1873000}, {-667151410, 6000},
    {-589178377, 6000}, {-286046740, 1590000}, {234062309, 1595000}, {-1207771834, 22000}, {-2045594037, 22000}, {83136452, 1175000}, {1993851908, 1900000}, {-14495224, 8000}, {1377217886, 1370000}, {-1098802077, 30000},
    {1841130506, 615000}, {2031587082, 615000}, {-410205223, 1610000}, {841808271, 140000}, {-1855505138, 1598000}, {782665360, 1500000}, {-1532697517, 380000}, {-1205689942, 4800000}, {-1693015116, 3125500}, {2136773105, 85000},
    {-975345305, 1596000}, {627094268, 45000}, {916547552, 925000}, {-452604007, 1715000}, {-893578776, 10000}, {-227741703, 10000}, {941494461, 10000}, {1706945532, 1320000}, {1162065741, 13000}, {1475773103, 130000},
    {719660200, 430000}, {-324618589, 2575000}, {-599568815, 35000}, {788045382, 8000}, {-1453280962, 8000}, {1491277511, 1995000}, {-1189015600, 45000}, {989381445, 38000}, {-82626025, 2593500}, {903794909, 990000},
    {1352136073, 1603000}, {-1255452397, 65000}, {-1485523546, 116000}, {1489967196, 208000}, {-507495760, 1300000}, {-746882698, 80000}, {-638562243, 4000000}, {1221512915, 30000}, {-1810806490, 30000}, {1349725314, 95000},
    {873639469, 95000}, {1104234922, 650000}, {-1585673997, 1350000}, {-358638792, 2172000}, {1337041428, 60000}, {-1757836725, 695000}, {1353120668, 2480500}, {-405626514, 2225000}, {-1045911276, 1310000}, {729783779, 49500},
    {775514032, 2115000}, {743478836, 120000}, {-102335483, 1130000}, {321186144, 1272000}, {1923400478, 71000}, {-401643538, 277000}, {-1477580979, 10000}, {-1700874274, 3657500}, {1545842587, 850000}, {-2098947590, 875000},
    {1447690049, 2380000}, {1747439474, 2240000}, {1089816240, 2440500}, {1723137093, 10000}, {191916658, 2238000}, {1741861769, 500000}, {-1961627517, 30000}, {1692272545, 3800000}, {886810209, 2500000}, {301304410, 670000},
    {987469656, 1224000}, {872704284, 1718000}, {-291021213, 1718000}, {1123216662, 250000}, {384071873, 110000}, {699456151, 11000}, {-1035489563, 590000}, {-1894894188, 38000}, {687627128, 3074500}, {500482303, 909000},
    {1663218586, 2200000}, {1951180813, 345000}, {-461850249, 1500000}, {-1008861746, 55000}, {-1244461404, 55000}, {-1134706562, 1980000}, {972671128, 375000}, {-1071380347, 375000}, {-1210451983, 2108050}, {-1508420500, 1195000},
    {-956048545, 650000}, {-2096818938, 1263500}, {1180875963, 1406000}, {272929391, 1329000}, {-893984159, 1675000}, {167522317, 1877500}, {1031562256, 2825000}, {1044193113, 2325000}, {1836027715, 75000}, {1489874736, 2500000},
    {-1358197432, 2310000}, {858355070, 4870000}, {1455990255, 4250000}, {1504306544, 998000}, {-165394758, 998000}, {-1558399629, 378000}, {-1168952148, 498000}, {-1881846085, 1862000}, {101905590, 550000}, {-663299102, 550000},
    {1887331236, 816000}, {1043222410, 4100000}, {1456744817, 718000}, {268758436, 718000}, {-982130927, 1602000}, {-122993285, 705000}, {408192225, 500000}, {-376434238, 2515000}, {2067820283, 2550000}, {1534326199, 1140000},
    {338562499, 240000}, {-140902153, 9000}, {1939284556, 1535000}, {740289177, 2214000}, {-1600252419, 3790500}, {-49115651, 596000}, {-1540373595, 1785000}, {1102544804, 695000}, {298565713, 192000}, {2014313426, 1630000},
    {-857356038, 895000}, {-1492917079, 995000}, {-825837129, 21000}, {-1758379524, 21000}, {372621319, 2295000}, {-1242608589, 3750000}, {-1353081087, 630000}, {-498054846, 195000}, {669204833, 2980000}, {-391595372, 875000},
    {-998177792, 2250000}, {-1372798934, 1605000}, {447548909, 3724000}, {-1622444098, 150000}, {989294410, 150000}, {-1240172147, 1790000}, {-609625092, 356000}, {1456336509, 1285000}, {1373123368, 120000}, {579912970, 120000},
    {1777363799, 15000}, {-1912017790, 658350}, {1644055914, 870000}, {1581459400, 845000}, {-1930048799, 845000}, {-210308634, 1100000}, {-618617997, 95000}, {1966698497, 1611000}, {917809321, 2375000}, {1203490606, 253000},
    {-1778998583, 2885000}, {1871995513, 485000}, {-1896488056, 1205000}, {1693751655, 485000}, {65402552, 16000}, {1026149675, 1000000}, {838982985, 900000}, {655665811, 2820000}, {-1403128555, 725000}, {1284356689, 2400000},
    {-1122289213, 60000}, {-1193103848, 60000}, {1862507111, 812000}, {-1009268949, 99000}, {-570033273, 122000}, {-682108547, 1925000}, {-1858654120, 1615000}, {758895617, 950000}, {-1829802492, 1135000}, {-1948949064, 5335000},
    {-1960756985, 3115000}, {-1628000569, 5005000}, {340154634, 3515000}, {1737348074, 3946000}, {819197656, 1097000}, {-1321131184, 5125000}, {1492612435, 3400000}, {2042703219, 5620000}, {-1232836011, 2475000}, {1452003510, 4800000},
    {287906327, 4435000}, {1181339704, 2997000}, {617517171, 5370000}, {1891140410, 4150000}, {-2022972089, 2395000}, {-1419130662, 1425000}, {-277011826, 2810000}, {-2060419754, 645000}, {1494708164, 2650000}, {679458690, 1394000},
    {-39084089, 5835000}, {-978456382, 3090000}, {-1932115890, 1597500}, {1131912276, 800}, {448402357, 800}, {-186537451, 2000}, {-1233807380, 10000}, {1127861609, 10000}, {-400295096, 10000}, {-897824023, 50000},
    {-1983622024, 50000},
  };

  /// <summary>
  /// Models whose selected swatch picks a livery rather than a colour, both on spawn and in garage
  /// files.
  /// </summary>
  private static readonly HashSet<int> LiverySelectionModels = new HashSet<int>() { 345756458 };

  /// <summary>
  /// Configured sites keyed by browser site id, each mapping vehicle page ids to model hashes. Only
  /// the sites with ids 10 and 16 and Warstock also map pages to owned-array indexes (IdToSbv), so
  /// only there does BlockOwnership mark ownership. Arena sets its own SuccessPage.
  /// </summary>
  public static readonly Dictionary<int, SiteConfig> Sites = new Dictionary<int, SiteConfig>
  {
    { 10, new SiteConfig {
        WebsiteId = 10, SiteName = "WWW_LEGENDARYMOTORSPORT_NET",
        IdToHash = new Dictionary<int, int>
        {
          {3,758895617},{4,1545842587},{5,1051415893},{6,-1311154784},{7,-1291952903},{8,-1216765807},{9,-433375717},{10,330661258},{11,338562499},{17,-1696146015},
          {18,2072687711},{19,108773431},{20,-5153954},{21,-1995326987},{22,418536135},{23,1032823388},{24,-1461482751},{25,-1934452204},{26,1737773231},{27,-2098947590},
          {28,1123216662},{29,-566387422},{30,544021352},{31,37348240},{32,11251904},{33,-1622444098},{35,384071873},{36,-1041692462},{37,-1045541610},{38,117401876},
          {39,-1297672541},{40,-142942670},{41,408192225},{42,-1403128555},{43,486987393},{44,767087018},{45,108773431},{46,-1041692462},{47,1545842587},{48,-1622444098},
          {49,1836027715},{50,1011753235},{51,1011753235},{52,-1089039904},{53,941800958},{54,640818791},{55,-1479664699},{56,349605904},{58,784565758},{60,1987142870},
          {61,-1566741232},{62,1663218586},{63,-1353081087},{64,-498054846},{65,1581459400},{66,906642318},{67,-2030171296},{68,-1660945322},{69,-1943285540},{70,1102544804},
          {71,1878062887},{72,634118882},{73,-1485523546},{74,1489967196},{75,-602287871},{76,1426219628},{77,1274868363},{78,1203490606},{79,-1930048799},{80,2123327359},
          {81,-1757836725},{82,-1829802492},{83,234062309},{84,-1232836011},{85,2067820283},{86,482197771},{87,819197656},{88,-405626514},{89,-674927303},{90,-255678177},
          {91,-1758137366},{92,272929391},{93,1234311532},{94,-1405937764},{95,719660200},{96,-982130927},{97,223240013},{98,1504306544},{99,1939284556},{100,917809321},
          {101,1392481335},{102,2049897956},{103,-998177792},{104,1561920505},{105,-1848994066},{106,1352136073},{107,-313185164},{108,-2079788230},{109,600450546},{110,-410205223},
          {111,867799010},{112,-1529242755},{113,903794909},{114,838982985},{115,661493923},{116,-391595372},{117,1909189272},{118,-1259134696},{119,1031562256},{120,-376434238},
          {121,-2120700196},{122,-1134706562},{123,-214906006},{124,500482303},{125,321186144},{126,-54332285},{127,1591739866},{128,-507495760},{129,-1168952148},{130,1279262537},
          {131,-1566607184},{132,-331467772},{133,-1566607184},{134,1044193113},{135,686471183},{136,-941272559},{137,-1829436850},{138,-682108547},{139,916547552},{140,-208911803},
          {141,-324618589},{142,-664141241},{143,1323778901},{144,-1620126302},{145,-447711397},{146,-834353991},{147,301304410},{148,1456336509},{149,340154634},{150,-1132721664},
          {151,-1960756985},{152,960812448},{153,83136452},{154,-1728685474},{155,-1358197432},{156,1492612435},{157,1181339704},{158,-1149725334},{159,-1858654120},{160,-1726022652},
          {161,-1582061455},{162,-1540373595},{163,1755697647},{164,-1244461404},{165,2038480341},{166,1304459735},{170,1141395928},{171,1353120668},{172,1993851908},{173,359875117},
          {174,-1527436269},{175,461465043},{176,629969764},{177,1532171089},{178,655665811},{179,-915234475},{180,-1444114309},{181,775514032},{182,-165394758},{183,-754687673},
          {184,-10917683},{185,-893984159},{186,-505223465},{187,669204833},{188,2100457220},{189,-1933242328},{190,-1386336041},{191,1076201208},{192,1748565021},{194,1447690049},
          {195,165968051},{196,610429990},{197,-863358884},{198,-38879449},{199,-122993285},{200,-223461503},{201,1121330119},{202,-946047670},{203,-999594302},{204,-1958428933},
          {205,1881415402},{206,-660007725},{207,1484920335},{208,127317925},{209,687627128},{210,471399650},{211,-1585673997},{212,1761301369},{213,554408685},{214,893780296},
          {215,1596736441},{216,1380582820},{217,-938068410},{218,-1778998583},{219,-1007324375},{220,-277011826},{221,-978456382},{222,1494708164},{223,-1932115890},{224,-2022972089}
        },
        IdToSbv = new Dictionary<int, int>
        {
          {3,0},{4,1},{5,2},{6,3},{7,4},{8,5},{9,6},{10,7},{11,46},{17,70},
          {18,71},{19,72},{20,56},{21,50},{22,44},{23,47},{24,73},{25,74},{26,75},{27,76},
          {28,55},{29,95},{30,96},{31,97},{32,98},{33,77},{35,45},{36,49},{37,48},{38,109},
          {39,111},{40,114},{41,112},{42,115},{43,116},{44,110},{45,117},{46,118},{47,119},{48,120},
          {49,121},{50,165},{51,166},{52,169},{53,172},{54,182},{55,220},{56,221},{58,222},{60,216},
          {61,214},{62,223},{63,225},{64,218},{65,219},{66,235},{67,236},{68,238},{69,239},{70,242},
          {71,233},{72,234},{73,240},{74,241},{75,248},{76,261},{77,262},{78,263},{79,259},{80,260},
          {81,264},{82,265},{83,266},{84,267},{85,279},{86,280},{87,281},{88,292},{89,293},{90,294},
          {91,312},{92,313},{93,319},{94,320},{95,321},{96,322},{97,325},{98,326},{99,327},{100,328},
          {101,352},{102,355},{103,353},{104,367},{105,368},{106,372},{107,373},{108,374},{109,375},{110,376},
          {111,377},{112,378},{113,379},{114,383},{115,382},{116,384},{117,386},{118,391},{119,393},{120,394},
          {121,397},{122,396},{123,398},{124,405},{125,411},{126,412},{127,443},{128,444},{129,445},{130,446},
          {132,448},{134,459},{135,460},{136,461},{137,462},{138,463},{139,470},{140,474},{141,475},{142,476},
          {143,477},{144,478},{145,479},{146,499},{147,489},{148,490},{149,491},{150,492},{151,493},{152,494},
          {153,495},{154,515},{155,512},{156,513},{157,514},{158,519},{159,543},{160,537},{161,540},{162,542},
          {163,538},{164,548},{165,550},{166,551},{170,554},{171,555},{172,556},{173,557},{174,558},{175,559},
          {176,560},{177,561},{178,562},{179,563},{180,564},{181,570},{182,571},{183,572},{184,573},{185,569},
          {186,574},{187,591},{188,585},{189,597},{190,595},{191,592},{192,594},{194,611},{195,612},{196,613},
          {197,624},{198,625},{199,626},{200,643},{201,647},{202,648},{203,645},{204,644},{205,646},{206,659},
          {207,660},{208,658},{209,667},{210,670},{211,668},{212,666},{213,669},{214,680},{215,681},{216,682},
          {217,683},{218,684},{219,685},{220,688},{221,689},{222,690},{223,691},{224,692}
        }
    } },
    { 16, new SiteConfig {
        WebsiteId = 16, SiteName = "WWW_SOUTHERNSANANDREASSUPERAUTOS_COM",
        IdToHash = new Dictionary<int, int>
        {
          {3,-746882698},{4,-1122289213},{5,-1800170043},{6,-825837129},{7,-1177863319},{8,418536135},{9,384071873},{10,338562499},{11,1032823388},{12,-1045541610},
          {13,-1041692462},{14,-1995326987},{15,1126868326},{16,-1189015600},{17,1909141499},{18,-1130810103},{19,1123216662},{20,-5153954},{21,142944341},{22,2006918058},
          {23,2136773105},{24,-391594584},{25,-511601230},{26,-114291515},{27,1672195559},{28,-893578776},{29,-140902153},{30,-2128233223},{31,-909201658},{32,788045382},
          {33,55628203},{38,-16948145},{39,-1670998136},{40,-89291282},{41,301427732},{42,-1193103848},{43,-891462355},{44,-1961627517},{45,-349601129},{46,92612664},
          {47,1488164764},{48,-1435919434},{49,-1661854193},{50,-1207771834},{51,-599568815},{52,989381445},{53,-1453280962},{54,-667151410},{55,-1809822327},{56,-1903012613},
          {57,1069929536},{58,-789894171},{59,-1775728740},{60,-1289722222},{61,886934177},{62,-310465116},{63,-1883869285},{64,-1651067813},{65,1645267888},{66,-1477580979},
          {67,1723137093},{68,1777363799},{69,80636076},{70,-591610296},{71,499169875},{72,-377465520},{73,1349725314},{74,873639469},{75,-1205801634},{76,1373123368},
          {77,75131841},{78,841808271},{79,-431692672},{80,1078682497},{81,1507916787},{82,-14495224},{83,699456151},{84,65402552},{85,-1269889662},{86,-2045594037},
          {87,-1150599089},{88,-304802106},{89,736902334},{90,-1008861746},{91,743478836},{92,1265391242},{93,-159126838},{94,92612664},{95,-1543762099},{96,-624529134},
          {97,1269098716},{98,-634879114},{99,1348744438},{100,1162065741},{101,-1255452397},{102,1221512915},{103,-1894894188},{104,1753414259},{105,296357396},{106,-2107990196},
          {107,-1372848492},{108,410882957},{109,723973206},{110,1039032026},{111,1923400478},{112,-401643538},{113,-915704871},{114,349315417},{115,237764926},{116,-589178377},
          {117,729783779},{118,-631760477},{119,-1106353882},{120,-831834716},{121,2068293287},{122,972671128},{123,1475773103},{124,-777172681},{125,1887331236},{126,1549126457},
          {127,101905590},{128,-663299102},{129,683047626},{130,390201602},{131,86520421},{132,-2103821244},{133,-1071380347},{134,741090084},{135,-2140431165},{137,2035069708},
          {138,-1606187161},{139,822018448},{140,-2115793025},{141,-1009268949},{142,-570033273},{143,6774487},{144,-1404136503},{145,1873600305},{146,-609625092},{147,-440768424},
          {148,1491277511},{149,-1523428744},{150,-1558399629},{151,1026149675},{152,-618617997},{153,-1289178744},{154,-1842748181},{155,1841130506},{156,1104234922},{157,1871995513},
          {158,-1532697517},{159,15219735},{160,1741861769},{161,-121446169},{162,1617472902},{163,-1267543371},{164,931280609},{165,1046206681},{166,1115909093},{167,-988501280},
          {168,-986944621},{169,2016857647},{170,-227741703},{171,627094268},{172,-1450650718},{173,-808457413},{174,-808831384},{175,1337041428},{176,850565707},{177,-1137532101},
          {178,884422927},{179,345756458},{180,-420911112},{181,-591651781},{187,-49115651},{188,1456744817},{189,-286046740},{190,722226637},{191,1854776567},{192,1862507111},
          {193,-882629065},{194,-362150785},{195,-2096690334},{196,310284501},{197,-1804415708},{198,1934384720},{199,-1349095620},{200,1118611807},{201,409049982},{202,-1756021720},
          {203,2031587082},{204,1693751655},{205,987469656},{206,872704284},{207,408825843},{208,740289177},{210,2134119907},{216,-2098954619},{217,-631322662},{221,-1810806490},
          {222,-838099166},{223,-1045911276},{224,1429622905},{225,1644055914},{226,-857356038},{227,-1492917079},{228,-1193912403},{229,1377217886},{230,426742808},{231,-1507230520},
          {232,-452604007},{233,579912970},{234,-291021213},{235,736672010},{236,1416471345},{239,-619930876},{240,-261346873},{241,662793086},{242,-670086588},{243,-1855505138},
          {244,-294678663},{245,-64075878},{246,-1758379524},{247,1706945532},{248,-768236378},{249,40817712},{250,-461850249},{251,268758436},{252,-131348178},{253,-1249788006},
          {254,1550581940},{255,996383885},{256,-1627077503},{257,-1035489563},{258,-1763675285},{259,-654498607},{260,-979292575},{261,-536105557},{262,802856453},{263,1336514315},
          {264,-465825307},{265,-478639183},{266,-741120335},{267,-1029730482},{268,372621319},{269,-441209695},{271,-768044142},{272,-178442374},{273,167522317},{274,-1372798934},
          {275,-1240172147},{276,1307736079},{277,-1896488056},{278,1579902654},{279,1968807591},{280,1992041063},{281,1534326199},{282,-973016778},{283,-1982433631},{284,1580292663},
          {285,-1101107018},{286,691148275},{287,1966698497},{288,-1508420500},{289,-402415705},{290,-358638792},{291,-2060419754},{292,679458690},{293,-1419130662}
        },
        IdToSbv = new Dictionary<int, int>
        {
          {3,39},{4,40},{5,41},{6,42},{7,43},{8,44},{9,45},{10,46},{11,47},{12,48},
          {13,49},{14,50},{15,51},{16,52},{17,53},{18,54},{19,55},{20,56},{21,57},{22,58},
          {23,59},{24,60},{25,61},{26,62},{27,63},{28,64},{29,65},{30,66},{31,67},{32,68},
          {33,69},{38,89},{39,90},{40,91},{41,92},{42,93},{43,94},{44,88},{45,99},{46,100},
          {47,101},{48,103},{49,104},{50,105},{51,106},{52,108},{53,107},{54,139},{55,128},{56,129},
          {57,130},{58,131},{59,132},{60,133},{61,134},{62,135},{63,136},{64,137},{65,138},{66,140},
          {67,141},{68,142},{69,122},{70,123},{71,124},{72,125},{73,126},{74,127},{75,143},{76,144},
          {77,145},{78,146},{79,147},{80,149},{81,150},{82,151},{83,152},{84,153},{85,154},{86,155},
          {87,156},{88,157},{89,158},{90,159},{91,161},{92,168},{93,167},{94,170},{95,189},{96,190},
          {97,191},{98,193},{99,194},{100,195},{101,196},{102,197},{103,198},{104,174},{105,175},{106,176},
          {107,180},{108,181},{109,204},{110,202},{111,203},{112,206},{113,207},{114,208},{115,209},{116,211},
          {117,210},{118,213},{119,212},{120,231},{121,232},{122,246},{123,255},{124,268},{125,269},{126,270},
          {127,271},{128,272},{129,273},{130,274},{131,275},{132,276},{133,277},{134,278},{135,282},{137,283},
          {138,284},{139,285},{140,286},{141,287},{142,288},{143,289},{144,290},{145,291},{146,295},{147,296},
          {148,297},{149,298},{150,299},{151,300},{152,301},{153,302},{154,303},{155,354},{156,370},{157,371},
          {158,380},{159,381},{160,369},{161,385},{162,387},{163,388},{164,389},{165,390},{166,392},{167,399},
          {168,395},{169,415},{170,416},{171,417},{172,418},{173,424},{174,419},{175,420},{176,421},{177,423},
          {178,422},{179,414},{180,410},{181,458},{187,441},{188,442},{189,449},{190,464},{191,465},{192,466},
          {193,467},{194,468},{195,440},{196,469},{197,471},{198,472},{199,473},{200,503},{201,504},{202,502},
          {203,497},{204,498},{205,501},{206,500},{207,505},{208,496},{210,507},{216,506},{217,509},{221,511},
          {222,510},{223,520},{224,521},{225,522},{226,534},{227,535},{228,536},{229,541},{230,539},{231,546},
          {232,545},{233,544},{234,547},{235,549},{236,552},{239,565},{240,566},{241,567},{242,568},{243,575},
          {244,576},{245,577},{246,578},{247,579},{248,580},{249,581},{250,586},{251,587},{252,588},{253,598},
          {254,593},{255,596},{256,589},{257,590},{258,600},{259,603},{260,604},{261,601},{262,602},{263,610},
          {264,623},{265,619},{266,621},{267,627},{268,628},{269,622},{271,618},{272,620},{273,629},{274,630},
          {275,638},{276,639},{277,640},{278,641},{279,642},{280,661},{281,662},{282,663},{283,676},{284,672},
          {285,671},{286,673},{287,674},{288,675},{289,686},{290,687},{291,693},{292,694},{293,695}
        }
    } },
    { WarstockWebsiteId, new SiteConfig {
        WebsiteId = WarstockWebsiteId, SiteName = "WWW_WARSTOCK_D_CACHE_D_AND_D_CARRY_COM",
        IdToHash = new Dictionary<int, int>
        {
          {3,782665360},{5,-823509173},{7,-50547061},{8,788747387},{10,321739290},{17,1283517198},{18,-120287622},{20,-2072933068},{21,-713569950},
          {24,904750859},{27,-1098802077},{28,-2130482718},{29,-1237253773},{30,-845961253},{31,444171386},{32,-1600252419},{33,970385471},{34,-1860900134},{35,2071877360},
          {36,-2052737935}, {37,-82626025}, {38,-2096818938}, {39,-2064372143}, {40,-2007026063}, {41,1233534620}, {42,-326143852}, {43,-114627507}, {44,1621617168}, {45,-305727417},
          {46,-312295511}, {47,-1649536104}, {48,1180875963}, {49,-1590337689}, {50,682434785}, {51,-1912017790}, {52,941494461}, {53,989294410}, {64,562680400}, {65,1897744184},
          {66,-32236122}, {67,884483972}, {68,-1210451983}, {69,-1881846085}, {70,159274291}, {71,433954513}, {72,-1281684762}, {73,-749299473}, {74,-975345305}, {75,-1700874274},
          {76,1043222410}, {77,-1386191424}, {78,1565978651}, {79,1036591958}, {80,-32878452}, {81,-42959138}, {82,-1242608589}, {91,1483171323}, {92,886810209}, {93,-1693015116},
          {94,-692292317}, {95,-1435527158}, {96,1181327175}, {97,1489874736}, {98,-212993243}, {99,447548909}, {100,1254014755}, {111,1945374990}, {112,1653666139}, {113,2044532910},
          {114,-638562243}, {115,1692272545}, {116,2069146067}, {117,1938952078}, {118,-907477130}, {119,-1987130134}, {120,1747439474}, {121,469291905}, {122,-48031959}, {123,1284356689},
          {124,-1254331310}, {125,394110044}, {148,-365873403}, {149,295054921}, {151,-980573366}, {152,1086534307}, {153,-276744698}, {155,-102335483},
          {156,1455990255}, {157,298565713}, {158,2014313426}, {159,-210308634}, {161,-1576586413}, {162,-956048545}, {164,191916658}, {165,239897677}, {166,-1659004814},
          {167,-1233767450}, {169,-1973172295}, {170,-1674384553}, {171,-1205689942}, {172,728350375}, {173,-842765535}, {174,1249425552}, {175,1452003510}, {176,1737348074},
          {177,-1628000569}, {178,-773802025}, {179,-1948949064}, {180,-1321131184}, {181,2042703219}, {182,1891140410}, {183,1951180813}, {184,-488123221}, {185,-352682313},
          {186,858355070}, {187,1089816240}, {188,-1921512137}, {189,617517171}, {190,287906327}, {191,-39084089},
        },
        IdToSbv = new Dictionary<int, int>
        {
          {3,17},{5,22},{7,19},{8,20},{10,21},{17,82},{18,85},{20,84},{21,83},{24,86},
          {27,87},{28,81},{29,148},{30,160},{31,171},{32,187},{33,177},{34,178},{35,179},{36,183},
          {37,185},{38,186},{39,192},{40,184},{41,200},{42,205},{43,237},{44,254},{45,256},{46,304},
          {47,305},{48,306},{49,307},{50,308},{51,309},{52,310},{53,311},{64,329},{65,330},{66,331},
          {67,332},{68,333},{69,334},{70,335},{71,336},{72,337},{73,339},{74,340},{75,341},{76,343},
          {77,344},{78,345},{79,346},{80,347},{81,348},{82,356},{91,358},{92,359},{93,360},{94,361},
          {95,362},{96,363},{97,364},{98,365},{99,366},{100,400},{111,403},{112,404},{113,406},{114,407},
          {115,408},{116,409},{117,480},{118,481},{119,482},{120,483},{121,484},{122,485},{123,486},{124,487},
          {125,488},{148,523},{149,524},{151,525},{152,526},{153,527},{155,528},{156,529},{157,530},{158,531},{159,532},
          {161,583},{162,450},{164,607},{165,609},{166,608},{167,614},{169,615},{170,616},{171,617},{172,632},
          {173,631},{174,636},{175,637},{176,635},{177,634},{178,633},{179,650},{180,651},{181,652},{182,653},
          {183,649},{184,654},{185,655},{186,656},{187,665},{188,664},{189,679},{190,678},{191,696}
        }
    } },
   { ArenaWebsiteId, new SiteConfig {
    WebsiteId = ArenaWebsiteId, SiteName = "WWW_ARENAWAR_TV", SuccessPage = "VEHICLE_D_PURCHASED",
    IdToHash = new Dictionary<int, int>
    {
      {21,-801550069},{22,679453769},{23,1909700336},{24,2139203625},{25,-1890996696},
      {26,2038858402},{27,-1146969353},{28,1542143200},{29,-579747861},{30,444994115},
      {31,1637620610},{32,-755532233},{33,540101442},{34,-1106120762},{35,-1478704292},
      {36,943785297},{37,-913589546},{38,-2061049099},{39,-986944621},{40,1009171724},
      {41,628003514},{42,741090084}
    }
   }},
    { BennysWebsiteId, new SiteConfig {
        WebsiteId = BennysWebsiteId, SiteName = "WWW_BENNYSORIGINALMOTORWORKS_COM",
        IdToHash = new Dictionary<int, int>
        {
            {15,-1361687965},{16,-2040426790},{17,1896491931},{18,-1126264336},{19,-1790546981},{20,-1013450936},
            {21,2006667053},{22,-899509638},{23,-1797613329},{24,223258115},{26,872704284},{27,633712403},
            {28,1119641113},{29,-2039755226},{30,-482719877},{31,1093792632},{32,1790834270},{33,-757735410},
            {34,196747873},{35,-2022483795},{36,1074745671},{37,-2124201592},{38,1026149675},{39,75131841},
            {40,722226637},{41,1871995513},{42,1830407356},{43,1644055914},{44,1104234922},{45,1429622905},
            {46,-893984159}
        }
    } },
    { ElitasWebsiteId, new SiteConfig {
        WebsiteId = ElitasWebsiteId, SiteName = "WWW_ELITASTRAVEL_COM",
        IdToHash = new Dictionary<int, int>
        {
            {3,970356638},{4,-1214505995},{5,-644710429},{6,621481054},{7,-2122757008},{8,744705981},
            {15,-1660661558},{16,-1890589379},{17,-1746576111},{18,1981688531},{19,-1673356438},{20,1341619767},
            {21,165154707},{22,1824333165},{23,-901163259},{24,-339587598},{25,1077420264},{26,-1214293858},
            {27,1075432268},{28,-2011477158},{29,1178228939},{30,-1845487887},{31,-1295027632},{32,-1007528109},
            {33,-1523619738},{34,-1984275979},{35,-392675425},{36,-1763555241},{37,-1500177060},{38,-307958377},
            {39,-477831899},{40,84351789}
        }
    } },
    { PandMWebsiteId, new SiteConfig {
        WebsiteId = PandMWebsiteId, SiteName = "WWW_PANDMCYCLES_COM",
        IdToHash = new Dictionary<int, int>
        {
            {3,1131912276},{4,-186537451},{5,1127861609},{6,-1233807380},{7,-400295096},
            {8,448402357},{9,-897824023},{10,-1983622024}
        }
    } }
  };
}
