using UnityEngine;

/// <summary>
/// The arrow that bleeps over the server.
/// </summary>
public class ArrowBleep : MonoBehaviour
{
	private const string BLEEP = "ArrowBleep";

	[SerializeField] private Animation _animation;

	public static ArrowBleep Instance;

	void Start()
	{
		Instance = this;
	}

	public void PlayAnimation()
	{
		_animation.Play(BLEEP);
	}
}
