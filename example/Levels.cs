// The level table, as the engine's build settings list the scenes.
using UnityEngine;

public static class Levels
{
    public static void Register()
    {
        Engine.RegisterLevel(0, "Main", () => { Scene.Wires.Clear(); MainLevel.Build(); });
        Engine.RegisterLevel(1, "Loading", () => { Scene.Wires.Clear(); LoadingLevel.Build(); });
        Engine.RegisterLevel(2, "Game", () => { Scene.Wires.Clear(); GameLevel.Build(); });
        Engine.RegisterLevel(3, "GameOver", () => { Scene.Wires.Clear(); GameOverLevel.Build(); });
    }
}
