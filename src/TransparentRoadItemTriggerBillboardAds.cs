/*
 * Swaps one renderer to the transparent material while an object tagged "Player" is inside the
 * trigger, and back to the normal material on exit, keeping IsTransparent in step. A missing or
 * destroyed renderer makes the component remove itself on the next trigger event.
 */
using UnityEngine;

public class TransparentRoadItemTriggerBillboardAds : TransparentItemTrigger 
{
    [SerializeField]
    private Renderer _renderer;

    public override void ProcessOnTriggerEnter(Collider other)
    {
        if (_renderer == null)
        {
            Destroy(this);
            return;
        }

        if (other.gameObject.tag == "Player")
        {
            _renderer.material = _transparent;
            IsTransparent = true;
        }
    }

    public override void ProcessOnTriggerExit(Collider other)
    {
        if (_renderer == null)
        {
            Destroy(this);
            return;
        }

        if (other.gameObject.tag == "Player")
        {
            _renderer.material = _normal;
            IsTransparent = false;
        }
    }
}
