/*
 * Dresses a robot model from saved PlayerPrefs choices each time it is enabled. OnEnable first
 * applies initRotation when useOnEnableRotation is set, then calls ChangeRobotoSuit. That method
 * shows one of four board meshes, sets the board and suit textures from BodyTextures, and calls
 * ChangeRobotoFaceSet to pick a face from the suit's FaceSets entry. SetFacialExpression can later
 * replace the face with a named texture from the current suit's set.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerCinematic : MonoBehaviour
{
	public Texture2D[] BodyTextures;
	public Material RobotoSuitMaterial;
	public Material RobotoBoardMaterial;
	public Material RobotoFaceMaterial;
	public GameObject[] Boards;
	private int RobotoSuit;
	private int RobotoBoard;
	private Texture2D[] FaceTextures;
	public bool useOnEnableRotation;
	public Vector3 initRotation;
	public bool dontChangeFacialExpression;
	public FaceSkinSets[] FaceSets;
	public int[] FacialExpressionsAllowed;

	public PlayerCinematic ()
	{
		initRotation= Vector3.zero;
	}

	public virtual void OnEnable()
	{
		if (useOnEnableRotation)
		{
			transform.localEulerAngles= initRotation;
		}
		ChangeRobotoSuit();
	}

	public virtual void SetFacialExpression(string expression)
	{
		// Rereads CurrentSuit on every call instead of using the value cached by ChangeRobotoSuit.
		RobotoSuit = PlayerPrefs.GetInt("CurrentSuit");
		FaceTextures= FaceSets[RobotoSuit].FaceTextures;
		int i = 0;
		int count = FaceTextures.Length;
		while (i < count)
		{
			Texture2D faceTexture = FaceTextures[i];
			// Substring match; the first matching texture wins, and if none matches the face stays
			// unchanged.
			if (faceTexture.name.Contains(expression))
			{
				RobotoFaceMaterial.mainTexture= faceTexture;
				return;
			}
			i++;
		}
	}

	public virtual void ChangeRobotoFaceSet(int idx)
	{
		if (dontChangeFacialExpression)
		{
			return;
		}
		FaceTextures = FaceSets[idx].FaceTextures;
		// An empty allow-list lets any face be picked; the integer Range excludes its upper bound,
		// so every index is reachable.
		if (FacialExpressionsAllowed.Length <= 0)
		{
			RobotoFaceMaterial.mainTexture= FaceTextures[UnityEngine.Random.Range(0, FaceTextures.Length)];
		}
		else
		{
			int pick = UnityEngine.Random.Range(0, FacialExpressionsAllowed.Length);
			// Clamping keeps allowed entries inside the set: an allowed 7 in a five-face set gives
			// face 4.
			int faceIndex = Mathf.Clamp(FacialExpressionsAllowed[pick], 0, FaceTextures.Length - 1);
			RobotoFaceMaterial.mainTexture = FaceTextures[faceIndex];
		}
	}

	public virtual void ChangeRobotoSuit()
	{
		RobotoSuit = PlayerPrefs.GetInt("CurrentSuit");
		RobotoBoard = PlayerPrefs.GetInt("CurrentBoard");
		Boards[0].renderer.enabled= false;
		Boards[1].renderer.enabled= false;
		Boards[2].renderer.enabled= false;
		Boards[3].renderer.enabled= false;
		// Boards 0-3 and 6 show Boards[0] and keep their own texture index. Boards 4, 5 and 7 show
		// Boards[1], [3] and [2] and switch to BodyTextures[9]. Any other value shows no board.
		int board = RobotoBoard;
		if (board == 0)
		{
			Boards[0].renderer.enabled= true;
		}
		else if (board == 1)
		{
			Boards[0].renderer.enabled= true;
		}
		else if (board == 2)
		{
			Boards[0].renderer.enabled= true;
		}
		else if (board == 3)
		{
			Boards[0].renderer.enabled= true;
		}
		else if (board == 4)
		{
			Boards[1].renderer.enabled= true;
			RobotoBoard= 9;
		}
		else if (board == 5)
		{
			Boards[3].renderer.enabled= true;
			RobotoBoard= 9;
		}
		else if (board == 6)
		{
			Boards[0].renderer.enabled= true;
		}
		else if (board == 7)
		{
			Boards[2].renderer.enabled= true;
			RobotoBoard= 9;
		}
		RobotoBoardMaterial.mainTexture= BodyTextures[RobotoBoard];
		// Suit and board textures share BodyTextures, so the suit number indexes the same array as
		// the board.
		RobotoSuitMaterial.mainTexture= BodyTextures[RobotoSuit];
		ChangeRobotoFaceSet(RobotoSuit);
	}

	public void Main ()
	{
	}
}
