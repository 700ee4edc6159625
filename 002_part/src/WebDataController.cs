using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Globalization;

//This class can only be a component in a scene, if it is to be preserved it must be moved at runtime

public class WebDataController : MonoBehaviour 
{
	#region Serialized Entities
	[Header ("Static Web Info")]
	public StaticWebInfo[] Items = null;

	#region Main Scene
	[Header("Main Scene")]
	public string NextSceneLevel = "TitleMenu";
	#endregion

	#region UI References
	[Header("UI References")]
	public GameObject LoadingScreen = null;
	public GameObject FailureNotification = null;
	public SpriteText Text_FailureMsg = null;

	//if the following values are set to true, then the editor references must also be set
	public bool ShowOnScreenDebugLog = false;
	public SpriteText Text_OnScreenDebug = null;
	#endregion

	#region Timeout
	[Header ("Timeout")]
	public float LengthUntilTimeOut = 10.0f; //in seconds
	#endregion

	#region Debug
	[Header ("Debug")]
	public bool ShowDebugLog = true;
	#endregion
	#endregion

	#region Constants
	//Web Info
	[Header ("General Web Info")]
	public string FileLocation = "http://www.gamestudio.example/Roboto/";
	private string VersionKeyFile = "roboto_getCurrentVersionKey_LIVE.php";
	#endregion

	#region Struct Definitions
	[Serializable]
	public class StaticWebInfo
	{
		#region Fields
		public string FileAddress = null;
		public DownloadType Type = DownloadType.TEXT;
		public PlatformFilter Filter = PlatformFilter.ALL;
		public bool OverrideFilterInUnityEditor = false;
		public Material MaterialToBeAltered = null;

		//private
		private string text = null;
		private Texture2D texture = null;
		#endregion

		#region Accessors and Operations
		public string Text 
		{
			get { return text; }
		} 

		public Texture2D Texture
		{
			get { return texture; }
		}

		public WWW Content
		{
			// Only the field matching Type is set, so a TEXT entry never gets a Texture and an
			// IMAGE entry never gets Text.
			set 
			{ 
				switch(Type)
				{
				case DownloadType.TEXT: 
					text = value.text;
					break;
				case DownloadType.IMAGE:
					texture = value.texture;
					break;
				}
			} 
		}

		public bool ShouldDownload()
		{
			// In the Windows or macOS editor the override downloads regardless of Filter. Fire TV
			// is recognised only by the device model string; an unlisted filter value returns
			// false.
			if(OverrideFilterInUnityEditor && 
			   (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)) 
				return true;
			
			switch(Filter)
			{
			case PlatformFilter.ALL:
				return true;
			case PlatformFilter.MOBILE_W_FIRETV:
				return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || 
					Application.platform == RuntimePlatform.WP8Player || SystemInfo.deviceModel == "Amazon AFTB";
			case PlatformFilter.MOBILE_WO_FIRETV:
				return (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || 
					Application.platform == RuntimePlatform.WP8Player) && SystemInfo.deviceModel != "Amazon AFTB";
			case PlatformFilter.ANDROID_IPHONE_W_FIRETV:
				return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || 
					SystemInfo.deviceModel == "Amazon AFTB";
			case PlatformFilter.ANDROID_IPHONE_WO_FIRETV:
				return (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) && 
					SystemInfo.deviceModel != "Amazon AFTB";
			case PlatformFilter.ANDROID_ONLY:
				return Application.platform == RuntimePlatform.Android;
			case PlatformFilter.IPHONE_ONLY:
				return Application.platform == RuntimePlatform.IPhonePlayer;
			case PlatformFilter.FIRETV_ONLY:
				return SystemInfo.deviceModel == "Amazon AFTB";
			case PlatformFilter.WP81_ONLY:
				return Application.platform == RuntimePlatform.WP8Player;
			default:
				return false;
			}
		}
		#endregion
	}

	[Serializable]
	public enum DownloadType {TEXT,IMAGE};

	[Serializable]
	public enum PlatformFilter {
		ALL, 
		MOBILE_W_FIRETV, 
		MOBILE_WO_FIRETV, 
		ANDROID_IPHONE_W_FIRETV,  
		ANDROID_IPHONE_WO_FIRETV,  
		ANDROID_ONLY,
		IPHONE_ONLY,
		FIRETV_ONLY,
		WP81_ONLY
	};

