using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the scene through GameScene and steps its frames, as the program runs them.
static class Scene
{
    public static void Start()
    {
        Host.Reset();
        GameScene.Build();
        Host.Load();
        Host.Step();
    }

    public static void Run(float seconds) { Host.Run(seconds); }

    public static T Get<T>(string name) where T : class { return Host.Find(name).GetComponent<T>(); }

    public static void InRoom()
    {
        Start();
        Run(6f);
    }

    // This client's cell of that size, in a room, with the food around it shown.
    public static Player Spawn(int size)
    {
        InRoom();
        PhotonController.inst.SpawnPlayers(size);
        Run(1f);
        return PhotonController.inst.players[0].GetComponent<Player>();
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
