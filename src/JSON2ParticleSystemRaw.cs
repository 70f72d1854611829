/*
 * Builds particle systems from JSON models: the initial model once in Awake, and the whole matrix
 * again whenever the loadMatrix file reads "1". A rebuild clears each cell's particle child and
 * builds one system per .json file in the toUnity folder. Each system goes into the cell its file
 * name points to, and then "0" is written back.
 */
using System.IO;
using UnityEngine;

public class JSON2ParticleSystemRaw : MonoBehaviour
{
    public Material[] _ParticleMaterials;
    public Transform _MatrixParent;
    public Transform _InitialModelParent;

    private static string _Path;

    void Awake()
    {
        _Path = Constants.PathFile_LoadMatrix;

        BuildInitialModel();
    }

    private void Update()
    {
        // Cleared at the start of each Update and raised after a rebuild, so it stays true until
        // this component's next Update.
        RectangleColorController.ForceUpdateColors = false;

        if (IsFolderDirty())
        {
            EmptyMatrix();
            BuildPSMatrix();
            RectangleColorController.ForceUpdateColors = true;
        }
    }

    private void EmptyMatrix()
    {
        // Destroy is deferred to the end of the frame, so within this frame the old particle child
        // stays at index 1 and new ones are added after it.
        for (int i = 0; i < _MatrixParent.childCount; i++)
        {
            Transform child = _MatrixParent.GetChild(i);
            if (child.childCount > 1)
                Destroy(child.GetChild(1).gameObject);
        }
    }

    public bool IsFolderDirty()
    {
        if (!File.Exists(_Path))
        {
            Debug.LogError("File loadMatrix does not exist");
            return false;
        }
        string content = File.ReadAllText(_Path);
        // Only "1" or "0" is accepted; any other content, including trailing whitespace, is logged
        // and treated as not dirty.
        if (content.Equals("1"))
            return true;
        else if (content.Equals("0"))
            return false;
        else
        {
            Debug.LogError("Contents of file loadMatrix must be 1 or 0. They are: " + content);
            return false;
        }
    }

    public void BuildPSMatrix()
    {
        string folderPath = Constants.PathFolder_toUnity;
        var directory = new DirectoryInfo(folderPath);
        // A missing folder returns before the flag is reset, so the matrix is emptied and the
        // rebuild retried on each frame.
        if (!directory.Exists)
        {
            Debug.Log("Folder " + folderPath + " does not exist!");
            return;
        }

        foreach (var file in directory.GetFiles())
        {
            if (file.Extension == ".json")
            {
                BuildSingleToMatrix(file);
            }
        }

        File.WriteAllText(_Path, 0 + "");
    }

    void BuildSingleToMatrix(FileInfo file)
    {
        string path = file.FullName;
        ParticleSystemRaw raw;
        ParticleSystem ps;
        GameObject go;
        string filename = file.Name;

        raw = JSONBuilder.GetPSRFromJSON(path);

        string name = filename.Split('.')[0];
        go = new GameObject(name);
        PSR2ParticleSystem.SetParticleSystemFromRaw(go, raw, _ParticleMaterials);

        ps = go.GetComponent<ParticleSystem>();
        ParticleSystemRenderer renderer = go.GetComponent<ParticleSystemRenderer>();
        // Draws the particles only inside the cell's SpriteMask.
        renderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
        // Non-looping systems get ParticleSystemUtilities, which plays them again when they stop.
        if (!ps.main.loop)
        {
            go.AddComponent<ParticleSystemUtilities>();
        }

        string[] partsName = name.Split('-');
        int i = int.Parse(partsName[0]);
        int j = int.Parse(partsName[1]);

        // The matrix is five cells wide: "2-3-41.json" gives i = 2, j = 3 and cell 2 + 3 × 5 = 17.
        // With a negative index the object stays at the scene root.
        int idx = i + j * 5;
        if (idx >= 0)
        {
            Transform parent = _MatrixParent.GetChild(idx);
            go.transform.SetParent(parent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
    }

    private void BuildInitialModel()
    {
        string path = Constants.PathFile_InitialModel;
        ParticleSystemRaw raw = JSONBuilder.GetPSRFromJSON(path);
        GameObject go = new GameObject("InitialModel");
        PSR2ParticleSystem.SetParticleSystemFromRaw(go, raw, _ParticleMaterials);
        ParticleSystem ps = go.GetComponent<ParticleSystem>();
        ParticleSystemRenderer renderer = go.GetComponent<ParticleSystemRenderer>();
        renderer.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
        if (!ps.main.loop)
        {
            go.AddComponent<ParticleSystemUtilities>();
        }

        go.transform.SetParent(_InitialModelParent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }
}
