/*
 * Builds a whole scene in code under one inactive root: a camera, a five-by-five grid of clickable
 * masked cells, a five-slot carousel row, detail, initial-model and loading objects, the manager
 * with its five buttons and loader, and two dropdowns. The root is activated only once every
 * reference is wired. Input then turns each typed command into that frame's input state, a button
 * click, a dropdown value or a JSON save. Tree and Colour read the live hierarchy back as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The scene as Unity would load it, built in code, and the user's input as the host hands it on.
    /// Cell k = i + 5*j stands at (i, j); carousel slot s at (s, -2).
    /// </summary>
    public class EvolutionScene
    {
        public readonly GameManager GameManager;
        public readonly Transform Matrix, Carousel, Detail, InitialModelParent;
        public readonly GameObject LoadingIcon;
        /// <summary>
        /// Keyed by the short name passed to AddButton, such as "evolve1k"; a "press" command looks
        /// its button up by that key.
        /// </summary>
        public readonly Dictionary<string, Button> Buttons = new Dictionary<string, Button>();
        public readonly TMP_Dropdown DimensionX, DimensionY;

        private readonly GameObject root = new GameObject("Scene");

        public EvolutionScene()
        {
            // While the root is inactive, AddComponent calls no Awake, so the scripts added below
            // wake only at SetActive(true), after all their fields are set.
            root.SetActive(false);
            // At z = -10 the camera's rays start in front of the cells at z = 0, and
            // Physics.Raycast only hits colliders at or beyond the ray's z.
            Add("Main Camera", root.transform, 0, 0, -10).AddComponent<Camera>();
            Matrix = Add("Matrix", root.transform, 0, 0).transform;
            // k % 5 gives the column and k / 5 the row, so Mask 7 sits at (2, 1) and Mask 24 at
            // (4, 4).
            for (int k = 0; k < 25; k++) AddCell("Mask " + k, Matrix, k % 5, k / 5);
            Carousel = Add("Carousel", root.transform, 0, -2).transform;
            for (int s = 0; s < 5; s++) AddCell("Mask Slot " + s, Carousel, s, 0);
            Detail = Add("Detail", root.transform, 7, 2).transform;
            Add("Background", Detail, 0, 0);
            InitialModelParent = Add("Initial Model", root.transform, 7, -2).transform;
            LoadingIcon = Add("Loading", root.transform, 7, 0);
            LoadingIcon.AddComponent<RotateZAxis>();

            GameObject manager = Add("GameManager", root.transform, 0, 0);
            GameManager = manager.AddComponent<GameManager>();
            GameManager._GameData = ScriptableObject.CreateInstance<GameData>();
            GameManager._StartEvent = new UnityEvent();
            GameManager._ParentDetailSelected = Detail;
            GameManager._CarouselParent = Carousel.gameObject;
            GameManager._LoadingIcon = LoadingIcon;
            GameManager._ButtonEvolve1k = AddButton("evolve1k", GameManager.Evolve1k);
            GameManager._ButtonEvolve10k = AddButton("evolve10k", GameManager.Evolve10k);
            GameManager._ButtonSelect = AddButton("select", GameManager.SelectForFitness);
            GameManager._ButtonDeselect = AddButton("deselect", GameManager.DeselectFromFitness);
            GameManager._ButtonFinalSelection = AddButton("final", GameManager.FinalSelection);
            JSON2ParticleSystemRaw loader = manager.AddComponent<JSON2ParticleSystemRaw>();
            // One Material per MaterialPreset name, in the enum's declared order, each named after
            // its preset; Tree prints that name as material=.
            loader._ParticleMaterials = Enum.GetNames(typeof(ParticleSystemRendererRaw.MaterialPreset)).Select(n => new Material { name = n }).ToArray();
            loader._MatrixParent = Matrix;
            loader._InitialModelParent = InitialModelParent;

            DimensionX = Add("Dimension X", root.transform, 0, 6).AddComponent<TMP_Dropdown>();
            DimensionY = Add("Dimension Y", root.transform, 3, 6).AddComponent<TMP_Dropdown>();
            DimensionController dimensions = Add("Dimensions", root.transform, 0, 6).AddComponent<DimensionController>();
            dimensions._DimensionX = DimensionX;
            dimensions._DimensionY = DimensionY;

            root.SetActive(true);
            // Nothing above adds children to Initial Model, so any child here was made by a script
            // woken during activation; with none, no Tests is added.
            if (InitialModelParent.childCount > 0) InitialModelParent.GetChild(0).gameObject.AddComponent<Tests>();
        }

        private static GameObject Add(string name, Transform parent, float x, float y, float z = 0)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        private static void AddCell(string name, Transform parent, float x, float y)
        {
            GameObject cell = Add(name, parent, x, y);
            cell.AddComponent<SpriteMask>();
            // With the default unit size, a click within 0.5 of the cell's centre in both x and y
            // hits it.
            cell.AddComponent<BoxCollider>();
            GameObject rectangle = Add("Rectangle", cell.transform, 0, 0);
            rectangle.AddComponent<Renderer>();
            rectangle.AddComponent<RectangleColorController>();
        }

        private Button AddButton(string name, UnityAction onClick)
        {
            // Buttons go left to right along y = 7 in the order added: evolve1k at x = 0 up to
            // final at x = 4.
            Button button = Add("Button " + name, root.transform, Buttons.Count, 7).AddComponent<Button>();
            button.onClick.AddListener(onClick);
            return Buttons[name] = button;
        }

        /// <summary>Hands one typed line on as the input of the next frame; false for quit.</summary>
        public bool Input(string line)
        {
            // An empty or all-space line leaves no words, so FirstOrDefault gives null and the
            // line is ignored.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case "click":
                    // The click lasts one frame, because the frame loop clears mouseButtonDown
                    // while mousePosition keeps its value. A ray from (2.3, 1.4) falls inside Mask
                    // 7 at (2, 1). A missing or non-numeric coordinate throws out of Input.
                    UnityEngine.Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                    UnityEngine.Input.mouseButtonDown = 0;
                    break;
                case "scroll": UnityEngine.Input.mouseScrollDelta = new Vector2(0, float.Parse(words[1])); break;
                case "key": UnityEngine.Input.keyDown = KeyCode.Space; break;
                case "press":
                    // A button that is not interactable ignores the press; a name not in Buttons
                    // throws.
                    if (Buttons[words[1]].interactable) Buttons[words[1]].onClick.Invoke();
                    break;
                // "dim x 2" sets DimensionX to 2; any second word other than x picks DimensionY.
                case "dim": (words[1] == "x" ? DimensionX : DimensionY).value = int.Parse(words[2]); break;
                case "save":
                    // The second word must name a public static method of ParticleSystemRaw that
                    // takes no arguments; its result is what gets saved.
                    ParticleSystemRaw raw = (ParticleSystemRaw)typeof(ParticleSystemRaw).GetMethod(words[1]).Invoke(null, null);
                    if (words.Length > 2) JSONBuilder.BuildJSON(words[2], words[1], raw, true);
                    else JSONBuilder.BuildJSON(words[1], raw, true, true);
                    break;
                case "tree": Console.Write(Tree()); break;
                case "quit": return false;
                case null: break;
                default: Debug.LogError("Unknown command: " + line); break;
            }
            return true;
        }

        /// <summary>The scene as Unity's hierarchy would show it, with what a user would look at.</summary>
        public static string Tree()
        {
            StringBuilder text = new StringBuilder();
            // Every parentless object is a root, in creation order, so objects a script creates at
            // top level are listed beside Scene.
            foreach (GameObject go in Engine.Roots) Describe(go, "", text);
            return text.ToString();
        }

        /// <summary>The colour that RectangleColorController wrote into the rectangle's property block.</summary>
        public static Color Colour(GameObject rectangle)
        {
            MaterialPropertyBlock block = new MaterialPropertyBlock();
            rectangle.GetComponent<Renderer>().GetPropertyBlock(block);
            return block.GetColor(Shader.PropertyToID("_BaseColor"));
        }

        private static void Describe(GameObject go, string indent, StringBuilder text)
        {
            Transform t = go.transform;
            // Uses activeSelf, so an object hidden only through an inactive parent shows no
            // [inactive] tag.
            text.Append(indent + go.name + (go.activeSelf ? "" : " [inactive]"));
            if (t.localScale.x != 1 || t.localScale.y != 1 || t.localScale.z != 1) text.Append(" scale=" + t.localScale);
            if (go.GetComponent<ParticleSystem>() is ParticleSystem ps)
                text.Append($" {(ps.isPlaying ? "playing" : "stopped")} duration={ps.main.duration} loop={ps.main.loop} shape={ps.shape.shapeType} material={go.GetComponent<ParticleSystemRenderer>().material?.name}");
            if (go.GetComponent<RectangleColorController>() != null) text.Append(" colour=" + Colour(go));
            if (go.GetComponent<Button>() is Button b) text.Append(" interactable=" + b.interactable);
            if (go.GetComponent<TMP_Dropdown>() is TMP_Dropdown d)
                text.Append($" options=[{string.Join(", ", d.options.Select(o => o.text))}] value={d.value}");
            if (go.GetComponent<RotateZAxis>() != null) text.Append(" rotation=" + t.eulerAngles.z.ToString("0.#"));
            text.AppendLine();
            for (int i = 0; i < t.childCount; i++) Describe(t.GetChild(i).gameObject, indent + "  ", text);
        }
    }
}
