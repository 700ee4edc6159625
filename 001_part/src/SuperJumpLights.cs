using UnityEngine;
[System.Serializable]
public class SuperJumpLights : MonoBehaviour {
// Make the lights on the ramp run across it by changing its texture offset, on x, y or both axis depending on the if statement in Update
  // Also add a nice material looking effect with colors lerping in and out of one another as specified in public float, defaultcolor is
  // initial color
    private Color DefaultColor;        //Other Variables are used by the script to keep track of what running so its all smooth
	private Color CurrentColor;
	private bool FadeIn;
	private bool FadeOut;
	private bool Active;
	private float offsetY;


	public void Awake () 
	{
		// The material must have a "_TintColor" property.
		DefaultColor = renderer.material.GetColor("_TintColor");
		renderer.enabled = false;    //After retrieving its inital color make it inactive
		Active = false;
	}

	public void OnTriggerEnter (){ //Make it active as soon as it gets in touch with the superjump collider
		FadeIn = true;
		FadeOut = false;
		Active = true;
		// Each entry starts from black, so the fade in always runs from dark to the default color.
		CurrentColor = Color.black;
		renderer.enabled = true;
		// LevelManager.player must exist when the trigger fires; every enter or exit toggles the
		// shield, whatever collider caused it.
		LevelManager.player.SendMessage("ActivateRampShield"); //Make the player shieldprotected when on the ramp
	}

	public void OnTriggerExit (){ //Let it fade out as soon as it leaves the trigger
		FadeOut = true;
		FadeIn = false;
		LevelManager.player.SendMessage("DeActivateRampShield"); //Remove the player's shield when leaving the ramp
	}

	public void Update (){
		if(!Active) //If the ramp effect is currently inactive dont run the rest of the code
		return;
		
		// Repeat wraps time into 0 to 1, so the offset loops once a second.
		offsetY=Mathf.Repeat(Time.time, 1f); //Make the light texture run up the ramp by setting offset equal with actual time, 
		//This can be done on x or y or both axis, it can be turned down by minus sign My time in x-offset, and a combination of both x-
		//and y-offset does diagonal sweeping of the light-texture across the ramp
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(0, offsetY)); //Call it through the _maintex's factor


		//The fading color off the ramp , if turned on then the ramp starts with a dark/black tine and lerps to the default color
		//if turned off , it does rhe exact opposite, and do so by its respective script
		//In lerping the last number will decide the lerping speed
		if(FadeIn){
			// Lerp by deltaTime times 10 approaches the target asymptotically; it ends only when
			// Color equality's tolerance counts it as reached.
			CurrentColor = Color.Lerp(CurrentColor,DefaultColor,Time.deltaTime*10);
			renderer.material.SetColor("_TintColor", CurrentColor);
	    if(CurrentColor == DefaultColor)
			FadeIn = false;}
		

		if(FadeOut){
			// The fade out is five times slower than the fade in, and Active stays on until black
			// is reached.
			CurrentColor = Color.Lerp(CurrentColor,Color.black,Time.deltaTime*2);
			renderer.material.SetColor("_TintColor",CurrentColor);
		if(CurrentColor == Color.black){
			FadeOut = false;
			Active = false;
			renderer.enabled = false;}}}}
