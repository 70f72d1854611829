/*
 * Fixed paths under Application.persistentDataPath that the scene components read and write to
 * exchange requests and results through files. The IPC folder holds small flag and selection
 * files, while toUnity holds the generated JSON models.
 */
using UnityEngine;

public class Constants
{
    public static readonly string PathFolder_toUnity = Application.persistentDataPath + "/toUnity";
    public static readonly string PathFolder_fromUnity = Application.persistentDataPath + "/fromUnity";
    public static readonly string PathFolder_ipc = Application.persistentDataPath + "/IPC";

    /// <summary>
    /// Holds "1" when the matrix should be rebuilt and "0" once it has been.
    /// </summary>
    public static readonly string PathFile_LoadMatrix = PathFolder_ipc + "/loadMatrix";
    public static readonly string PathFile_Evolve = PathFolder_ipc + "/evolve";
    public static readonly string PathFile_FitnessSelection = PathFolder_ipc + "/fitness";
    public static readonly string PathFile_DimensionList = PathFolder_ipc + "/dimensions";
    public static readonly string PathFile_DimensionChosen = PathFolder_ipc + "/chosenDimensions";
    public static readonly string PathFile_Export = PathFolder_ipc + "/export";

    public static readonly string PathFile_InitialModel = PathFolder_ipc + "/initial0.json";
}
