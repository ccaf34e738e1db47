/*
 * Picks the Play Games client implementation and holds the plugin version constants. In the editor
 * the factory returns a DummyClient. Anywhere else it builds a NativeClient from the given
 * configuration around an AndroidClient. PluginVersion contains only constants.
 */
namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.OurUtils;
    using UnityEngine;
    using GooglePlayGames.Native;
    using GooglePlayGames.Android;
    using Logger = GooglePlayGames.OurUtils.Logger;

    internal class PlayGamesClientFactory
    {
        internal static IPlayGamesClient GetPlatformPlayGamesClient(PlayGamesClientConfiguration config)
        {
            // Only one client is available on Android
            if (Application.isEditor)
            {
                Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
                return new DummyClient();
            }

            Logger.d("Creating Android IPlayGamesClient Client");
            // Every player build that is not the editor gets this client, whatever the platform.
            return new NativeClient(config, new AndroidClient());
        }
    }

    // Class representing the current Google Play Games plugin version.
    public class PluginVersion
    {
        public const string VersionKeyCPP  = "00911";
        public const string VersionKeyU5   = "00915";
        public const string VersionKey27Patch = "00927a";
        public const string VersionKeyJarResolver  = "00928";
        public const string VersionKeyNativeCRM  = "00930";
        public const string VersionKeyJNIStats  = "00934";
        public const string VersionKeyJarResolverDLL = "00935";

        public const int    VersionInt     = 2358;
        public const string VersionString  = "0.9.36";
        /// <summary>
        /// VersionKey is the digits of VersionString, zero-padded: 0.9.36 becomes 00936.
        /// </summary>
        public const string VersionKey     = "00936";

        public const int MinGmsCoreVersionCode = 8487000;
        public const string PlayServicesVersionConstraint = "9+";
    }
}
