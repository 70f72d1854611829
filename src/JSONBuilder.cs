/*
 * Static helpers that write ParticleSystemRaw models as indented JSON, read them back, and write
 * the fitness id list.
 */
using System.IO;
using UnityEngine;

public class JSONBuilder : MonoBehaviour
{
    private static string _FolderIPC = Constants.PathFolder_ipc;
    private static string _PathFitness = Constants.PathFile_FitnessSelection;

    /// <summary>
    /// Writes to the persistent data root and, when saveInProject is set, also to the JSONs folder
    /// under Application.dataPath, which must already exist.
    /// </summary>
    public static void BuildJSON(string filename, ParticleSystemRaw raw, bool saveInProject, bool log = false)
    {
        string path = Application.persistentDataPath + "/" + filename + ".json";
        string json = JsonUtility.ToJson(raw, true);
        File.WriteAllText(path, json);
        if (saveInProject)
        {
            File.WriteAllText(Application.dataPath + "/JSONs/" + filename + ".json", json);
        }

        if (log) Debug.Log(path);
    }

    public static void BuildJSON(string folder, string filename, ParticleSystemRaw raw, bool log = false)
    {
        string path = folder + "/" + filename + ".json";
        string json = JsonUtility.ToJson(raw, true);
        File.WriteAllText(path, json);

        if (log) Debug.Log(path);
    }

    public static void BuildTextFile_IDs(int[] Ids, bool log = false)
    {
        // Creating the IPC folder first lets the write succeed on a first run; the call does
        // nothing when the folder exists.
        Directory.CreateDirectory(_FolderIPC);

        string text = getStringIds(Ids);
        File.WriteAllText(_PathFitness, text);
        if (log) Debug.Log(text);
    }

    public static ParticleSystemRaw GetPSRFromJSON(string path)
    {
        return JsonUtility.FromJson<ParticleSystemRaw>(File.ReadAllText(path));
    }

    /// <summary>
    /// Joins ids with commas, no spaces and no trailing comma, so [7, -1, 3] becomes "7,-1,3".
    /// </summary>
    private static string getStringIds(int[] arrayIds)
    {
        string stringIds = "";
        for (int i = 0; i < arrayIds.Length; i++)
        {
            stringIds += arrayIds[i];
            if (i != arrayIds.Length - 1) stringIds += ",";
        }
        return stringIds;
    }
}
