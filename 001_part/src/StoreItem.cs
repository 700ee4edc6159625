using UnityEngine;
[System.Serializable]
public class StoreItem : MonoBehaviour {
	
	public Transform TargetPosition;
	public Vector2 size = new Vector2(100, 100);

	public string ItemName;
	public string ObjectDescription;
	public string PrefName;
	public int CoinCost;
	public int ObjectID;

	public bool BodySuit;

	public GUIStyle customBarBG; //Select which GUIStyle to use, so it is compatible with the other buttons

 	private Vector3 screenPos;
	private bool CurrentyLookingAt;
	private Vector3 OriginalPosition;
	private Quaternion OriginalRotation;
	private bool Active=true;

	public void Awake (){
		(gameObject.GetComponent (typeof(Rotate)) as Rotate).Speed = 0; //Stop the object from spinning

		if(!BodySuit){
		// A gun counts as owned when its pref is anything above zero.
		if(PlayerPrefs.GetInt(PrefName) >0){ //If the PlayerPrefs gotten from PrefName = anything but 0 we know this or has been bought previously
			gameObject.renderer.enabled = false; //Make the object invisible and non-interactive
			Active = false;}}

		else {
			// Suits are ordered by ObjectID: owning suit N hides every suit with an ID at or below
			// N.
			if(PlayerPrefs.GetInt("CurrentSuit")>= ObjectID){
				gameObject.transform.Find("HoverBoard").renderer.enabled = false; 
				gameObject.transform.Find("Roboto_Body").renderer.enabled = false;
				Active = false;
			}
		}
		// Both sides use screen width so the button stays square.
		size.x = Screen.width * 0.15f;
		size.y = Screen.width * 0.15f;
		// Detached from the start so OriginalPosition and PutBack work in world space.
		transform.parent = null; //make sure the object doesnt have a parent object until its clicked
		}

	public void Start (){
		 // Taken once in Start, so the button will not follow the object if it or the camera moves
		 // later.
		 screenPos = Camera.main.WorldToScreenPoint(transform.position); //Find the position the object sits on the screen currently

		OriginalPosition = transform.position;
		OriginalRotation = transform.rotation;
		 }

	public void OnGUI (){ 
		// PlayerUpgrade.ItemLookAt is shared, so only one item can be selected at a time and all
		// buttons hide meanwhile.
		if(Active&&PlayerUpgrade.ItemLookAt == false)
		if(GUI.Button(new Rect(screenPos.x-size.x/2,Screen.height - screenPos.y - size.y/2,
		    size.x, size.y), "",customBarBG )
		){
			if(CurrentyLookingAt==false&&PlayerUpgrade.ItemLookAt ==false)
			LookAt();}}

	public void LookAt (){
		audio.Play();
		CurrentyLookingAt = true;
		Active = false;
		
		PlayerUpgrade.ItemLookAt = true; //In the 3D world a new item is being looked at, so shift the object to it's targetposition ext
		
		PlayerUpgrade.ObjectTitle = ItemName; //Update the Items information on the Gui_skin
		PlayerUpgrade.ObjectCost = CoinCost;
		PlayerUpgrade.SelectObject = gameObject;
		//Update all the required information in the PlayerUpgrade Script for the specific item selected on the GUI
		PlayerUpgrade.PrefName = PrefName;
		PlayerUpgrade.ObjectDescription = ObjectDescription;
		Vector3 displacement;
		
		if(!BodySuit){
			 // Offsets by the distance from pivot to render bounds centre so the visible centre
			 // lands on TargetPosition.
			 displacement = transform.position - renderer.bounds.center;
			transform.position = TargetPosition.position +displacement;}
		
		else{ //If its a Suit object its named differently, the following must be done for it to work correctly
		transform.position = TargetPosition.position;
		Vector3 angles = transform.eulerAngles;
		angles.y=0;
		transform.eulerAngles = angles;
		// Suits are shown at scale 5 here and restored to 7 in PutBack, so both numbers must match
		// the prefab setup.
		transform.localScale = new Vector3(5,5,5);
		}


		// Parenting makes the item turn with the rotating TargetPosition.
		transform.parent = TargetPosition; //Shift it in the hierachy direction so it is close to the camera to make a good visual effect
		(TargetPosition.GetComponent (typeof(Rotate)) as Rotate).Speed = -30; //Set it on a certain rotation to make it look nicer
        }


	public void PutBack (){ //When you decided not to buy the object, put it back in its original position and continue spinning
	CurrentyLookingAt = false;
    Active = true;
    PlayerUpgrade.ItemLookAt = false;
	transform.parent = null;
	transform.position = OriginalPosition;
	transform.rotation = OriginalRotation;

	(TargetPosition.GetComponent (typeof(Rotate)) as Rotate).Speed = 0;
	
	// Resets the holder so the next item does not start mid-turn.
	TargetPosition.rotation = Quaternion.identity;

	if(BodySuit)
		transform.localScale = new Vector3(7,7,7); //Reset the scale
	}

	/// <summary>
	/// Does not deduct coins; the caller has to do that.
	/// </summary>
	public void Purchase (){ //This occurs when you bought an item, so update the playerprefs in the script properly
	 Active = false;
     CurrentyLookingAt = false;
     PlayerUpgrade.ItemLookAt = false;
	transform.parent = null;
	transform.position = OriginalPosition;
	transform.rotation = OriginalRotation;
	if(BodySuit)
		transform.localScale = new Vector3(7,7,7);
	(gameObject.GetComponent (typeof(Rotate)) as Rotate).Speed = 0; //Stop its movement so it stays in its original Shop Position
	
	if(!BodySuit){
		gameObject.renderer.enabled = false;
		PlayerPrefs.SetInt("CurrentGun",ObjectID);} //Save which gun is the current weapon
	
		else if(PlayerPrefs.GetInt("CurrentSuit")<ObjectID){ //Save which suit is the current one
			PlayerPrefs.SetInt("CurrentSuit",ObjectID);
			gameObject.transform.Find("HoverBoard").renderer.enabled = false;
			gameObject.transform.Find("Roboto_Body").renderer.enabled = false;}}
}
