// Stand-in for the SocialWorker plug-in (SWorker), which opens the phone's share sheet. This is
// a stand-in: there is no device here, so the message to be shared is printed instead.
using UnityEngine;

namespace SWorker
{
    public static class SocialWorker
    {
        public static void CreateChooser(string message)
        {
            Debug.Log("Share: " + message);
        }
    }
}
