// Small working replacement for the Rewired input library: players whose named actions hold the
// values that the device side (here the start) sets for each frame.
using System.Collections.Generic;

namespace Rewired;

public interface IControllerTemplate { }

public interface IControllerTemplateAxis { }

public static class ReInput
{
    public static readonly PlayerHelper players = new();

    public class PlayerHelper
    {
        readonly Dictionary<int, Player> list = new();

        public Player GetPlayer(int playerId) =>
            list.TryGetValue(playerId, out var player) ? player : list[playerId] = new Player();
    }
}

public class Player
{
    IDictionary<string, float> now = new Dictionary<string, float>(), before = new Dictionary<string, float>();

    /// <summary>The device side: the values of this frame's actions; any other action is 0.</summary>
    public void SetActions(IDictionary<string, float> actions)
    {
        before = now;
        now = actions;
    }

    public float GetAxis(string actionName) => now.TryGetValue(actionName, out float value) ? value : 0;
    public bool GetButton(string actionName) => GetAxis(actionName) != 0;
    public bool GetButtonDown(string actionName) => GetButton(actionName) && !(before.TryGetValue(actionName, out float value) && value != 0);
}
