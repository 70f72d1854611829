using UnityEngine;

/// <summary>
/// This Scriptable Object exists to store Readme information in a place where it's available
/// at both edit- and run-time.
/// </summary>
public class Readme : ScriptableObject
{
    /// <summary>
    /// Data shown by the readme; nothing here reads or changes it at run time.
    /// </summary>
    public Texture2D icon;
    public string title;
    public Section[] sections;
    public bool loadedLayout;

    [System.Serializable]
    public class Section
    {
        /// <summary>
        /// One readme block with heading, body text and an optional link label and target.
        /// </summary>
        public string heading, text, linkText, url;
    }
}
