/*
 * Delegate signature for reporting progress on an id, with a callback that receives a bool result.
 */
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi.Multiplayer;

    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
