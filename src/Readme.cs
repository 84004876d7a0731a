/*
 * Stores asset data: an icon, a title, a layout flag and sections with text and links.
 */
using UnityEngine;


public class Readme : ScriptableObject
{
    public Texture2D icon;
    public string title;
    public Section[] sections;
    public bool loadedLayout;

    [System.Serializable]
    public class Section
    {
        public string heading, text, linkText, url;
    }
}
