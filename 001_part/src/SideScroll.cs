/*
 * Drives a side-scrolling camera that eases toward a target on each axis and republishes the
 * visible world x-range to LevelManager as left and right borders. Awake sets those borders from
 * the start depth and loads the camera distance preference. Start places the camera at the player
 * or the halfway point. FixedUpdate does nothing while LevelManager.LockScreen is set. EndZoom
 * switches the camera to a closer, direct-follow mode on a new target.
 */
using UnityEngine;

[System.Serializable]
public class SideScroll : MonoBehaviour
{
    public float movementDampingX = 5.0f;
    public float movementDampingY = 5.0f;
    public float movementDampingZ = 5.0f;
    public int startOffsetX = 15;
    public float startY;
    public float bufferY = 0.0f;
    public int startDistance = 40;
    public int RightBorder;
    public int LeftBorder;
    private GameObject target;
    
    private float newOffsetX;
    
    private float wantedX;
    private float topY;
    private float wantedY;
    private float wantedZ;
    
    [System.NonSerialized] public static bool EndAction = false;
    
    /// <summary>
    /// The statics are shared with other scripts, so every instance reads and writes the same
    /// offsets, distance and end state.
    /// </summary>
    [System.NonSerialized] public static int distance = 40;
    [System.NonSerialized] public static float offsetY;
    [System.NonSerialized] public static float offsetX;
    [System.NonSerialized]public static float CameraDistanceModifier;
    [System.NonSerialized]public static GameObject Me;

    public void Awake()
    {
        Me = gameObject;
        // Converts the viewport's left and right edges at depth startDistance to world x, then
        // widens each by 5 units.
        LevelManager.LeftBorder = Camera.main.ViewportToWorldPoint(new Vector3 (0, 0, startDistance)).x - 5;
        LevelManager.RightBorder = Camera.main.ViewportToWorldPoint(new Vector3 (1, 0, startDistance)).x + 5;
        CameraDistanceModifier = 1;
        // Seeds the preference with 1 on first run, so the read below always finds a stored value.
        if(!PlayerPrefs.HasKey("CameraDistance"))
        PlayerPrefs.SetFloat("CameraDistance", CameraDistanceModifier);
        CameraDistanceModifier = PlayerPrefs.GetFloat("CameraDistance");
        EndAction = false; 
    }
    
    /// <summary>
    /// Overrides the current follow settings. The X and Y offsets now apply directly, without
    /// buffering or clamping, and the depth is set to 30.
    /// </summary>
    public void EndZoom(GameObject newTarget)
    {
        float newFOV = 30.0f;
        target = newTarget;
        bufferY = 0.0f;
        distance = (int)newFOV;
        // The vertical offset follows the sign of the player's gravity direction, so the camera
        // stays on the correct side when gravity is flipped.
        offsetY = 2.0f * -PlayerControl.GravityDirection;
        offsetX = -0.5f;
        movementDampingX = 5.0f;
        movementDampingY = 5.0f;
        movementDampingZ = 5.0f;
        EndAction = true;
    }
    
    public void Start()
    {
        if(LevelManager.LockScreen == false)
        {
            offsetX = startOffsetX;
            newOffsetX = offsetX;
            offsetY = startY;
            distance = startDistance;
            if(GameObject.Find("cameraTarget") != null)
            target = GameObject.Find("cameraTarget");
            if(LevelManager.playerTransform != null)
            transform.position = new Vector3(LevelManager.playerTransform.position.x - startOffsetX, startY, startDistance);
        }
        
        // Parenting to NoiseNode makes the camera's position relative to that node.
        if(GameObject.Find("NoiseNode") != null)
            transform.parent = GameObject.Find("NoiseNode").transform;
        
            // Runs even when the screen is locked, so a halfway restart always moves the camera to
            // the marker's x.
            if(PlayerControl.Halfway == true)
            {
                float halfwayX = HalfwayMarker.StartPointPosition.x;
                transform.position = new Vector3 ( halfwayX, transform.position.y, transform.position.z);
            }

    }
    
    public void FixedUpdate()
    {
        if(LevelManager.LockScreen == true)
            return;



        if(EndAction == false)
        {
            // Eases the working offset toward offsetX, so a change to offsetX shifts the framing
            // gradually.
            newOffsetX = Mathf.Lerp(newOffsetX, offsetX, (1 * Time.deltaTime));
            wantedX = target.transform.position.x - newOffsetX;
            wantedX = Mathf.Clamp (wantedX, RightBorder, LeftBorder);
            

		}
		else
		{
			wantedX = target.transform.position.x - offsetX;


        }
        // Lerp with damping times deltaTime moves a fraction of the remaining gap each step. At
        // damping 5 with 0.02 s per step, that is 10%.
        transform.position = new Vector3(Mathf.Lerp(transform.position.x, wantedX, movementDampingX * Time.deltaTime), transform.position.y, transform.position.z);
        
        if(EndAction == false)
        {
            // The max keeps the camera from dropping below offsetY. With offsetY 3 and bufferY 1,
            // a target at y 2 gives topY 4 and wantedY 3. A target at y 6 gives topY 6 and wantedY
            // 5.
            topY = Mathf.Max(target.transform.position.y, offsetY + bufferY);
            wantedY = topY - bufferY;
            // After the player dies, the camera stays within 5 units of offsetY.
            if(PlayerControl.PlayerDead == true)
            wantedY = Mathf.Clamp(wantedY, offsetY - 5, offsetY + 5);
        }
        else
            wantedY = target.transform.position.y - offsetY;

        
        transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, wantedY, movementDampingY * Time.deltaTime), transform.position.z); 

        {
            wantedZ = target.transform.position.z + distance;
            transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Lerp(transform.position.z, target.transform.position.z + distance, movementDampingZ * Time.deltaTime));
        }
		// Recomputes the borders every step, using the camera's current z as the depth for the
		// viewport conversion.
		LevelManager.LeftBorder = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, transform.position.z)).x - 5;
		LevelManager.RightBorder = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, transform.position.z)).x + 5;
    }
}
