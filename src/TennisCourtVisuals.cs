/*
 * Holds court reference points and publishes itself as Instance in Start. TennisBall reads the
 * corners, the field center and the play-area points to judge out balls and hand-offs to physics,
 * and the ball shadow takes its height from ShadowPosY. Instance stays null until Start runs.
 */
using UnityEngine;

public class TennisCourtVisuals : MonoBehaviour {

	public static TennisCourtVisuals Instance;

	[SerializeField] public Transform OpponentServePosA;
	[SerializeField] public Transform OpponentServePosB;
	[SerializeField] public Transform CourtTopLeft;
	[SerializeField] public Transform CourtBottomRight;
	[SerializeField] public Transform OpponentNormalServeCenter;
	[SerializeField] public Transform PlayerServeCenter;
	[SerializeField] public Transform PointTopLeft;
	[SerializeField] public Transform PointTopRight;
	[SerializeField] public Transform FieldCenter;
	[SerializeField] public Transform TrainingMachinePos;
	[SerializeField] public Transform ShadowPosY;


	// Use this for initialization
	void Start () 
	{	
		Instance = this;
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
}
