/*
 * Event arguments that carry a text message for a failed ad load.
 */
#region

using System;
using UnityEngine;

#endregion

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
