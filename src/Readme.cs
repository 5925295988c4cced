using System;
using UnityEngine;

/// <summary>
/// A data asset. Section is marked Serializable so its fields are saved with the asset.
/// </summary>
public class Readme : ScriptableObject
{
    public Texture2D icon;
    public string title;
    public Section[] sections;
    public bool loadedLayout;

    [Serializable]
    public class Section
    {
        public string heading, text, linkText, url;
    }
}
