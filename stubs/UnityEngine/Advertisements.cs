// Stands in for Unity Ads: no ad network is reached, so no ad plays, and each answers as it closes, in the next frame.
using System;
using System.Collections;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // the answer of the ads that follow: Failed, unless a test's own call sets another
        public static ShowResult result = ShowResult.Failed;

        /// <summary>
        /// Does nothing, while Unity's starts the ads service.
        /// </summary>
        public static void Initialize(string gameId) { }

        public static void Show(string placementId, ShowOptions options) => PlayerLoop.Run(Close(options, result));

        static IEnumerator Close(ShowOptions options, ShowResult answer)
        {
            yield return null;
            options.resultCallback(answer);
        }
    }
}