	//stores an individual downloaded data file as a "packet" for serialization
	[Serializable]
	private class Packet
	{
		#region Fields
		public string fileName;
		public string dataString;
		#endregion
		
		#region Constructor and Accessors
		//creates a new packet with the given filename and a blank datastring
		public Packet(string _file)
		{
			fileName = _file;
			dataString = String.Empty;
		}
		
		public Packet(string _file,string _data)
		{
			fileName = _file;
			dataString = _data;
		}

		public override string ToString ()
		{
			return "[" + fileName + "," + dataString + "]";
		}
		#endregion
	}

	//Checks all of the requested web data from a server for serialization from local
	[Serializable]
	private class WebData
	{
		#region Fields
		public Packet[] data;
		#endregion
		
		#region Constructor and Accessors
		//initializes an empty Web Data Structure
		public WebData()
		{
			// Each index is the table ParseLoadedData reads from it, so the order must match the
			// parse steps. Loading and saving both go by these seven packets.
			data = new Packet[7];
			
			data[0] = new Packet("roboto_getWeapons_LIVE.php");
			data[1] = new Packet("roboto_getGizmos_LIVE.php");
			data[2] = new Packet("roboto_getAmmo_LIVE.php");
			data[3] = new Packet("roboto_getUpgrades_LIVE.php");
			data[4] = new Packet("roboto_getCoins_LIVE.php");
			data[5] = new Packet("roboto_getWorldUnlockRequirements_LIVE.php");
			data[6] = new Packet("roboto_getRouletteValues_LIVE.php");
		}
		
		public override string ToString()
		{
			string retValue = "{ ";

			foreach(Packet packet in data)
			{
				retValue += "(" + packet + ")";
			}

			retValue += " }";

			return retValue;
		}
		#endregion
	}
	#endregion

	#region Field Definitions
	private int localVersionKey;
	private int onlineVersionKey;

	private bool versionKeyDownloadedSuccessfully;
	private bool dataDownloadedSuccessfully;
	private bool staticDataDownloadedSuccessfully;
	private bool parsedDataSuccessfully;
	private bool parsedStaticDataSuccessfully;
	private bool localDataLoadedSuccessfully;

	private WebData WD;

	public bool DoNotContinue = false;

	#endregion

