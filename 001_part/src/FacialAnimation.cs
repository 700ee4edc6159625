/*
 * Drives a face's blinking on one shared material slot and picks the face texture by the saved
 * CurrentSuit, or at random from a per-suit set. Blinking runs in FixedUpdate only when an object
 * named Roboto_Head exists. It alternates textures[1] for about 0.15 s with the open eye for about
 * 3 s, and the open eye comes from PlayerControl.EyeTexture when useGlobal is set.
 */
using UnityEngine; using System; using Boo.Lang;

[System.Serializable]
public class FacialAnimation : MonoBehaviour {
	public Texture texture;
	
	public Texture[] textures;
	public Texture2D[] faceTexture;
	public int changeInterval = 100;
	public int materialID;
	public bool useGlobal = true;
	public bool RandomFace;
	public Texture2D[] RandomFaceTexture;
	public Material FaceMaterials;
	public FaceSkinSets[] FaceCinematicSets;
	private int index;
	private float nextBlink = 5.0f;
	private GameObject Face;
	
	/// <summary>
	/// Points at the most recently awakened instance.
	/// </summary>
	[NonSerialized] public static FacialAnimation Me;
	
	void Awake () {
		Me = this;
		renderer.sharedMaterials[materialID].mainTexture = textures[index];
		Face = GameObject.Find("Roboto_Head");
		
		if(!useGlobal){
			if(RandomFace){
				// CurrentSuit indexes the cinematic sets, replacing RandomFaceTexture when any
				// sets are given.
				if(FaceCinematicSets != null && FaceCinematicSets.Length > 0) RandomFaceTexture = FaceCinematicSets[PlayerPrefs.GetInt("CurrentSuit")].FaceTextures;
				int randomInt = UnityEngine.Random.Range(0, RandomFaceTexture.Length);
				FaceMaterials.mainTexture = RandomFaceTexture[randomInt];
			}
			else FaceMaterials.mainTexture = faceTexture[PlayerPrefs.GetInt("CurrentSuit")];
		}
	}
	
	
	
	void FixedUpdate () {
		if(Face == null) return;
		if(Time.time > nextBlink) {
			if(index == 0) {
				index = 1;
				renderer.sharedMaterials[materialID].mainTexture = textures[index];
				nextBlink = Time.time + 0.15f + UnityEngine.Random.Range(-0.05f, 0.05f);
			}
			else {
				index = 0;
				if(useGlobal) renderer.sharedMaterials[materialID].mainTexture = PlayerControl.EyeTexture;
				else renderer.sharedMaterials[materialID].mainTexture = textures[index];
				nextBlink = Time.time + 3 + UnityEngine.Random.Range(-0.5f, 0.5f);
			}
		}
	}
	
	public void AssignEyeTexture () {
		if(Face != null) renderer.materials[materialID].mainTexture = PlayerControl.EyeTexture;
	}
	
	/// <summary>
	/// Zero nextBlink makes the next step start a blink at once.
	/// </summary>
	public void ForceBlink () {
		nextBlink = 0;
		index = 0;
	}

	/// <summary>
	/// Leaves index 1 so the next change opens the eyes, about 5 s later.
	/// </summary>
	public void ResetBlink () {
		index = 1;
		nextBlink = Time.time + 5 + UnityEngine.Random.Range(-0.5f, 0.5f);
	}
	
	/// <summary>
	/// Shared material edits outlive play, so quitting puts the face and eye textures back.
	/// </summary>
	void OnApplicationQuit () {
		if(faceTexture != null && faceTexture.Length > 0) FaceMaterials.mainTexture = faceTexture[PlayerPrefs.GetInt("CurrentSuit")];
		else FaceMaterials.mainTexture = RandomFaceTexture[0];
		
		renderer.sharedMaterials[materialID].mainTexture = texture;
	}
}
