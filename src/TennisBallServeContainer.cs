/*
 * Plays the serve animation. Start hides the ball and its trail and publishes Instance. Play moves
 * and turns the container, shows both renderers and restarts TennisServe from its beginning on
 * layer 0.
 */
using UnityEngine;

public class TennisBallServeContainer : MonoBehaviour {

	[SerializeField] private Renderer _ballRenderer;
	[SerializeField] private TrailRenderer _trailerRenderer;
	[SerializeField] private Animator _animator;
	public static TennisBallServeContainer Instance;

	// Use this for initialization
	void Start () 
	{	
		Instance = this;
		SetInactive();
	}

	public void SetInactive()
	{
		_ballRenderer.enabled = false;
		_trailerRenderer.enabled = false;
	}

	public void Play(Vector3 startPosition, Vector3 lookRotation)
	{
		transform.position = startPosition;
		transform.eulerAngles = lookRotation;
		_ballRenderer.enabled = true;
		_trailerRenderer.enabled = true;
		_animator.Play("TennisServe", 0, 0);
	}
}
