using UnityEngine;

/// <summary>
/// Text settings that a screen applies to its text meshes.
/// </summary>
public class TextMeshParameters : MonoBehaviour {

    public void ApplyToTextMesh(TextMesh mesh, bool keepText)
    {
    }
}

/// <summary>
/// A number shown as text, with an optional prefix.
/// </summary>
public class NumberText : MonoBehaviour {

    private bool _showPrefix;

    public void SetShowPrefix(bool show)
    {
        _showPrefix = show;
    }
}
