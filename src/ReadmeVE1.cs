using System;
using UnityEngine;

/// <summary>
/// The ScriptableObject that holds the structured information
/// that will be displayed in the Inspector.
/// </summary>
public class ReadmeVE1 : ScriptableObject
{
    /// <summary>
    /// The icon to be displayed on the Inspector.
    /// </summary>
    public Texture2D icon;

    /// <summary>
    /// The project title.
    /// </summary>
    public string title;

    /// <summary>
    /// The different README sections.
    /// </summary>
    public Section[] sections;

    /// <summary>
    /// A flag to ensure that the UI is only loaded once.
    /// </summary>
    public bool loadedLayout;

    /// <summary>
    /// The class that stores information about each section.
    /// </summary>
    [Serializable]
    public class Section
    {
        /// <summary>
        /// The name of the section that will be displayed as its header.
        /// </summary>
        public string heading;

        /// <summary>
        /// The text that will be displayed above the link.
        /// </summary>
        public string text;

        /// <summary>
        /// The text that will be displayed for the website link.
        /// </summary>
        public string linkText;

        /// <summary>
        /// The full URL to point to.
        /// </summary>
        public string url;
    }
}