	#region Load/Save Functions
	//Attemps to parse data files into global dictionaries
	private void ParseLoadedData()
	{
		// Entries added before an exception stay in the global tables; nothing here clears them.
		parsedDataSuccessfully = true;

		try
		{
			//parses each data packet into items from formatted text downloaded from the server
			string dataString	= WD.data[0].dataString; //weapon
			string[] entries	= dataString.Split('\n');
			// The last piece after splitting on newline is never parsed, so each table must end
			// with a newline or its final record is dropped. An empty table gives one piece and
			// adds nothing.
			for(int i = 0; i < entries.Length-1;i++)
			{
				string[] fields = entries[i].Split('|');
				// Fields are positional, e.g. "id|a|b|5" stores key "id" with 5 as the int. A
				// short line throws and the catch below turns it into a parse failure; a repeated
				// key overwrites the earlier entry.
				Globals.Items[fields[0]] = new WeaponInfo(fields[1],fields[2],int.Parse(fields[3]));
			}

			dataString	= WD.data[1].dataString; //gizmo
			entries		= dataString.Split('\n');
			for(int i = 0; i < entries.Length-1;i++)
			{
				string[] fields = entries[i].Split('|');
				// Weapons, gizmos, ammo, upgrades and coins share Globals.Items, so an id used in
				// two tables keeps the one parsed last, in packet order.
				Globals.Items[fields[0]] = new GizmoInfo(fields[1],fields[2],int.Parse(fields[3]),
				                                         int.Parse(fields[4]),int.Parse(fields[5]),float.Parse(fields[6], CultureInfo.InvariantCulture));
			}

			dataString	= WD.data[2].dataString; //ammo
			entries		= dataString.Split('\n');
			for(int i = 0; i < entries.Length-1;i++)
			{
				string[] fields = entries[i].Split('|');
				Globals.Items[fields[0]] = new AmmoInfo(fields[1],fields[2],int.Parse(fields[3]));
			}


			dataString	= WD.data[3].dataString; //upgrades
			entries		= dataString.Split('\n');
			for(int i = 0; i < entries.Length-1;i++)
			{
				string[] fields = entries[i].Split('|');
				Globals.Items[fields[0]] = new UpgradeInfo(fields[1],fields[2],int.Parse(fields[3]),int.Parse(fields[4]));
			}

			dataString	= WD.data[4].dataString; //coins
			entries		= dataString.Split('\n');
			for(int i = 0; i < entries.Length-1;i++)
			{
				string[] fields = entries[i].Split('|');
				Globals.Items[fields[0]] = new CoinInfo(fields[1],fields[2],int.Parse(fields[3]));
			}

			dataString	= WD.data[5].dataString; //world requirements
			entries		= dataString.Split('\n');
			for(int i = 0; i < entries.Length-1;i++)
			{
				string[] fields = entries[i].Split('|');
				Globals.WorldGoldGearRequirement[fields[0]] = int.Parse(fields[1]);
			}

			dataString	= WD.data[6].dataString; //roulette values
			entries		= dataString.Split('\n');
			for(int i = 0; i < entries.Length-1;i++)
			{
				string[] fields = entries[i].Split('|');
				Globals.DropChance[fields[0]] = float.Parse(fields[1], CultureInfo.InvariantCulture);
			}

			foreach(KeyValuePair<string,ItemInfo> entry in Globals.Items){ConsoleLog ("Entry: " + entry.Key + " -- " + entry.Value);}
			foreach(KeyValuePair<string,int> entry in Globals.WorldGoldGearRequirement){ConsoleLog ("Entry: " + entry.Key + " -- " + entry.Value);}
			foreach(KeyValuePair<string,float> entry in Globals.DropChance){ConsoleLog ("Entry: " + entry.Key + " -- " + entry.Value);}
		}
		catch(Exception ex)
		{
			ConsoleLog("Error Parsing Data: " + ex);
			parsedDataSuccessfully = false;
		}
	}

	//sets the static content
	private void ParseStaticData()
	{
		parsedStaticDataSuccessfully = true;

		try
		{
			// Items[0] must be an IMAGE entry and Items[1] a TEXT entry. A shorter array or an
			// unset MaterialToBeAltered throws and fails parsing; an entry skipped by its platform
			// filter passes on null.
			Globals.MoreGamesInternalImage = Items[0].Texture;
			Items[0].MaterialToBeAltered.mainTexture = Globals.MoreGamesInternalImage;

			Globals.MoreGamesInternalLink = Items[1].Text;
			ConsoleLog("MoreGamesInternalLink: " + Globals.MoreGamesInternalLink);
		}
		catch(Exception ex)
		{
			ConsoleLog("Error with Static Data Parsing: " + ex);
			parsedStaticDataSuccessfully = false;
		}
	}

	//attempts to connect to a webpage to determine the latest version of the remote files
	private IEnumerator FetchVersionKey()
	{
		versionKeyDownloadedSuccessfully = true;
		ConsoleLog ("Fetching Version Key...");
		
		WWW www = new WWW(FileLocation + VersionKeyFile);
		yield return www;
		
		//if successful on loading of file from server
		if(String.IsNullOrEmpty(www.error))
		{
			//Attempt to convert data into more manageable types
			int temp = -1;
			
			//expects a single integer value to be returned from server
			if(Int32.TryParse(www.text,out temp))
			{
				// Reached only when the whole reply, allowing surrounding whitespace, reads as one
				// integer.
				onlineVersionKey = temp;
				ConsoleLog ("Current Online Version Key: " + onlineVersionKey);
			}
			else //unsuccessful parse
			{
				versionKeyDownloadedSuccessfully = false;
				ConsoleLog ("Version Key Data Parsed Unsuccessfully");
			}
		}
		else //unsuccessful download
		{
			versionKeyDownloadedSuccessfully = false;
			ConsoleLog ("Version Key download returned with error: " + www.error);
		}
	}

