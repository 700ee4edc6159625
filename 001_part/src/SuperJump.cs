using UnityEngine;
[System.Serializable]
public class SuperJump : MonoBehaviour {
	public int SuperJumpModifier = 1; //Use this number to make a stronger superjump when done this is added to a collider's movement or a moving player
	public bool MakeSound = true;     // Determine whether or not a sound is made when some object or player goes onto the ramp

	private Transform ObjectParent;  //To make sure a superjump only occurs when the collider's orientation is correct
	private ContactPoint contact;

	public void Awake () 
	{
		ObjectParent = transform.parent;
	}

	public void OnCollisionStay (Collision collision) {

	if(collision.gameObject.CompareTag("Player")){
			// The parent's x scale sign marks which way the ramp faces; the boost only applies
			// when the player moves against that sign.
			if(PlayerControl.direction == -Mathf.Sign(ObjectParent.localScale.x)){
				PlayerControl.SuperJumpSpeedModifier = SuperJumpModifier;} //Inform the player so its jump will open on his fixed update
		
	// Only the first contact point is checked.
	contact = collision.contacts[0];  //Use collison to specify the contact
		// A normal more than 0.7 along x means a steep face, roughly over 45 degrees.
		if(Mathf.Abs(contact.normal.x) > 0.7f) //If it goes onto the ramp with the correct x 
				PlayerControl.canJump = false;  //The player cancel out canJump so it doesnt just jump by touching the ramp
		
		
        //If the sound isnt currently playing and makesound is true
	    if(MakeSound&&!audio.isPlaying)	
	      if(Mathf.Abs(collision.gameObject.rigidbody.velocity.x)>50) //If the player is moving fast enough
	      audio.Play();	}
			//Then play the sound

	//If its an enemy that has collided then superjump them and the modifier of whether they go right or left is determined by the
		//rampside where they are
	 if(collision.gameObject.CompareTag("Enemy"))
		 collision.gameObject.SendMessage("EnterSuperJump",(int)(SuperJumpModifier * -Mathf.Sign(ObjectParent.localScale.x)), SendMessageOptions.DontRequireReceiver);
}}
