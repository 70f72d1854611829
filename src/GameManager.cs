/*
 * Drives the selection screen: a left click on a matrix cell shows an enlarged copy of its
 * particle system. Buttons then copy that shown system into the first free carousel slot, remove
 * it, export its id or request an evolution. Carousel slot ids live in _AllIds, with -1 meaning
 * empty, and are rewritten to the fitness file after each change. Evolution requests write a
 * generation count to the evolve file and disable the buttons, and Update re-enables them once
 * that file reads "0". Cells and slots share one layout: child 0 is the colored rectangle and
 * child 1 the particle object.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameData _GameData;

    public Transform _ParentDetailSelected;

    public UnityEvent _StartEvent;

    public GameObject _CarouselParent;

    public Button _ButtonEvolve1k;
    public Button _ButtonEvolve10k;
    public Button _ButtonSelect;
    public Button _ButtonDeselect;
    public Button _ButtonFinalSelection;

    public GameObject _LoadingIcon;

    private GameObject[] _CarouselObjects;
    /// <summary>
    /// Set by the first instance to wake; GetGameData reads through it, so it needs an Awake to
    /// have run first.
    /// </summary>
    private static GameManager _Instance;

    /// <summary>
    /// One entry per carousel slot, in the same order as _CarouselObjects; -1 marks a slot with no
    /// particle system id.
    /// </summary>
    private int[] _AllIds;

    private Camera _Camera;
    private GameObject _CurrentDisplayed;
    private GameObject _PreviousSelected;

    private float _ScaleMultiplier = 1;

    public static GameData GetGameData()
    {
        return _Instance._GameData;
    }

    void Awake()
    {
        // Destroy(this) removes only this component from a second instance, not its GameObject,
        // and that instance still runs the rest of Awake.
        if (_Instance == null) _Instance = this;
        else Destroy(this);

        _Camera = Camera.main;

        _StartEvent.Invoke();

        // Every SpriteMask under the carousel parent is one slot, in hierarchy order, and all
        // slots start empty.
        SpriteMask[] sm = _CarouselParent.GetComponentsInChildren<SpriteMask>();
        _CarouselObjects = new GameObject[sm.Length];
        _AllIds = new int[sm.Length];
        for (int index = 0; index < _AllIds.Length; index++)
        {
            _CarouselObjects[index] = sm[index].gameObject;
            _AllIds[index] = -1;
        }
    }

    void Update()
    {
        SelectFromMatrix();

        if (_CurrentDisplayed != null)
        {
            // Scrolling one notch during a 0.02 s frame adds 1 × 0.02 × 5 = 0.1 to the scale. The
            // floor of 0.1 keeps the copy from flipping or vanishing.
            _ScaleMultiplier += Input.mouseScrollDelta.y * Time.deltaTime * 5;
            if (_ScaleMultiplier < 0.1f) _ScaleMultiplier = 0.1f;
            _CurrentDisplayed.transform.localScale = Vector3.one * _ScaleMultiplier;
            
        }

        // The 1k button's state represents all five because SetActiveButtons sets them together.
        // The evolve file is read only while they are disabled.
        if(!_ButtonEvolve1k.interactable && CanPressEvolveAgain())
            SetActiveButtons(true);
    }

    private void SetActiveButtons(bool active)
    {
        _ButtonEvolve1k.interactable =
        _ButtonEvolve10k.interactable =
        _ButtonSelect.interactable =
        _ButtonDeselect.interactable =
        _ButtonFinalSelection.interactable = active;

        _LoadingIcon.SetActive(!active);
    }

    private void SelectFromMatrix()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Cells are found by a 3D physics raycast, so each needs a collider, and only objects
            // whose name contains "Mask" count.
            Ray ray = _Camera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out RaycastHit hitinfo))
            {
                Transform t = hitinfo.transform;
                if (t.gameObject.name.Contains("Mask"))
                {
                    // The old detail copy is removed even when the same cell is clicked again,
                    // which then leaves nothing shown and the cell unmarked.
                    DestroyCurrentSelectedCopy();

                    if (t.childCount > 1)
                    {
                        GameObject hit = t.gameObject;
                        GameObject particleSystemObj = t.GetChild(1).gameObject;
                        GameObject colorObj = t.GetChild(0).gameObject;
                        // A new cell: unmark the old one, mark this one and show a copy at scale 3
                        // under the detail parent.
                        if (particleSystemObj != null && hit != _PreviousSelected)
                        {
                            if (_PreviousSelected != null)
                            {
                                _PreviousSelected.transform.GetChild(0).GetComponent<RectangleColorController>()?.SetSelected(false);
                            }
                            colorObj.GetComponent<RectangleColorController>()?.SetSelected(true);
                            _ScaleMultiplier = 3;
                            GameObject copy = CopyIntoParent(particleSystemObj, _ParentDetailSelected, _ScaleMultiplier);
                            _CurrentDisplayed = copy;
                            _PreviousSelected = hit;
                        }
                        else if (hit == _PreviousSelected)
                        {
                            colorObj.GetComponent<RectangleColorController>()?.SetSelected(false);
                            _PreviousSelected = null;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Index 1 is the particle object in both the detail parent and each carousel slot; index 0 is
    /// left in place.
    /// </summary>
    private void DestroyParticleSystemFromParent(Transform parent)
    {
        if (parent.childCount > 1)
            Destroy(parent.GetChild(1).gameObject);
    }

    private void DestroyCurrentSelectedCopy()
    {
        DestroyParticleSystemFromParent(_ParentDetailSelected);
    }

    /// <summary>
    /// Fills the first slot whose transform has no particle child, unless the shown id is already
    /// in _AllIds. With _AllIds [-1, 4, -1] and slot 0 empty, showing id 7 gives [7, 4, -1] and the
    /// fitness file "7,4,-1".
    /// </summary>
    public void SelectForFitness()
    {
        if (_CurrentDisplayed != null)
        {
            int id = GetIdFromName(_CurrentDisplayed.name);
            for (int i = 0; i < _CarouselObjects.Length; i++)
            {
                Transform carouselParent = _CarouselObjects[i].transform;
                if (carouselParent.childCount <= 1 && !IsIdInSelection(id))
                {
                    // The copy is taken from the detail parent's child 1 and placed at scale 1.
                    CopyIntoParent(_ParentDetailSelected.GetChild(1).gameObject, carouselParent);
                    _AllIds[i] = id;
                    JSONBuilder.BuildTextFile_IDs(_AllIds, true);
                    carouselParent.GetComponentInChildren<RectangleColorController>()?.UpdateColors();
                    break;
                }
            }
        }
    }

    public void FinalSelection()
    {
        if (_CurrentDisplayed != null)
        {
            int id = GetIdFromName(_CurrentDisplayed.name);

            File.WriteAllText(Constants.PathFile_Export, id + "");
        }
    }

    /// <summary>
    /// Writes the number of generations to run; the buttons stay disabled until the evolve file
    /// reads "0".
    /// </summary>
    public void Evolve1k()
    {
        File.WriteAllText(Constants.PathFile_Evolve, "1000");
        SetActiveButtons(false);
    }

    public void Evolve10k()
    {
        File.WriteAllText(Constants.PathFile_Evolve, "10000");
        SetActiveButtons(false);
    }

    private bool CanPressEvolveAgain()
    {
        string path = Constants.PathFile_Evolve;
        if (!File.Exists(path))
        {
            Debug.LogError("File evolve does not exist");
            return false;
        }
        string content = File.ReadAllText(path);

        // Only the exact text "0" counts; "1000", "0\n" or an empty file keep the buttons
        // disabled.
        if (content.Equals("0")) return true;
        else return false;
    }

    public void DeselectFromFitness()
    {
        if (_CurrentDisplayed != null)
        {
            int id = GetIdFromName(_CurrentDisplayed.name);
            // Clears the first slot holding this id, rewrites the fitness file, then removes the
            // enlarged copy.
            if (IsIdInSelection(id))
            {
                for (int i = 0; i < _AllIds.Length; i++)
                {
                    if (id == _AllIds[i])
                    {
                        Transform carouselParent = _CarouselObjects[i].transform;
                        DestroyParticleSystemFromParent(carouselParent);
                        _AllIds[i] = -1;
                        JSONBuilder.BuildTextFile_IDs(_AllIds, true);
                        break;
                    }
                }
                DestroyCurrentSelectedCopy();
            }
            else
            {
                Debug.LogError("Cannot find id=" + id + " in the selection");
            }
        }
    }

    private bool IsIdInSelection(int idToCheck)
    {
        foreach (int id in _AllIds)
        {
            if (idToCheck == id) return true;
        }
        return false;
    }

    private int GetIdFromName(string name)
    {
        // Names are dash-separated with the id third, so "2-3-41" yields 41. Fewer than three
        // parts, or a non-numeric third part, throws.
        string[] split = name.Split('-');
        return int.Parse(split[2]);
    }

    private GameObject CopyIntoParent(GameObject goToCopy, Transform parent, float scale = 1)
    {
        GameObject copy = Instantiate(goToCopy);
        // Instantiate names the copy with a "(Clone)" suffix; restoring the name lets
        // GetIdFromName parse it.
        copy.name = goToCopy.name;
        copy.transform.SetParent(parent);
        copy.transform.localPosition = Vector3.zero;
        copy.transform.localScale = Vector3.one * scale;
        return copy;
    }
}
