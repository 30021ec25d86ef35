/*
 * Applies the material swap to a list of renderers when an object tagged "Player" enters or leaves
 * the trigger. A null array removes the component, and an empty one changes nothing.
 */
using UnityEngine;

public class TransparentRoadItemTriggerMultiple : TransparentItemTrigger
{
    [SerializeField]
    private Renderer[] _renderers;

    public override void ProcessOnTriggerEnter(Collider other)
    {
        if (_renderers == null)
        {
            Destroy(this);
            return;
        }

        if (other.gameObject.tag == "Player")
        {
            // Null entries in the array are skipped, so one missing renderer does not stop the
            // others. IsTransparent is not updated in this class.
            for (var i = 0; i < _renderers.Length; i++)
            {
                if (_renderers[i] != null)
                {
                    _renderers[i].material = _transparent;
                }
            }
        }
    }

    public override void ProcessOnTriggerExit(Collider other)
    {
        if (_renderers == null)
        {
            Destroy(this);
            return;
        }

        if (other.gameObject.tag == "Player")
        {
            for (var i = 0; i < _renderers.Length; i++)
            {
                if (_renderers[i] != null)
                {
                    _renderers[i].material = _normal;
                }
            }
        }

    }
}
