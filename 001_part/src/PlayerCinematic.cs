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

	/// <summary>
	/// initRotation applies only when useOnEnableRotation is set.
	/// </summary>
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

	/// <summary>
	/// Picks the first face texture of the current suit whose name contains expression; no match
	/// leaves the face unchanged.
	/// </summary>
	public virtual void SetFacialExpression(string expression)
	{
		RobotoSuit = PlayerPrefs.GetInt("CurrentSuit");
		// CurrentSuit must be a valid FaceSets index or this throws.
		FaceTextures= FaceSets[RobotoSuit].FaceTextures;
		Texture2D[] array;
		array = FaceTextures;
		int num;
		num= 0;
		Texture2D[] array2;
		array2= array;
		int num2;
		num2= array2.Length;
		while (num < num2)
		{
			Texture2D texture2D;
			texture2D= array2[num];
			if (((UnityEngine.Object)texture2D).name.Contains(expression))
			{
				RobotoFaceMaterial.mainTexture= texture2D;
				return;
			}
			num++;
		}
	}

	/// <summary>
	/// idx must index FaceSets; dontChangeFacialExpression freezes the current face.
	/// </summary>
	public virtual void ChangeRobotoFaceSet(int idx)
	{
		if (dontChangeFacialExpression)
		{
			return;
		}
		FaceTextures = FaceSets[idx].FaceTextures;
		// Empty allow-list means any face texture can be chosen.
		if (FacialExpressionsAllowed.Length <= 0)
		{
			RobotoFaceMaterial.mainTexture= FaceTextures[UnityEngine.Random.Range(0, FaceTextures.Length)];
		}
		else
		{
			int num;
			num = UnityEngine.Random.Range(0, FacialExpressionsAllowed.Length);
			int num2;
			// Clamped so an allowed index past the set's end picks its last texture.
			num2 = Mathf.Clamp(FacialExpressionsAllowed[num], 0, FaceTextures.Length - 1);
			RobotoFaceMaterial.mainTexture = FaceTextures[num2];
		}
	}

	/// <summary>
	/// Reads suit and board from PlayerPrefs (0 when unset) and applies textures and face set.
	/// </summary>
	public virtual void ChangeRobotoSuit()
	{
		RobotoSuit = PlayerPrefs.GetInt("CurrentSuit");
		RobotoBoard = PlayerPrefs.GetInt("CurrentBoard");
		// Boards needs at least four entries; all hide first so only one shows.
		Boards[0].renderer.enabled= false;
		Boards[1].renderer.enabled= false;
		Boards[2].renderer.enabled= false;
		Boards[3].renderer.enabled= false;
		int num;
		num= RobotoBoard;
		if (num == 0)
		{
			Boards[0].renderer.enabled= true;
		}
		else if (num == 1)
		{
			Boards[0].renderer.enabled= true;
		}
		else if (num == 2)
		{
			Boards[0].renderer.enabled= true;
		}
		else if (num == 3)
		{
			Boards[0].renderer.enabled= true;
		}
		else if (num == 4)
		{
			// Boards 4, 5 and 7 use their own mesh and share body texture slot 9, so BodyTextures
			// needs at least 10 entries.
			Boards[1].renderer.enabled= true;
			RobotoBoard= 9;
		}
		else if (num == 5)
		{
			Boards[3].renderer.enabled= true;
			RobotoBoard= 9;
		}
		else if (num == 6)
		{
			Boards[0].renderer.enabled= true;
		}
		else if (num == 7)
		{
			Boards[2].renderer.enabled= true;
			RobotoBoard= 9;
		}
		// Other board values keep their own number as the texture index.
		RobotoBoardMaterial.mainTexture= BodyTextures[RobotoBoard];
		RobotoSuitMaterial.mainTexture= BodyTextures[RobotoSuit];
		ChangeRobotoFaceSet(RobotoSuit);
	}

	public void Main ()
	{
	}
}
