using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Plays Unity's part: the one argument is the persistent data folder. Frames run about 60 a second;
    /// each typed line is the input of the next frame.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Application.persistentDataPath = Path.GetFullPath(args[0]);
            Application.dataPath = Path.Combine(Application.persistentDataPath, "Assets");
            Directory.CreateDirectory(Path.Combine(Application.dataPath, "JSONs"));

            ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Enqueue(line);
                lines.Enqueue("quit");
            }) { IsBackground = true }.Start();

            EvolutionScene scene = new EvolutionScene();
            Stopwatch clock = Stopwatch.StartNew();
            double last = 0;
            while (!lines.TryDequeue(out string line) || scene.Input(line))
            {
                Thread.Sleep(16);
                double now = clock.Elapsed.TotalSeconds;
                Engine.Frame((float)(now - last));
                last = now;
            }
        }
    }
}
