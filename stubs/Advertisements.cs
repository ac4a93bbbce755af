// Stand-in for the ad network's Unity package: only the members that src/ calls. An ad is printed
// as it shows; with the environment variable ADS_NO_FILL set, no ad is ever ready.
using System;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// How a shown ad ended.
    /// </summary>
    public enum ShowResult
    {
        Failed,
        Finished
    }

    /// <summary>
    /// Options of a shown ad: who hears how it ended.
    /// </summary>
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>
    /// The ad network: full-screen ads and one banner slot.
    /// </summary>
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        public static bool IsReady() => initialized && Environment.GetEnvironmentVariable("ADS_NO_FILL") == null;

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            bool ready = IsReady();
            if (ready) Console.WriteLine("ad " + placementId + " shown");
            showOptions?.resultCallback?.Invoke(ready ? ShowResult.Finished : ShowResult.Failed);
        }

        /// <summary>
        /// The banner slot.
        /// </summary>
        public static class Banner
        {
            public static void Show(string placementId)
            {
                Console.WriteLine("ad " + placementId + " shown");
            }

            public static void Hide()
            {
                Console.WriteLine("ad banner hidden");
            }
        }
    }
}
