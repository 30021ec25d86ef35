/*
 * When an object tagged "Player" enters, the renderer gets the transparent material and
 * IsTransparent is set. On exit the normal material returns. If the renderer is unassigned or
 * destroyed, the component removes itself at the next trigger event and changes nothing.
 */
using UnityEngine;

public class TransparentRoadItemTrigger : TransparentItemTrigger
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
