/*
 * Builds lists of domain CorePlayer and CoreRecorder objects, one for each device that IxvoRix
 * enumerates. The unqualified names refer to the PrideRia.Domain.Audio.Core types through the
 * aliases, while IxvoRix.* are the library types.
 */
using System;
using System.Collections.Generic;
using PrideRia.Domain.Audio.Core;
using CorePlayer = PrideRia.Domain.Audio.Core.CorePlayer;
using CoreRecorder = PrideRia.Domain.Audio.Core.CoreRecorder;

internal sealed class DeviceLister
{
    internal static List<CorePlayer> ListPlayers()
    {
        List<CorePlayer> players = new List<CorePlayer>();
        foreach (IxvoRix.CorePlayer player in IxvoRix.CorePlayer.GetPlayers())
        {
            String id = player.Id;
            // The Id is copied before Close, so each enumerated library device is closed and only
            // its Id is carried into the new domain object.
            player.Close();
            players.Add(new CorePlayer(id));
        }
        return players;
    }

    internal static List<CoreRecorder> ListRecorders()
    {
        List<CoreRecorder> recorders = new List<CoreRecorder>();
        foreach (IxvoRix.CoreRecorder recorder in IxvoRix.CoreRecorder.GetRecorders())
        {
            String id = recorder.Id;
            recorder.Close();
            recorders.Add(new CoreRecorder(id));
        }
        return recorders;
    }
}
