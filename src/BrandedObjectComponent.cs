using UnityEngine;

/// <summary>
/// ExecuteInEditMode makes Awake run in the editor too; RequireComponent keeps a tk2dSprite
/// attached.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(tk2dSprite))]
public class BrandedObjectComponent : MonoBehaviour
{
    [SerializeField]
    private Texture2D m_defaultTexture2D; //required for sprites that are no longer present (because user cancelled or level was skipped etc.)

    private MeshRenderer _renderer;
    private tk2dSprite _sprite;

    bool m_isBranded;
    void Awake()
    {
    }
    public void ApplyBrandedSprite()
    {
    }

    private void ApplyDefaultTexture()
    {
    }
}
