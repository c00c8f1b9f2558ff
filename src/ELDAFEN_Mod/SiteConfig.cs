/*
 * Per-site settings: id, name, success and failure page keys with defaults, and two int-to-int
 * lookup dictionaries.
 */
using System.Collections.Generic;

namespace ELDAFEN_Mod
{
    public sealed class SiteConfig
    {
        public int WebsiteId;
        public string SiteName;
        public string SuccessPage = "PURCHASE_D_SUCCESS";
        public string FailPage = "PURCHASE_D_FAILED";
        public Dictionary<int, int> IdToHash;
        public Dictionary<int, int> IdToSbv;
    }
}
