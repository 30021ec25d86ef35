/*
 * Base for triggers that swap an object between a normal and a transparent material. The Unity
 * trigger callbacks forward to the virtual Process methods, and the base versions of those do
 * nothing. SetMaterials or SetMaterialsDestroyed replace the stored pair, and only later trigger
 * events use the new materials.
 */
using UnityEngine;

public class TransparentItemTrigger : MonoBehaviour
{
    [SerializeField]
    protected Material _normal;
    [SerializeField]
    protected Material _transparent;

    /// <summary>
    /// Written by subclasses on enter and exit, where they update it.
    /// </summary>
    public bool IsTransparent;

    public void SetMaterialsDestroyed()
    {
        _normal = MaterialRefrences.Instance.MaterialDestroyed;
        _transparent = MaterialRefrences.Instance.MaterialDestroyedTransparent;
    }

    public void SetMaterials(Material normal, Material transparent)
    {
        _normal = normal;
        _transparent = transparent;
    }

    private void OnTriggerEnter(Collider other)
    {
        ProcessOnTriggerEnter(other);
    }

    private void OnTriggerExit(Collider other)
    {
        ProcessOnTriggerExit(other);
    }

    public virtual void ProcessOnTriggerEnter(Collider other)
    {

    }
    public virtual void ProcessOnTriggerExit(Collider other)
    {

    }
}
