/*
 * Tints a rectangle's renderer through a MaterialPropertyBlock, picking the selected, filled or
 * default colour from the game data, with selection taking priority over filled. Colours are
 * recomputed at Start, on SetSelected, and in LateUpdate whenever a key goes down or the shared
 * static ForceUpdateColors flag is set.
 */
using UnityEngine;

public class RectangleColorController : MonoBehaviour {
    public static bool ForceUpdateColors = false;

    private static readonly int COLOR_ID = Shader.PropertyToID("_BaseColor");

    private Renderer _RectangleRenderer;
    private MaterialPropertyBlock _Block;
    private bool _IsSelected;

    private void Start() {
        _IsSelected = false;
        _RectangleRenderer = GetComponent<Renderer>();
        _Block = new MaterialPropertyBlock();
        _RectangleRenderer.GetPropertyBlock(_Block);
        UpdateColors();
    }
    private void LateUpdate() {
        if (Input.anyKeyDown || ForceUpdateColors) {
            UpdateColors();
        }
    }
    public void UpdateColors() {
        if (_IsSelected) {
            SetColor(GameManager.GetGameData().ColorSelected);
        } else if (IsFilled()) {
            SetColor(GameManager.GetGameData().ColorFilled);
        } else {
            SetColor(GameManager.GetGameData().ColorDefault);
        }
    }
    private bool IsFilled() {
        // The parent's children include this rectangle itself, so only a second child makes it
        // filled: a count of 2 gives true.
        return transform.parent.childCount > 1; //Count coin
    }
    private void SetColor(Color col) {
        _Block.SetColor(COLOR_ID, col);
        _RectangleRenderer.SetPropertyBlock(_Block);
    }

    public void SetSelected(bool isSelected) {
        _IsSelected = isSelected;
        UpdateColors();
    }
}
