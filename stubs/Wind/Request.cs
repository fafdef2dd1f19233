// Stand-in for the Wind ad SDK (Wind.Advertisements): an ad request, the placement an ad is
// loaded for and the user it is shown to, with extra options (none by default).
using System.Collections.Generic;

namespace Wind.Advertisements
{
    public class Request
    {
        public string PlacementId { get; set; }

        public string UserId { get; set; }

        public Dictionary<string, string> options { get; set; } = new Dictionary<string, string>();
    }
}
