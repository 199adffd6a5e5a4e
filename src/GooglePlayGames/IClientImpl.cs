/*
 * Platform hooks: native configuration, token client creation, player stats fetched through a raw
 * API client pointer, and popup gravity.
 */
using GooglePlayGames.BasicApi;
using System;
using UnityEngine;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }
}
