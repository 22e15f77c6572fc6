// The start of the game: loads the boot scene and runs the player's frame loop, as the Unity
// player does. The stand-in server runs beside it (see README: start.sh).
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        BootScene.Load();
        while (true)
        {
            Engine.Step();
            Thread.Sleep(16);
        }
    }
}
