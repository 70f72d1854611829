/*
 * Asset with three shared colors, reached at runtime through GameManager.GetGameData.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable Objects/GameData")]
public class GameData : ScriptableObject
{
    public Color ColorFilled = Color.white;
    public Color ColorSelected = Color.red;
    public Color ColorDefault = new Color(186f / 255f, 194f / 255f, 1f, 1f);
}
