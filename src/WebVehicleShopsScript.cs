/*
 * Forwards the game's tick and abort events to the static WebVehicleShops methods, polling on
 * every frame.
 */
using GTA;
public class WebVehicleShopsScript : Script {
    public WebVehicleShopsScript() {
        // An interval of zero makes the Tick handler run on every script frame.
        Interval = 0;
        Tick += delegate { WebVehicleShops.Update(); };
        Aborted += delegate { WebVehicleShops.FinalizeOnAbort(); };
    }
}
public enum ItemName { MOC, Avenger, Terrorbyte, Kosatka, ArenaWorkshop }