	//save the local key to a binary file
	private void SaveLocalVersionKey()
	{
		ConsoleLog ("Saving Version Key...");
		// File.Create truncates any existing file, so a failed write leaves it short; the next
		// LoadLocalVersionKey then fails to read it and rewrites it.
		FileStream file = File.Create (Application.persistentDataPath + "/dataVersion.dat");
		BinaryWriter writer = new BinaryWriter(file);
		
		try
		{
			writer.Write(localVersionKey);
			writer.Flush();
			ConsoleLog ("Saved Current Version: " + localVersionKey);
		}
		catch(Exception ex)
		{
			ConsoleLog("VK Write Serialization Exception: " + ex);
		}
		
		// Closed outside the try so the handle is released after a write error; an exception from
		// File.Create itself is not caught here.
		file.Close();
	}

	//attempts to read an integer in from a local file, if there is no local file, the current local key is written
	private void LoadLocalVersionKey()
	{
		ConsoleLog("Loading Local Version Key...");
		
		//if there is a local file with versioning information ...
		if(File.Exists (Application.persistentDataPath + "/dataVersion.dat"))
		{
			FileStream file = File.Open(Application.persistentDataPath + "/dataVersion.dat", FileMode.Open); 
			BinaryReader reader = new BinaryReader(file);
			
			try
			{
				localVersionKey = reader.ReadInt32(); //parse an int from file
				file.Close();
				ConsoleLog ("Read In Version: " + localVersionKey);
			}
			catch(Exception ex)
			{
				// The file is closed before SaveLocalVersionKey reopens the same path with
				// File.Create. localVersionKey keeps its prior value, and that is what gets
				// written.
				file.Close();
				ConsoleLog("VK Read Serialization Exception: " + ex);
				ConsoleLog("Attempting to overwrite corrupted file");
				SaveLocalVersionKey();
			}
		}
		//otherwise creates a new local file
		else
		{
			ConsoleLog ("No Version File Found... Creating New File.");
			// On a first run this writes whatever localVersionKey holds, the field default, so the
			// keys match only if the server returns that same value.
			SaveLocalVersionKey();
		}
	}

	//attempts to connect to a group of webpages to download remote data files
	private IEnumerator DownloadAndSaveNewData()
	{
		dataDownloadedSuccessfully = true;
		ConsoleLog ("Downloading New Data...");
		
		foreach(Packet entry in WD.data)
		{
			WWW www = new WWW(FileLocation + entry.fileName);
			yield return www;
			
			//if the file has been downloaded successfully, it is stored in the associated packet
			if(String.IsNullOrEmpty(www.error))
			{
				// Packets before a failing one keep their new text in WD even though the run
				// stops.
				entry.dataString = www.text;
			}
			//some file could not be accessed from the remote server
			else
			{	//the overall downloadedSuccessfully variable is updated
				dataDownloadedSuccessfully = false;
				ConsoleLog ("Entry: " + entry + " Downloaded unsuccessfully with error: " + www.error);
				yield break;
			}
		}

		// Reached only when all seven downloads succeed, so data.dat is never written from a
		// partial set.
		SaveLocalData();
	}

	//attempts to retrieve the static unchanging resources that are remotely hosted
	private IEnumerator DownloadStaticData()
	{
		staticDataDownloadedSuccessfully = true;
		ConsoleLog ("Downloading Static Data...");

		foreach(StaticWebInfo item in Items)
		{
			if(item.ShouldDownload())
			{
				WWW www = new WWW(item.FileAddress);
				yield return www;
				
				//if the file has been downloaded successfully, it is stored in the associated item
				if(String.IsNullOrEmpty(www.error))
				{
					// Items whose filter rejects this platform are skipped and keep null Text and
					// Texture.
					item.Content = www;
				}
				//some file could not be accessed from the remote server
				else
				{	//the overall downloadedSuccessfully variable is updated
					staticDataDownloadedSuccessfully = false;
					ConsoleLog ("Item: " + item.FileAddress + " Downloaded unsuccessfully with error: " + www.error);
					// Stops at the first failing item; later items are not attempted.
					yield break;
				}
			}
		}
	}

