/*
 * Fills two dropdowns with dimension names read from a comma-separated file and writes the chosen
 * pair back to another file. Start loads the list first, then fills both dropdowns, selecting the
 * first and second entries. Each change writes the two current indices as "x,y".
 */
using System.IO;
using TMPro;
using UnityEngine;

public class DimensionController : MonoBehaviour
{
    public struct Dimension
    {
        public int id;
        public string name;

        public Dimension(int _id, string _name)
        {
            id = _id;
            name = _name;
        }
    }

    public TMP_Dropdown _DimensionX;
    public TMP_Dropdown _DimensionY;
    /// <summary>
    /// Parallel to the dropdown options: index k here is option k.
    /// </summary>
    private Dimension[] _DimensionsList;

    private string _PathChoose;
    private string _PathList;

    // Start is called before the first frame update
    void Start()
    {
        _PathChoose = Constants.PathFile_DimensionChosen;
        _PathList = Constants.PathFile_DimensionList;
        _DimensionX.onValueChanged.AddListener(c => DropdownValueChanged(_DimensionX));
        _DimensionY.onValueChanged.AddListener(c => DropdownValueChanged(_DimensionX));

        GetDimensionList();

        SetDimensionDropDown(_DimensionX, 0);
        SetDimensionDropDown(_DimensionY, 1);
    }

    private void DropdownValueChanged(TMP_Dropdown change)
    {
        // Both current values are read, whichever dropdown changed. With X on option 0 and Y on
        // option 2, the file receives "0,2".
        string dim = _DimensionX.value + "," + _DimensionY.value;
        Debug.Log("Dimensions = " + dim);
        File.WriteAllText(_PathChoose, dim);
    }

    private void GetDimensionList()
    {
        if (!File.Exists(_PathList))
        {
            Debug.LogError("File does not exist. path = " + _PathList);
            // An empty list leaves the dropdowns without options.
            _DimensionsList = new Dimension[0];
            return;
        }
        string content = File.ReadAllText(_PathList);
        string[] dimensions = content.Split(",");
        _DimensionsList = new Dimension[dimensions.Length];
        for (int i = 0; i < dimensions.Length; i++)
        {
            // Each entry must look like "id-name": "3-speed" gives id 3, while the shown name
            // stays the whole "3-speed". An entry with any other number of dashes keeps default
            // fields (id 0, null name).
            string[] attributes = dimensions[i].Split("-");
            if (attributes.Length == 2)
            {
                _DimensionsList[i].id = int.Parse(attributes[0]);
                _DimensionsList[i].name = dimensions[i];
            }
            else Debug.LogError("Incorrect number of attributes dimension = " + dimensions[i]);
        }

        Debug.Log(content);
    }

    private void SetDimensionDropDown(TMP_Dropdown drop, int selected)
    {
        drop.options.Clear();

        foreach (var dim in _DimensionsList)
        {
            TMP_Dropdown.OptionData op = new TMP_Dropdown.OptionData();
            op.text = dim.name;
            drop.options.Add(op);
        }

        drop.value = selected;
    }
}
