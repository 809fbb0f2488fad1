/*
 * Shared helpers for the tests. Recorder subscribes to named events through EventManager and keeps
 * what arrives until it is disposed. Fixture resets Game's static state to a small game with the
 * first player on turn. Test parallelization is turned off because Game and EventManager hold
 * static state that every test shares.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Records what the game triggers by name while a test runs, and stops listening when disposed.
/// </summary>
public sealed class Recorder : IDisposable
{
    /// <summary>
    /// Events and Payloads grow together, one entry per triggered event in arrival order.
    /// </summary>
    public readonly List<string> Events = new List<string>();
    /// <summary>
    /// Baloon collects only the baloonChange payloads, cast to string.
    /// </summary>
    public readonly List<string> Baloon = new List<string>();
    public readonly List<object> Payloads = new List<object>();
    private readonly List<KeyValuePair<string, UnityAction<object>>> listeners = new List<KeyValuePair<string, UnityAction<object>>>();

    public Recorder(params string[] names)
    {
        foreach (string name in names)
        {
            string eventName = name;
            UnityAction<object> listener = ob =>
            {
                Events.Add(eventName);
                Payloads.Add(ob);
                if (eventName == "baloonChange") Baloon.Add((string)ob);
            };
            EventManager.StartListening(eventName, listener);
            listeners.Add(new KeyValuePair<string, UnityAction<object>>(eventName, listener));
        }
    }

    /// <summary>
    /// Null while no balloon text has been recorded.
    /// </summary>
    public string LastBaloon { get { return Baloon.Count == 0 ? null : Baloon[Baloon.Count - 1]; } }

    public void Dispose()
    {
        // The same delegate instances are passed back, so exactly these listeners are removed and
        // no others.
        foreach (KeyValuePair<string, UnityAction<object>> pair in listeners) EventManager.StopListening(pair.Key, pair.Value);
    }
}

public static class Fixture
{
    /// <summary>A game of the given players, the first on turn in round 1.</summary>
    public static Player[] Start(int count)
    {
        Game.Players = new List<Player>();
        for (int id = 1; id <= count; id++) Game.Players.Add(new Player(id));
        Game.currentPlayerPositionInList = 0;
        Game.CurrentTurnNumber = 1;
        Game.CurrentTurn = new Turn(Game.Players[0]);
        // Clearing BonusActions keeps bonus chains set by an earlier test from reacting.
        Game.BonusActions = null;
        return Game.Players.ToArray();
    }

    public static Item Offer(string type, double value = 0, double time = 0)
    {
        // Builds an item named after its type, with consumed text of "ok " plus the type.
        return new Item { name = type + " offer", type = type, value = value, timeConsumed = time, consumedText = new[] { "ok " + type } };
    }
}