	//attempts to read in a Web Data Structure from a local file
	private void LoadLocalData()
	{
		localDataLoadedSuccessfully = true;
		ConsoleLog ("Loading Local Data...");
		
		//if there is a local file with data...
		if(File.Exists(Application.persistentDataPath + "/data.dat"))
		{
			ConsoleLog ("Data file found");
			FileStream file = File.Open(Application.persistentDataPath + "/data.dat", FileMode.Open);
			BinaryReader reader = new BinaryReader(file);
			
			try
			{
				ConsoleLog ("Deserializing the data");
				// The seven packets come from the constructor, not the file, so a file with fewer
				// pairs hits end of stream and fails. File names read back replace the
				// constructor's, but parsing still goes by index.
				WebData loaded = new WebData();
				foreach(Packet packet in loaded.data)
				{
					packet.fileName = reader.ReadString();
					packet.dataString = reader.ReadString();
				}
				// WD is replaced only after every pair is read, so a failed read leaves the
				// previous WD in place.
				WD = loaded;
				file.Close();
				ConsoleLog ("Read In Data: " + WD);
			}
			catch(Exception ex)
			{
				file.Close();
				ConsoleLog("Data Read Serialization Exception: " + ex);
				//the overall downloadedSuccessfully variable is updated
				localDataLoadedSuccessfully = false;
			}
		}
		//something went terribly wrong...
		else
		{
			ConsoleLog ("No Data File Found...Error.");
			localDataLoadedSuccessfully = false;
			return; //outta here!
		}
	}

	//attempts to writeout a Web Data Structure to a local file
	private void SaveLocalData()
	{
		ConsoleLog ("Saving New Data...");
		FileStream file = File.Create(Application.persistentDataPath + "/data.dat");
		BinaryWriter writer = new BinaryWriter(file);
		
		try
		{
			foreach(Packet packet in WD.data)
			{
				// BinaryWriter.Write(string) throws on null, hence the empty-string fallback.
				// Pairs go out as name then data in packet order, which is the order LoadLocalData
				// reads them.
				writer.Write(packet.fileName ?? String.Empty);
				writer.Write(packet.dataString ?? String.Empty);
			}
			writer.Flush();
			ConsoleLog ("Saved Local Data: " + WD);
		}
		catch(Exception ex)
		{
			ConsoleLog("Data Write Serialization Exception: " + ex);
		}
		
		file.Close();
	}
	#endregion

	#region Loading Screen Notifications
	//Loading Screen on/off
	private void InitializationError(string msg, bool dismissLoadingIcon)
	{
		// Fatal errors pass true to hide the loading screen; TimeOut passes false so the loading
		// screen stays up while the steps keep running.
		LoadingScreen.SetActive(!dismissLoadingIcon);
		if(dismissLoadingIcon) CancelInvoke("TimeOut");

		FailureNotification.SetActive(true);
		Text_FailureMsg.Text = msg;
	}

	private void LoadingFinished()
	{
		CancelInvoke("TimeOut");
		LoadingScreen.SetActive(false);
		FailureNotification.SetActive(false);
	}

	private void TimeOut()
	{
		InitializationError("INITIALIZATION IS TAKING LONGER THAN EXPECTED.\nPLEASE VERIFY THAT YOU HAVE A WORKING INTERNET CONNECTION.",false);
	}

	public void Exit()
	{
		Application.Quit();
	}

	public void Update()
	{
		//if a fatal error occurs, a button press will quit the game
		if(FailureNotification.activeSelf)
		{
			// The timeout notice also activates this panel, so Jump quits even while loading could
			// still finish.
			if(Input.GetButtonDown("Jump"))
			{
				Application.Quit();
			}
		}
	}

	public void Continue()
	{
		Application.LoadLevel(NextSceneLevel);
	}
	#endregion

	#region Misc Functions
	//outputs Console log when specified by constant (allows for easier visibility when testing right on device)
	private void ConsoleLog(string log)
	{
		if(ShowDebugLog)
		{
			Debug.Log(log);
		}

		if(ShowOnScreenDebugLog)
		{
			// The on-screen text grows with every log line and is never trimmed here.
			Text_OnScreenDebug.Text += "*****" + log + "******\n";
		}
	}
	#endregion

