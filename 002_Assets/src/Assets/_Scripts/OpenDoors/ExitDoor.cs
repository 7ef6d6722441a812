/*
 * An exit door that leaves for another scene. It stays locked until OnOpen receives an item, or
 * until enough items have been received when several are required. The LOCK and Multiply counts
 * persist under keys built from the object name and the room name. A click on an unlocked door
 * saves the next scene and camera position to PlayerPrefs. It then plays the open clip, or calls
 * ExitDoorRotation when there is no Animation. Scheduled calls follow: MoveCamera starts an
 * Update-driven lerp of the main camera toward CameraEndPosition, and LoadScene loads the scene
 * named by the YachtSceneNames value.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ExitDoor : MonoBehaviour
{

    /// <summary>
    /// Opens the door when no Animation component is present.
    /// </summary>
    ExitDoorRotation _exitRotate;

    public int NextSceneNumber;
    string _nextSceneName;
    public int NextSceneCameraPosition;
    public AnimationClip OpenAnimation;
    public AnimationClip CloseAnimation;

    public float OpenSoundDelay;
    public float UnlockDelay;

    public float GoOutDelay;
    public float LoadNextLevelDelay;

    public float CameraGoOutSpeed;
    public float CameraRotateGoingOutSpeed;

    string MyName;
    /// <summary>
    /// Tracks whether the animated door is open; AnimationPlay flips it.
    /// </summary>
    bool ON;
    /// <summary>
    /// Set by OlderItemOnOff; while it is true and the door is locked, clicks do nothing.
    /// </summary>
    bool _olderIemOnoff;
    public bool UNLOCKED;

    /// <summary>
    /// While true, Update moves the camera toward CameraEndPosition.
    /// </summary>
    bool MovingCamera;

    public static event UnityAction<bool> DisableCameraMoveEvent;

    public static event UnityAction<int, int,string> MultiplyItemsEvent;
    public Transform CameraEndPosition;
    Transform _mainCamera;

    Animation MyAnim;

    public bool UnlockFloor;
    public int UnlockingFloorNum;

    public bool UnlockingWithMultiplyTtems;
    public int MultiplyItemCountToUnlock;
    int currentMultipyItemsCount;
    /// <summary>
    /// Each set raises MultiplyItemsEvent with the current count, the required count and the
    /// message, including the restore in Start.
    /// </summary>
    public int CurrentMultipyItemsCount
    {
        get
        {
            return currentMultipyItemsCount;
        }
        set
        {
            currentMultipyItemsCount = value;
            if(MultiplyItemsEvent!=null)
            {
                MultiplyItemsEvent( currentMultipyItemsCount,MultiplyItemCountToUnlock, MultiplyItemsMessage);
            }
        }
    }
    public string MultiplyItemsMessage;

    public ItemnameRegisration _ItemnameRegisration;
    public _ItemNames RegiseredName;

    public _SoundNames MyOpenSound = _SoundNames.DoorOpen;
    public _SoundNames MyUnlockSound = _SoundNames.DoorUnlock;
    public _SoundNames LockedSound = _SoundNames.DoorLocked;
    public static event UnityAction<_SoundNames> SoundEvent;
    

    void Start()
    {
        _mainCamera = Camera.main.transform;

        _exitRotate = GetComponent<ExitDoorRotation>();

        MyAnim = GetComponent<Animation>();

        // The key prefix puts the object name first, then the room name.
        MyName = name + Controls.RoomName;
        transform.tag = Tags.Events;

        // NextSceneNumber is cast to YachtSceneNames, and the member's name is used as the scene
        // name.
        _nextSceneName = ((YachtSceneNames)NextSceneNumber).ToString();

        // The restored count fires MultiplyItemsEvent before the lock state is checked.
        if(UnlockingWithMultiplyTtems)
        {
            CheckMultiplyUnlockPrefs();
        }

        CheckMyLockPrefs();
        if(_ItemnameRegisration!=null)
        {
            CheckItemNameRegistrarion();
        }

        // Zero means unset, and the defaults are applied: 0.7 s before the camera moves, 3 s
        // before loading, camera speeds 1 and 2, and 1 s of unlock delay.
        if (GoOutDelay == 0)
            GoOutDelay = 0.7f;

        if (LoadNextLevelDelay == 0)
            LoadNextLevelDelay = 3;

        if (CameraGoOutSpeed == 0)
            CameraGoOutSpeed = 1;

        if (CameraRotateGoingOutSpeed == 0)
            CameraRotateGoingOutSpeed = 2;

        if (UnlockDelay == 0)
            UnlockDelay = 1;

        if (GoOutDelay == 0)
            GoOutDelay = 1;
    }

    void SetNextLevelCameraPosition()
    {
        // A value of 0 is saved as -1. NextSceneCameraPosition 3 saves 3, and 0 saves -1.
        int cameraPosition = 0;
        if (NextSceneCameraPosition != 0)
            cameraPosition = NextSceneCameraPosition;
        else
            cameraPosition = -1;
        
        PlayerPrefs.SetInt(PrefNames.Yacht_CameraPosition.ToString(), cameraPosition);
    }

    void SetNextSceneNumber()
    {
      
        PlayerPrefs.SetString(PrefNames.Yacht_Scene.ToString(), _nextSceneName);
    }

    public void OlderItemOnOff(bool OnOff)
    {
        _olderIemOnoff = OnOff;
    }

    public void SimpleUnlockSound()
    {
        if(MyUnlockSound != _SoundNames.blanck)
        {
            if(SoundEvent != null)
            {
                SoundEvent(MyUnlockSound);
            }
        }
    }

    /// <summary>
    /// An unlocked door opens and leaves the scene; a locked door only plays LockedSound.
    /// </summary>
    public void OnClick1()
    {
        if (_olderIemOnoff && !UNLOCKED)
        {
            print("older");

            return;
        }

        if (UNLOCKED)
        {
            if (UnlockFloor)
            {
                // Opening the door also raises the enabled floor; SetEnabledFloor never lowers it.
                StaticData.SetEnabledFloor(UnlockingFloorNum);
            }

            // Clicks during an animation or a rotation are ignored.
            if (MyAnim != null && MyAnim.isPlaying)
            {
                return;
            }

            if (_exitRotate && _exitRotate.rotate)
            {
                return;
            }

            if (DisableCameraMoveEvent != null)
            {
                // DisableCameraMoveEvent is raised with false before the door opens.
                DisableCameraMoveEvent(false);
            }
           

            if (_ItemnameRegisration != null)
            {
                string registerPrefName = RegiseredName.ToString();
                // The registration key makes RegistrateName run once per RegiseredName across
                // sessions.
                if (!PlayerPrefs.HasKey(registerPrefName))
                {
                    _ItemnameRegisration.RegistrateName(RegiseredName, true);
                    PlayerPrefs.SetInt(registerPrefName, 1);
                }
            }

            if (MyAnim != null)
            {

                // While ON is false the door opens and schedules the exit; when ON is true it
                // closes.
                AnimationPlay(ON);
            }
            else
            {
                _exitRotate.Open();

                Invoke("MoveCamera", GoOutDelay);
                Invoke("LoadScene", LoadNextLevelDelay);
            }

            // The destination is saved to PlayerPrefs before the delayed LoadScene runs.
            SetNextLevelCameraPosition();
            SetNextSceneNumber();
            if(MyOpenSound != _SoundNames.blanck)
            Invoke("InvokeOpenSound", OpenSoundDelay);
        }
        else
        {
            if(LockedSound != _SoundNames.blanck)
            {
                if(SoundEvent != null)
                {
                    SoundEvent(LockedSound);
                }
            }
        }

       
    }

    void InvokeOpenSound()
    {
        if(SoundEvent != null)
        {
            SoundEvent(MyOpenSound);
        }
    }

    /// <summary>
    /// Receives an item object: marks its CheckMenuPrefs item used, then unlocks, persists the LOCK
    /// key and calls DelayAnim after UnlockDelay. With MultiplyItemCountToUnlock 3, the first two
    /// calls only raise the count to 1 and 2 and return; the third call reaches 3 and unlocks.
    /// </summary>
    void OnOpen(GameObject obj)
    {
        _ItemNames itemName = obj.GetComponent<CheckMenuPrefs>().MyName;
        StaticData.SetUsed(itemName);

        if (UnlockingWithMultiplyTtems)
        {
            if (!CheckMultiplyUnlockStatus())
                return;
        }

        if (UnlockFloor)
        {
            StaticData.SetEnabledFloor(UnlockingFloorNum);
        }

        string pref = MyName + "LOCK";
        PlayerPrefs.SetInt(pref, 1);
        if(MyUnlockSound != _SoundNames.blanck)
        {
            
            if(SoundEvent != null)
            {
                SoundEvent(MyUnlockSound);
            }
        }

        UNLOCKED = true;

        SetNextLevelCameraPosition();
        SetNextSceneNumber();


        Invoke("DelayAnim", UnlockDelay);
    }

    void CheckItemNameRegistrarion()
    {
        string registerPrefName = RegiseredName.ToString();
      
        if (PlayerPrefs.HasKey(registerPrefName))
        {
            // Restores a registration made in an earlier session.
            _ItemnameRegisration.RegistrateName(RegiseredName, true);
        }
      
    }

    bool CheckMultiplyUnlockStatus()
    {
        // The increment goes through the property, so MultiplyItemsEvent fires and the new count
        // is saved before the comparison.
        CurrentMultipyItemsCount ++;

        string pref = MyName + "Multiply";
       
        PlayerPrefs.SetInt(pref, CurrentMultipyItemsCount);

        return CurrentMultipyItemsCount == MultiplyItemCountToUnlock;
    }

    void CheckMultiplyUnlockPrefs()
    {
        string pref = MyName + "Multiply";
        // A missing key starts the count at 0.
        CurrentMultipyItemsCount = PlayerPrefs.HasKey(pref) ? PlayerPrefs.GetInt(pref) : 0;
        
    }

    void CheckMyLockPrefs()
    {
        string pref = MyName + "LOCK";
        if (PlayerPrefs.HasKey(pref))
        {
            UNLOCKED = true;
        }
    }

    /// <summary>
    /// Runs after an item unlock: raises the camera event, schedules the open sound and opens the
    /// door.
    /// </summary>
    void DelayAnim()
    {
        if (DisableCameraMoveEvent != null)
        {
            DisableCameraMoveEvent(false);
        }
        else
        {
            print("null");
        }

        if(MyOpenSound != _SoundNames.blanck)
        Invoke("InvokeOpenSound", OpenSoundDelay);

        if (MyAnim != null)
        {

            // Passes false so the open branch runs even if ON was never set.
            AnimationPlay(false);
        }
        else
        {
             GetComponent<ExitDoorRotation>().Open();

            Invoke("MoveCamera", GoOutDelay);
            Invoke("LoadScene", LoadNextLevelDelay);
        }

       
    }

    /// <summary>
    /// Both branches disable the collider. Only the open branch schedules MoveCamera and LoadScene,
    /// and it does so whether or not a clip is assigned.
    /// </summary>
    void AnimationPlay(bool ONOFF)
    {
        if (!MyAnim.isPlaying)
        {
            if (ONOFF)
            {
                GetComponent<Collider>().enabled = false;
                ON = false;
                if (CloseAnimation != null)
                {
                    MyAnim.AddClip(CloseAnimation, "close");
                    MyAnim.Play("close");
                }
            }
            else
            {
                GetComponent<Collider>().enabled = false;
                ON = true;
                Invoke("MoveCamera", GoOutDelay);
                Invoke("LoadScene", LoadNextLevelDelay);
              

                if (OpenAnimation != null)
                {
                    MyAnim.AddClip(OpenAnimation, "open");
                    MyAnim.Play("open");
                }
            }
        }
    }

    void MoveCamera()
    {

        MovingCamera = true;
    }

    void LoadScene()
    {
        string sceneName = ((YachtSceneNames)NextSceneNumber).ToString();
        print("loading : " + sceneName + " " + NextSceneNumber);
        SceneManager.LoadScene(sceneName);
    }

    void Update()
    {
        if (MovingCamera)
        {
            // Lerp with speed × deltaTime closes a fixed share of the remaining gap each frame. At
            // speed 1 and 60 fps that is about 1.7 % of the gap per frame, so the camera slows as
            // it nears the target.
            _mainCamera.position = Vector3.Lerp(_mainCamera.position, CameraEndPosition.position, CameraGoOutSpeed * Time.deltaTime);
            _mainCamera.rotation = Quaternion.Lerp(_mainCamera.rotation, CameraEndPosition.rotation, CameraRotateGoingOutSpeed * Time.deltaTime);

            // Movement stops once the camera is within 0.3 units and 4 degrees of the end pose.
            if (Vector3.Distance(_mainCamera.position, CameraEndPosition.position) < .3f)
            {
                if (Quaternion.Angle(_mainCamera.rotation, CameraEndPosition.rotation) < 4)
                {
                    MovingCamera = false;
                }
            }
        }
    }
}
