/*
 * Runs an in-game level editor with four draggable windows: a prefab palette, level load, save,
 * clear and play controls, an inspector for the last clicked object, and a debug console. While
 * not playing, time is frozen and Update drags clicked MouseMoveable objects with the mouse,
 * snapping them if snapping is on. SetupObject gives each placed object a MouseMoveable, a
 * collider and, for moving platforms, drag handles. Levels are JSON files built from every
 * LevelSaveable plus the LevelSettings. Play saves to a scratch file and reloads it in play mode;
 * Stop reloads that file in edit mode, discarding anything that changed during play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // Collections
using System.IO;
using System.Globalization;

public class InGameEditorGUI : MonoBehaviour 
{
	/// <summary>
	/// Palette of spawnable prefabs; the object window shows one button per prefab, labelled with
	/// the prefab name.
	/// </summary>
	public GameObject[]	ObjectPrefabs;
	/// <summary>
	/// Handle prefab placed at the far end of each moving platform; its MoveTarget drags that end
	/// point along with it.
	/// </summary>
	public GameObject movingTarget;
	
	/// <summary>
	/// True between Play and Stop; it blocks selection and the inspector, and decides whether
	/// loaded objects get editing components.
	/// </summary>
	bool playing = false;
	/// <summary>
	/// Each confirm flag shows a Yes/No pair under its button until one of the two is clicked, so
	/// one click cannot load, save or clear.
	/// </summary>
	bool confirmSave = false;
	bool confirmLoad = false;
	bool confirmClear = false;

	RaycastHit touchHit;
	/// <summary>
	/// selectedObject is held only while the left button is down; lastSelectedObject stays set
	/// after release so the inspector keeps showing it.
	/// </summary>
	MouseMoveable selectedObject = null;
	MouseMoveable lastSelectedObject = null;

	/// <summary>
	/// Default save folder under the project's Resources folder; Start replaces it when the data
	/// path contains the builder folder.
	/// </summary>
	static string fileLocation = Application.dataPath + Path.AltDirectorySeparatorChar + "Resources";
	/// <summary>
	/// Scratch file that Play writes and Stop reloads, holding the level as it was before testing.
	/// </summary>
	string testFileName = "testabc123";
	
	static int windowWidth = 250;
	static int windowHeight = 840;
	Rect objectWindowRect = new Rect(20, 20, windowWidth, windowHeight);
	
	Vector2 scrollPosition = Vector2.zero;
	
	static int levelWindowWidth = 250;
	static int levelWindowHeight = 300;
	/// <summary>
	/// These static rects are computed from the screen size when the class is first used; Awake
	/// computes them again for the screen at that moment.
	/// </summary>
	static Rect levelWindowRect = new Rect(Screen.width - levelWindowWidth - 20, 20, levelWindowWidth, levelWindowHeight);
	
	Vector2 levelScrollPosition = Vector2.zero;
	string levelName = string.Empty;
	
	static int inspectorWindowWidth = 250;
	static int inspectorWindowHeight = 600;
	static Rect inspectorWindowRect = new Rect(Screen.width - inspectorWindowWidth - 20, levelWindowRect.y + levelWindowRect.height + 20, inspectorWindowWidth, inspectorWindowHeight);
	
	Vector2 inspectorScrollPosition = Vector2.zero;
	
	bool snapping = true;
	/// <summary>
	/// Grid step for snapping dragged positions, editable in the level window.
	/// </summary>
	float snapValue = 0.5f;
	
	static int consoleWindowWidth = 1000;
	static int consoleWindowHeight = 200;
	static Rect consoleWindowRect = new Rect((Screen.width / 2) - (consoleWindowWidth / 2), (Screen.height - consoleWindowHeight), consoleWindowWidth, consoleWindowHeight);
	
	Vector2 consoleScrollPosition = Vector2.zero;
	
	/// <summary>
	/// Lines shown in the debug window; this code only ever adds to it.
	/// </summary>
	ArrayList debugMessages = new ArrayList();
	
	void Awake()
	{
		objectWindowRect = new Rect(20, 20, windowWidth, windowHeight);
		levelWindowRect = new Rect(Screen.width - levelWindowWidth - 20, 20, levelWindowWidth, levelWindowHeight);
		inspectorWindowRect = new Rect(Screen.width - inspectorWindowWidth - 20, levelWindowRect.y + levelWindowRect.height + 20, inspectorWindowWidth, inspectorWindowHeight);
		consoleWindowRect = new Rect((Screen.width / 2) - (consoleWindowWidth / 2), (Screen.height - consoleWindowHeight), consoleWindowWidth, consoleWindowHeight);
	}

	void Start () 
	{
        //set the theme to 1, so levels built with the set prefab draw the correct theme
        PlayerPrefs.SetString(Prefs.THEME_TO_LOAD, Prefs.THEME1_NAME);
        
        //setup the file writing location
        string[] dataPath = Application.dataPath.Split(Path.AltDirectorySeparatorChar);
        // Rebuilds the data path segment by segment and stops at the first segment named
        // StupidZombieLevelBuilder, adding Levels: /a/StupidZombieLevelBuilder/Assets gives
        // /a/StupidZombieLevelBuilder/Levels. With no match fileLocation keeps its default.
        string tmpPath = string.Empty;
        bool first = true;
        foreach(string path in dataPath)
        {
            // The first segment gets no separator, so the empty segment that Split yields for a
            // path starting with a slash still produces the leading slash.
            tmpPath = tmpPath + (first ? string.Empty : Path.AltDirectorySeparatorChar.ToString()) + path;
            first = false;
            if(path == "StupidZombieLevelBuilder")
            {
                tmpPath = tmpPath + Path.AltDirectorySeparatorChar + "Levels";
                fileLocation = tmpPath;
                break;
            }
        }
        debugMessages.Add(fileLocation);
        
        // Freezes physics and timed code so objects stay where they are placed until Play.
        Time.timeScale = 0.0f;
	}
	
	/// <summary>
	/// Window ids 0 to 3 must stay distinct; each call returns the rect after any drag, and storing
	/// it back keeps the window where it was moved.
	/// </summary>
	void OnGUI()
	{
		objectWindowRect = GUI.Window(0, objectWindowRect, ObjectWindowFunction, "Objects");
		levelWindowRect = GUI.Window(1, levelWindowRect, LevelWindow, "Level");
		inspectorWindowRect = GUI.Window(2, inspectorWindowRect, InspectorWindow, "Inspector");
		consoleWindowRect = GUI.Window(3, consoleWindowRect, ConsoleWindow, "Debug");
	}
	
	void ConsoleWindow(int windowID)
	{
		consoleScrollPosition = GUILayout.BeginScrollView(consoleScrollPosition, GUILayout.Width(consoleWindowWidth - 20), GUILayout.Height(consoleWindowHeight - 20));
		
		for(int i = 0; i < debugMessages.Count; i++)
		{
			GUILayout.Label(debugMessages[i].ToString());
		}
		
		GUILayout.EndScrollView();
		// Only the top 20-pixel strip works as the drag handle.
		GUI.DragWindow(new Rect(0, 0, 10000, 20));
	}
	
	void ObjectWindowFunction(int windowID)
	{
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(windowWidth - 20), GUILayout.Height(windowHeight - 20));
		
		for(int i = 0; i < ObjectPrefabs.Length; i++)
		{
			if(GUILayout.Button(ObjectPrefabs[i].name))
			{
				GameObject go = (GameObject)Instantiate(ObjectPrefabs[i]);
                // Renaming drops Unity's clone suffix, so the Player check below compares against
                // the plain prefab name.
                go.name = ObjectPrefabs[i].name;
				
                // Every object except the Player is dropped at x 0, y 17, keeping the prefab's z.
                if(go.name != "Player")
                {
                    Vector3 pos = go.transform.position;
                    pos.x = 0.0f;
                    pos.y = 17.0f;
                    go.transform.position = pos;
                }
                
				SetupObject(go);
			}
		}
		
		GUILayout.EndScrollView();
		GUI.DragWindow(new Rect(0, 0, 10000, 20));
	}

	/// <summary>
	/// Shows the value in a text field of up to 10 characters and returns the parsed text, or the
	/// old value when the text does not parse; typing 1.5x keeps the previous number.
	/// </summary>
	float FloatTextField(float f)
	{
		string s = f.ToString();
        s = GUILayout.TextField(s, 10);
		float newF;
		if(float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out newF))
			return newF;
		
		return f;
	}
	
	void InspectorWindow(int windowID)
	{
        // While playing, only the drag strip of this window is active.
        if(!playing)
        {
            inspectorScrollPosition = GUILayout.BeginScrollView(inspectorScrollPosition, GUILayout.Width(inspectorWindowWidth - 20), GUILayout.Height(inspectorWindowHeight - 20));
            
            if(lastSelectedObject)
            {
                GUILayout.Label(lastSelectedObject.gameObject.name);
                
                Vector3 position = lastSelectedObject.gameObject.transform.position;
                GUILayout.Label("Position");
                
                GUILayout.Label("X");
                float x = FloatTextField(position.x);
                GUILayout.Label("Y");
                float y = FloatTextField(position.y);
                Vector3 newPosition = new Vector3(x,y,position.z);
                
                // Position and rotation are written back on every GUI pass, so a typed value takes
                // effect at once.
                lastSelectedObject.gameObject.transform.position = newPosition;
                
                GUILayout.Label("Rotation");
                Vector3 rotation = lastSelectedObject.gameObject.transform.eulerAngles;
                GUILayout.Label("Z");
                // Only the z angle is editable; x and y are written back as they were read.
                float z = FloatTextField(rotation.z);
                Vector3 newRotation = new Vector3(rotation.x,rotation.y,z);
                
                lastSelectedObject.gameObject.transform.eulerAngles = newRotation;
                
                MovingPlatform movingPlatform = lastSelectedObject.gameObject.GetComponent<MovingPlatform>();
                if(movingPlatform)
                {
                    GUILayout.Label("Time");
                    movingPlatform.timeFromTo = FloatTextField(movingPlatform.timeFromTo);
                }
                
                TriggerMovingPlatform triggerMovingPlatform = lastSelectedObject.gameObject.GetComponent<TriggerMovingPlatform>();
                if(triggerMovingPlatform)
                {
                    GUILayout.Label("Time");
                    triggerMovingPlatform.timeFromTo = FloatTextField(triggerMovingPlatform.timeFromTo);
                }

				//delete button
				GUILayout.Space(30);
				if(GUILayout.Button("Delete"))
				{
					// Destroyed at once and the reference cleared, so the inspector stops showing
					// the removed object.
					DestroyImmediate(lastSelectedObject.gameObject);
					lastSelectedObject = null;
				}
            }
            
            GUILayout.EndScrollView();
        }
        
		GUI.DragWindow(new Rect(0, 0, 10000, 20));
	}
	
	void LevelWindow(int windowID)
	{
		levelScrollPosition = GUILayout.BeginScrollView(levelScrollPosition, GUILayout.Width(levelWindowWidth - 20), GUILayout.Height(levelWindowHeight - 20));
		
		GUILayout.Label("Level Name");
		levelName = GUILayout.TextField(levelName, 30);
		
		if(GUILayout.Button("Load Level"))
		{
			confirmLoad = true;
		}
		
		if(confirmLoad)
		{
			if(GUILayout.Button("Yes"))
			{
				// Clears first so the loaded objects are not added on top of the current ones.
				ClearGameLevel();
				LoadGameLevel(levelName);
				confirmLoad = false;
			}
			if(GUILayout.Button("No"))
			{
				confirmLoad = false;
			}
		}
		
		if(GUILayout.Button("Save Level"))
		{
			confirmSave = true;
		}
		
		if(confirmSave)
		{
			if(GUILayout.Button("Yes"))
			{
				SaveGameLevel(levelName);
				confirmSave = false;
			}
			if(GUILayout.Button("No"))
			{
				confirmSave = false;
			}
		}
		
		if(GUILayout.Button("Clear Level"))
		{
			confirmClear = true;
		}
		
		if(confirmClear)
		{
			if(GUILayout.Button("Yes"))
			{
				ClearGameLevel();
				confirmClear = false;
			}
			if(GUILayout.Button("No"))
			{
				confirmClear = false;
			}
		}
		
		GUILayout.Space(20);
		
		if(playing)
		{
			if(GUILayout.Button("Stop"))
			{
				Time.timeScale = 0.0f;
				ProjectileManager.canShootBullet = false;
				// playing is cleared before the reload, so Level loads in edit mode and
				// SetupObjects adds the editing components again.
				playing = false;
				ClearGameLevel();
				LoadGameLevel(testFileName);
			}
		}
		else
		{
			if(GUILayout.Button("Play"))
			{
				// Saves before clearing, and sets playing before reloading, so the test run starts
				// from the edited level without any editing components.
				SaveGameLevel(testFileName);
				ClearGameLevel();
				playing = true;
                LoadGameLevel(testFileName);
                StartCoroutine(StartPlay());
			}
		}
		
		GUILayout.Space(10);
		snapping = GUILayout.Toggle(snapping, "Snapping");
		GUILayout.Label("Snap Value");
		// A value that does not parse leaves the previous snap step in place.
		snapValue = FloatTextField(snapValue);
		
		GUILayout.EndScrollView();
		GUI.DragWindow(new Rect(0, 0, 10000, 20));
	}
    
    IEnumerator StartPlay()
    {
        Time.timeScale = 1.0f;
        // Firing stays blocked until the one-second wait below has passed.
        ProjectileManager.canShootBullet = false;
        
        //called when you click play in the editor and I want to force all rigidbodys to do a check and wake up
        Rigidbody[] items = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
        
        //loop through all the rigidbodys and wake them
        foreach(Rigidbody r in items)
        {
            r.WakeUp();
        }
        
        //wait a second before shooting can be done, so the player doesn't insta-blow the level because of physics calculations
        yield return new WaitForSeconds(1.0f);
        
        ProjectileManager.canShootBullet = true;
    }
	
	/// <summary>
	/// Destroys everything that belongs to a level, including editor additions such as handles,
	/// draggable objects and trigger parts, plus projectiles and points displays. DestroyImmediate
	/// is used so that a load in the same frame does not find the old objects.
	/// </summary>
	void ClearGameLevel()
	{
		LevelSaveable[] levelObjects = FindObjectsOfType(typeof(LevelSaveable)) as LevelSaveable[];
		
		foreach(LevelSaveable obj in levelObjects)
		{
			DestroyImmediate(obj.gameObject);
		}
		
		Projectile[] projectiles = FindObjectsOfType(typeof(Projectile)) as Projectile[];
		
		foreach(Projectile p in projectiles)
		{
			DestroyImmediate(p.gameObject);
		}
		
		PointsDisplay[] points = FindObjectsOfType(typeof(PointsDisplay)) as PointsDisplay[];
		
		foreach(PointsDisplay p in points)
		{
			DestroyImmediate(p.gameObject);
		}
		
		MoveTarget[] targets = FindObjectsOfType(typeof(MoveTarget)) as MoveTarget[];

		foreach(MoveTarget t in targets)
		{
			DestroyImmediate(t.gameObject);
		}
		
		MouseMoveable[] moveables = FindObjectsOfType(typeof(MouseMoveable)) as MouseMoveable[];
		
		foreach(MouseMoveable m in moveables)
		{
			DestroyImmediate(m.gameObject);
		}
		
		TriggerMovingPlatformTrig[] triggers = FindObjectsOfType(typeof(TriggerMovingPlatformTrig)) as TriggerMovingPlatformTrig[];
		
		foreach(TriggerMovingPlatformTrig trig in triggers)
		{
			DestroyImmediate(trig.gameObject);
		}
	}
	
	/// <summary>
	/// Gathers save data from every LevelSaveable, adds the LevelSettings data as the last entry,
	/// encodes the list as JSON and writes it to fileName inside fileLocation.
	/// </summary>
	void SaveGameLevel(string fileName)
	{
		ArrayList levelSaveDatas = new ArrayList();
		
		LevelSaveable[] levelObjects = FindObjectsOfType(typeof(LevelSaveable)) as LevelSaveable[];
		
		foreach(LevelSaveable obj in levelObjects)
		{
			levelSaveDatas.Add(obj.GetSaveData());
		}
		
		// A LevelSettings object must be in the scene, because its data is read without a null
		// check.
		LevelSettings ls = FindObjectOfType(typeof(LevelSettings)) as LevelSettings;
		levelSaveDatas.Add(ls.GetSaveData());

        string json = MiniJSON.JsonEncode(levelSaveDatas);

        StreamWriter writer;
        FileInfo t = new FileInfo(fileLocation + Path.AltDirectorySeparatorChar + fileName);
        // Any existing file is deleted first, so afterwards it holds only the new JSON.
        if(!t.Exists)
        {
            writer = t.CreateText();
        }
        else
        {
            t.Delete();
            writer = t.CreateText();
        }

        writer.Write(json);
        writer.Close();

        debugMessages.Add("File written.");
	}

    /// <summary>
    /// Reads the whole file, passes the text to Level.LoadLevelFromJSON with the current playing
    /// flag, then runs SetupObjects; a missing file only adds a line to the debug window.
    /// </summary>
    void LoadGameLevel(string levelName)
    {
        if (File.Exists(fileLocation + Path.AltDirectorySeparatorChar + levelName))
        {
            StreamReader reader = File.OpenText(fileLocation + Path.AltDirectorySeparatorChar + levelName);
            string fileContents = reader.ReadToEnd();
            reader.Close();
            Level.LoadLevelFromJSON(fileContents, playing);
            SetupObjects();
        }
        else
        {
            debugMessages.Add("Files does not exist: " + fileLocation + Path.AltDirectorySeparatorChar + levelName);
        }
    }

	/// <summary>
	/// In edit mode, a left click casts a ray of up to 100 units to pick a MouseMoveable, holding
	/// the button drags it, and releasing drops it.
	/// </summary>
	void Update()
	{
		if(!playing)
		{
			if(Input.GetMouseButtonDown(0))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				if (Physics.Raycast(ray, out touchHit, 100.0f))
				{
					MouseMoveable mouseMoveable = touchHit.collider.gameObject.GetComponent<MouseMoveable>();
					if(mouseMoveable)
					{
						selectedObject = mouseMoveable;
						lastSelectedObject = mouseMoveable;
					}
				}
			}
			else if(Input.GetMouseButtonUp(0))
			{
				selectedObject = null;
			}
			
			if(Input.GetMouseButton(0))
			{
				if(selectedObject)
				{
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					// Takes x and y from the ray origin and keeps the object's own z, so the
					// object moves only in its plane.
					Vector3 v3 = ray.origin;
					v3.z = selectedObject.transform.position.z;
					
					if(snapping)
					{
						// Subtracting the remainder rounds toward zero on the snap grid: with a
						// step of 0.5, 1.7 becomes 1.5 and -1.7 becomes -1.5.
						v3.x = v3.x - (v3.x % snapValue);
						v3.y = v3.y - (v3.y % snapValue);
					}
					
					selectedObject.transform.position = v3;
				}
			}
		}	
	}
	
	/// <summary>
	/// Runs SetupObject on every LevelSaveable, which is how freshly loaded levels become editable.
	/// </summary>
	void SetupObjects()
	{
		LevelSaveable[] levelObjects = FindObjectsOfType(typeof(LevelSaveable)) as LevelSaveable[];
		
		foreach(LevelSaveable obj in levelObjects)
		{
			SetupObject(obj.gameObject);
		}
	}
	
	/// <summary>
	/// In edit mode, makes an object draggable and gives it a 2.5-unit box collider if it has none,
	/// so the click ray can hit it. Moving platforms get a handle at their second position, and a
	/// triggered platform's trigger child is made draggable too. In play mode nothing is added.
	/// </summary>
	void SetupObject(GameObject go)
	{
		if(!playing)
		{
			go.AddComponent("MouseMoveable");
			
			if(!go.collider)
			{
				go.AddComponent(typeof(BoxCollider));
				BoxCollider bc = go.GetComponent<BoxCollider>();
				Vector3 v3 = new Vector3(2.5f, 2.5f, 2.5f);
				bc.size = v3;
			}
			
			MovingPlatform movingPlatform = go.GetComponent<MovingPlatform>();
			if(movingPlatform)
			{
				GameObject target = (GameObject) Instantiate(movingTarget, movingPlatform.position2.position, Quaternion.identity);
				MoveTarget mt = target.GetComponent<MoveTarget>();
				if(mt)
				{
					// The handle's MoveTarget moves position2 onto itself every frame, so dragging
					// the handle moves the platform's end point.
					mt.matchPosition = movingPlatform.position2.gameObject;
				}
			}
			
			TriggerMovingPlatform triggerMovingPlatform = go.GetComponent<TriggerMovingPlatform>();
			if(triggerMovingPlatform)
			{
				GameObject target = (GameObject) Instantiate(movingTarget, triggerMovingPlatform.position2.position, Quaternion.identity);
				MoveTarget mt = target.GetComponent<MoveTarget>();
				if(mt)
				{
					mt.matchPosition = triggerMovingPlatform.position2.gameObject;
				}
				
				TriggerMovingPlatformTrig tmp = triggerMovingPlatform.GetComponentInChildren<TriggerMovingPlatformTrig>();
				
				if(tmp)
				{
					tmp.gameObject.AddComponent("MouseMoveable");
				}
			}
		}
	}
}
