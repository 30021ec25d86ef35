/*
 * Hides renderers instead of swapping materials: while an object tagged "Player" is inside the
 * trigger, every non-null renderer in the array is disabled, and on exit they are enabled again. A
 * null array removes the component at the first trigger event, and Start and Update do nothing.
 */
using UnityEngine;

public class TurnOffRoadItemTriggerMultiple : MonoBehaviour
{
    [SerializeField]
    private Renderer[] _renderers;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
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
                    // Disabling the renderer hides it without deactivating the GameObject, so this
                    // trigger keeps receiving the matching exit event.
                    _renderers[i].enabled = false;
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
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
                    _renderers[i].enabled = true;
                }
            }
        }

    }
}
