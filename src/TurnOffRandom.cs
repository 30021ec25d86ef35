/*
 * At Start, deactivates its GameObject with probability _value, 0.7 by default, since Random.value
 * is uniform over [0, 1].
 */
using UnityEngine;

public class TurnOffRandom : MonoBehaviour
{
    [SerializeField]
    private float _value = 0.7f;

    void Start()
    {
        if (Random.value < _value)
        {
            gameObject.SetActive(false);
        }
    }
}