	#region Main Initialization Pathway
	//Creates necessary data structures and timer
	private void Awake()
	{
		//Setup screen for online media
		if(ShowOnScreenDebugLog)
		{
			Text_OnScreenDebug.gameObject.SetActive(true);
		}
		else
		{
			// Both branches use Text_OnScreenDebug, so it must be assigned even when the on-screen
			// log is off.
			Text_OnScreenDebug.gameObject.SetActive(false);
		}

		WD = new WebData();
		LoadingScreen.SetActive(true);
		// Runs once after LengthUntilTimeOut seconds, apart from Start; it only shows a notice and
		// does not stop loading.
		Invoke("TimeOut", LengthUntilTimeOut);
	}

	//trys to make a connection to the server and acquire a local/remote copy of the versionkey. Ensures that data
	//is load and accessible and updates as necessary according to the version key
	private IEnumerator Start()
	{
		//a general connection test to see if the device connected is connected to the internet
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			// Reachability reflects only the device's network state; the server calls below can
			// still fail.
			InitializationError("ROBOTO REQUIRES AN INTERNET CONNECTION TO PLAY.\nPLEASE CONNECT TO A NETWORK VIA WIFI OR YOUR MOBILE DATA PROVIDER", true);
			yield break;
		}

		//connect to server and load version key (on failure, error and stop)
		yield return StartCoroutine("FetchVersionKey");
		// Yielding on StartCoroutine waits for the coroutine to finish, so the flag is final here.
		if(!versionKeyDownloadedSuccessfully)
		{
			InitializationError("THERE WAS AN ERROR CONNECTING TO THE SERVER.\nPLEASE VERIFY THAT YOU CAN CONNECT TO THE INTERNET", true);
			yield break;
		}

		//load the device's local version key (or create a new file with the current value)
		LoadLocalVersionKey();

		//if the local copy is up to date with the server, use the local copy
		if(localVersionKey == onlineVersionKey)
		{
			ConsoleLog ("Local Data is up-to-date; Skipping Download Step and Using Local Data Instead");

			//attempt the load the local data (if it isn't loaded properly, start from scratch and download remote copy)
			LoadLocalData();
			// A missing or unreadable data.dat falls back to a fresh download even though the keys
			// match.
			if(!localDataLoadedSuccessfully)
			{
				yield return StartCoroutine("DownloadAndSaveNewData");
				
				if(!dataDownloadedSuccessfully)	//something went really wrong
				{
					InitializationError("THERE WAS AN ERROR DOWNLOADING DATA FROM THE SERVER.\nPLEASE VERIFY THAT YOU HAVE A WORKING INTERNET CONNECTION.", true);
					yield break;
				}
			}
		}
		//if data out of date, download remote data and update stored version key
		else
		{
			ConsoleLog ("Local Data is outdated; New Data will now be Downloaded");

			yield return StartCoroutine("DownloadAndSaveNewData");
			
			if(!dataDownloadedSuccessfully)
			{
				InitializationError("THERE WAS AN ERROR DOWNLOADING DATA FROM THE SERVER.\nPLEASE VERIFY THAT YOU HAVE A WORKING INTERNET CONNECTION.", true);
				yield break;
			}
			localVersionKey = onlineVersionKey;
			// The new key is written only once the new data has been downloaded and saved.
			SaveLocalVersionKey();
		}

		//parse data files
		ParseLoadedData();
		// Cached and downloaded data both go through the same parse.
		if(!parsedDataSuccessfully)
		{
			InitializationError("THERE WAS AN ERROR PARSING SERVER DATA.\nPLEASE TRY PLAYING AGAIN LATER.", true);
			yield break;
		}

		yield return StartCoroutine("DownloadStaticData");
		if(!staticDataDownloadedSuccessfully)
		{
			InitializationError("THERE WAS AN ERROR DOWNLOADING DATA FROM THE SERVER.\nPLEASE VERIFY THAT YOU HAVE A WORKING INTERNET CONNECTION.", true);
			yield break;
		}

		ParseStaticData();
		if(!parsedStaticDataSuccessfully)
		{
			InitializationError("THERE WAS AN ERROR PARSING SERVER DATA.\nPLEASE TRY PLAYING AGAIN LATER.", true);
			yield break;
		}

		//successfully started up
		LoadingFinished();
		// Continue runs 0.1 seconds after the loading screen is hidden; setting the public
		// DoNotContinue before then keeps this scene open.
		yield return new WaitForSeconds(0.1f);
		//start the main game
		if(!DoNotContinue)
		{
			Continue();
		}
	}
	#endregion
}
