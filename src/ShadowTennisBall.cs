using UnityEngine;

public class ShadowTennisBall : MonoBehaviour
{
    [SerializeField] public Transform TennisBall;
    [SerializeField] private Renderer _renderer;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update ()
    {
        // Follows the ball on x and z but stays on the court's shadow plane.
        transform.position = new Vector3(TennisBall.position.x, TennisCourtVisuals.Instance.ShadowPosY.position.y, TennisBall.position.z);
        // The shadow shrinks as the ball rises, for example height 1 gives scale 0.4; from height 5
        // up it is 0.
        float scaler = Mathf.Max(0f, (5 - TennisBall.position.y) * 0.1f);
        transform.localScale = new Vector3(scaler, scaler, scaler);
    }

    public void SetShadowActive(bool isActive)
    {
        _renderer.enabled = isActive;
    }
}
