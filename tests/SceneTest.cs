using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScriptTests
{
    /// <summary>
    /// One data folder for the whole run, since src/Constants.cs reads it once; cleared before each test,
    /// with the scene unloaded and the log captured.
    /// </summary>
    public abstract class SceneTest
    {
        protected static readonly string Data = Path.Combine(Path.GetTempPath(), "particle-evolution-tests");
        protected readonly StringWriter Log = new StringWriter();
        protected EvolutionScene Scene;

        static SceneTest()
        {
            Application.persistentDataPath = Data;
            Application.dataPath = Path.Combine(Data, "Assets");
        }

        protected SceneTest()
        {
            Engine.UnloadScene();
            if (Directory.Exists(Data)) Directory.Delete(Data, true);
            foreach (string folder in new[] { "IPC", "toUnity", "Assets/JSONs" }) Directory.CreateDirectory(Path.Combine(Data, folder));
            Console.SetOut(Log);
        }

        protected static void Write(string path, string text) => File.WriteAllText(Path.Combine(Data, path), text);
        protected static string Read(string path) => File.ReadAllText(Path.Combine(Data, path));

        /// <summary>The outside process's files, a grid of the given "i-j-id" effects, then the scene and its first frame.</summary>
        protected void Start(string initialModel = "{\"_Looping\": false, \"_Duration\": 2}", params string[] grid)
        {
            Write("IPC/initial0.json", initialModel);
            Write("IPC/dimensions", "0-Speed,1-Size,2-Lifetime,3-Colour");
            Write("IPC/evolve", "0");
            LoadGrid(grid);
            Scene = new EvolutionScene();
            Frame();
        }

        protected static void LoadGrid(params string[] grid)
        {
            foreach (string file in Directory.GetFiles(Path.Combine(Data, "toUnity"))) File.Delete(file);
            foreach (string name in grid) Write("toUnity/" + name + ".json", "{\"_Duration\": 1}");
            Write("IPC/loadMatrix", "1");
        }

        /// <summary>A typed line as the example hands it on, then the frame that takes it.</summary>
        protected void Frame(string line = null, int frames = 1)
        {
            if (line != null) Scene.Input(line);
            for (int i = 0; i < frames; i++) Engine.Frame(0.1f);
        }

        protected Transform Cell(int k) => Scene.Matrix.GetChild(k);

        protected static Color Colour(Transform cell) => EvolutionScene.Colour(cell.GetChild(0).gameObject);
    }
}
