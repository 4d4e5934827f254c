/*
 * Drives the menu flow and enemy preview for a fighting game built on UFE, through one instance
 * that survives scene loads and is reached through the static instance property. Each menu entry
 * point first makes sure a UFE Bridge prefab instance exists, and several destroy and respawn it.
 * It then sets UFE's CPU flags and game mode and spawns a menu prefab from Resources. The enemy
 * picker cycles enemyIndex, rebuilds the preview model through InstantiateEnemy, and hands the
 * choice to the bridge's CharacterSelectionScreen.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UFEBridgeScript : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances. Awake and mainMenuCalled set it to MAIN_MENU, and the versus and
    /// fight entry points set their own values; the mode screens leave it unchanged.
    /// </summary>
    public static MenuState state;
    [HideInInspector]
    public int enemyIndex;
    static UFEBridgeScript bInstance;
    public static UFEBridgeScript instance
    {
        get
        {
            return bInstance;
        }
    }

    [HideInInspector]
    public string enemyName;
    [HideInInspector]
    public string enemyCountry;
    [HideInInspector]
    public string Category;
    /// <summary>
    /// Entry from the bridge's selectable list at enemyIndex, which InstantiateEnemy reads for the
    /// display name.
    /// </summary>
    CharacterInfoEditor.CharacterInfo character;

    /// <summary>
    /// The spawned bridge prefab. Many methods create it when it is null, and several replace it
    /// outright.
    /// </summary>
    GameObject UFEBridge;
    public GameObject enemyPrefab;
    public GameObject HeaderMenu;
    /// <summary>
    /// Camera position captured in Awake, restored by mainMenuCalled and by the camera coroutine.
    /// </summary>
    Vector3 initCam;
    public void Awake()
    {   
        state = MenuState.MAIN_MENU;
        initCam = Camera.main.transform.position;
        // The first instance becomes the shared one and survives scene loads, and makes the bridge.
        // A later copy destroys its own GameObject and makes no bridge of its own.
        if (bInstance == null)
        {
            bInstance = this;
            GameObject.DontDestroyOnLoad(this.gameObject);
            InstantiateUFEBridge();
        }
        else {
            // Destroy takes effect at the end of the frame, so this copy still runs the code
            // below, which goes through instance and therefore acts on the shared object.
            GameObject.Destroy(this.gameObject);
               
        }

         // Both branches open the main menu. Only when no temporary player name is stored are the
         // FirstPlay flag and a ContinentLevel of 0 written.
         if (GameConstants.getTempPlayerName() != string.Empty)
   {
            instance.mainMenuCalled();
   }
   else
   {

             instance.mainMenuCalled();
      PlayerPrefs.SetInt("FirstPlay", 1);
            PlayerPrefs.Save();

      GameConstants.saveCurrentItem("ContinentLevel", 0);
   }

    }


    void Start()
    {
      enemyIndex = 0;
    }

    [HideInInspector]
    public string winnerName;
    [HideInInspector]
    public string looserName;

    /// <summary>
    /// Moves this script's own GameObject, not necessarily the camera, and narrows the main
    /// camera's field of view to 16; the coroutine repeats this one second later.
    /// </summary>
    public void setCameraToInitialPosition()
    {
        transform.position = new Vector3(0f, 8f, -32f);
        transform.rotation = Quaternion.Euler(7f, 0f, 0f);
        Camera.main.GetComponent<Camera>().fieldOfView = 16f;
        StartCoroutine(setCamera());
    }

    IEnumerator setCamera()
    {
        yield return new WaitForSeconds(1f);
        transform.rotation = Quaternion.Euler(7f, 0f, 0f);
        Camera.main.GetComponent<Camera>().fieldOfView = 16f;
        // Lerp with t of 1 returns initCam itself, so this snaps the object to the captured camera
        // position instead of easing toward it.
        transform.position = Vector3.Lerp(transform.position, initCam, 1f);
    }
    void Update()
    {
        
    }

    /// <summary>
    /// The result is kept only in UFEBridge, so callers destroy the previous bridge first when they
    /// want a fresh copy.
    /// </summary>
    void InstantiateUFEBridge()
    {
        UFEBridge = Instantiate(Resources.Load("Prefabs/UFE Bridge")) as GameObject;

    }
    public void mainMenuCalled()
    {
        state = MenuState.MAIN_MENU;
        Camera.main.transform.position = initCam;
        // Destroy is deferred, so for the rest of this frame the old and new bridge both exist,
        // while the field already points at the new one.
        if (UFEBridge != null)
        {
            GameObject.Destroy(UFEBridge);
            InstantiateUFEBridge();
        }
        else
        {
            InstantiateUFEBridge();
        }
        Instantiate(Resources.Load("Menus/MainMenu"));

    }
    public void versusMenuCalled()
    {
        state = MenuState.VERSUS_MENU;
        UFE.StartPlayerVersusCpu();
    }
    /// <summary>
    /// Recreates the bridge, makes player 1 human and player 2 CPU, and sets enemyIndex to the
    /// stored knockout match number before showing the tournament menu.
    /// </summary>
    public void GoToKnockoutModeScreen()
    {
        if (UFEBridge != null)
        {
            GameObject.Destroy(UFEBridge);
            InstantiateUFEBridge();
        }
        else
        {
            InstantiateUFEBridge();
        }
        UFE.SetCPU(1, false);
        UFE.SetCPU(2, true);
        UFE.gameMode = GameMode.KnockoutMode;
        enemyIndex =UFEGameConstants.getKnockoutMatchNumber();
        Instantiate(Resources.Load("Menus/SuddenDeathTournament"));

    }
    /// <summary>
    /// Same bridge reset and CPU setup as the knockout screen, but enemyIndex is left as it is.
    /// </summary>
    public void GoToRankLevelMode()
    {
        if (UFEBridge != null)
        {
            GameObject.Destroy(UFEBridge);
            InstantiateUFEBridge();
        }
        else
        {
            InstantiateUFEBridge();
        }
        UFE.SetCPU(1, false);
        UFE.SetCPU(2, true);
        UFE.gameMode = GameMode.RankMode;
        Instantiate(Resources.Load("Menus/RankLevelMenu"));

    }
    public void GoToMapModeScreen()
    {
        if (UFEBridge != null)
        {
            GameObject.Destroy(UFEBridge);
            InstantiateUFEBridge();
        }
        else
        {
            InstantiateUFEBridge();
        }
        UFE.SetCPU(1, false);
        UFE.SetCPU(2, true);
        UFE.gameMode = GameMode.MapMode;        
        // Counts of 8, 15, 22, 29 and 31 all open the same world map menu. Any other count opens
        // the level menu picked by NestedgameMode, and if that matches none of the five values no
        // menu is spawned.
        if(GameConstants.getUnlockedItems() == 8)
        {
            Instantiate(Resources.Load("Menus/WorldMapMenu"));
        }
        else if(GameConstants.getUnlockedItems() == 15)
        {
            Instantiate(Resources.Load("Menus/WorldMapMenu"));
        }
        else if(GameConstants.getUnlockedItems() == 22)
        {
            Instantiate(Resources.Load("Menus/WorldMapMenu"));
        }
        else if(GameConstants.getUnlockedItems() == 29)
        {
            Instantiate(Resources.Load("Menus/WorldMapMenu"));
        }
        
        else if(GameConstants.getUnlockedItems() == 31)
        {
           Instantiate(Resources.Load("Menus/WorldMapMenu"));
        }
        else
        {
            if (GameConstants.NestedgameMode == GameConstants.WorldLevelGameMode.WORLDMAP_LEVEL1)
            {
                Instantiate(Resources.Load("Menus/LevelsMenuNorthAmerica"));
            }
            if (GameConstants.NestedgameMode == GameConstants.WorldLevelGameMode.WORLDMAP_LEVEL2)
            {
                Instantiate(Resources.Load("Menus/LevelsMenuEurope"));
            }
            if (GameConstants.NestedgameMode == GameConstants.WorldLevelGameMode.WORLDMAP_LEVEL3)
            {
                Instantiate(Resources.Load("Menus/LevelsMenuAsia"));
            }
            if (GameConstants.NestedgameMode == GameConstants.WorldLevelGameMode.WORLDMAP_LEVEL4)
            {
                Instantiate(Resources.Load("Menus/LevelsMenuAustralia"));
            }
            if (GameConstants.NestedgameMode == GameConstants.WorldLevelGameMode.WORLDMAP_LEVEL5)
            {
                Instantiate(Resources.Load("Menus/LevelsMenuSouthAmerica"));
            }
        }
        
    }
    /// <summary>
    /// Creates a bridge only when it is missing, so an existing one keeps its selections, then asks
    /// its stage screen to pick a stage.
    /// </summary>
    public void fightMenuCalled()
    {
        state = MenuState.FIGHT_MENU;
        if (UFEBridge != null)
        {
        }
        else
        {
            InstantiateUFEBridge();
        }
        UFEBridge.GetComponent<StageSelectionScreen>().TrySelectStage();

    }
    public void knockOutMenuCalled()
    {
        if (UFEBridge != null)
        {
        }
        else
        {
            InstantiateUFEBridge();
        }
        Instantiate(Resources.Load("SubMenus/KnockoutDialog"));

    }
    /// <summary>
    /// Wraps through five slots: 4 goes to 0, and any other value goes up by one, so 2 becomes 3.
    /// The preview is then rebuilt.
    /// </summary>
    public void enemyChangeIndexUp()
    {
        if (enemyIndex < 4)
        {
            enemyIndex++;

        }
        else
        {
            enemyIndex = 0;
        }
        if (UFEBridge != null)
        {
        }
        else
        {
            InstantiateUFEBridge();
        }

        InstantiateEnemy();


    }
    /// <summary>
    /// Mirror of enemyChangeIndexUp: 0 wraps to 4, and any other value goes down by one.
    /// </summary>
    public void enemyChangeIndexDown()
    {
        if (enemyIndex > 0)
        {
            enemyIndex--;

        }
        else
        {
            enemyIndex = 4;
        }
        if (UFEBridge != null)
        {
        }
        else
        {
            InstantiateUFEBridge();
        }
        InstantiateEnemy();


    }
    public void InstantiateEnemy()
    {
        // Prefab names must parse as integers, or int.Parse throws. The enemy and the current
        // player are compared by that number, and a match overwrites enemyIndex.
        int enemyPrefabNumber = int.Parse(UFEBridge.GetComponent<CharacterSelectionScreen>().selectableCharacters[enemyIndex].characterPrefab.name);
        int playerPrefabNumber = int.Parse(UFEBridge.GetComponent<CharacterSelectionScreen>().selectableCharacters[GameConstants.getCurrentPlayer()].characterPrefab.name);
        if (enemyPrefabNumber == playerPrefabNumber)
        {
            Debug.Log("///////////////////////alex1 " + enemyIndex);

            enemyIndex = 14;
            if (enemyIndex == 0)
            {
                enemyIndex = 5;
            }
        }
        // The name comes from the bridge's selectable list but the model comes from
        // UFE.config.characters, and both are read at enemyIndex, so the two lists must line up.
        character = UFEBridge.GetComponent<CharacterSelectionScreen>().selectableCharacters[enemyIndex];
        enemyName = character.characterName;
        // Removes the previous preview model before the next one is spawned.
        Destroy(enemyPrefab);
        CharacterInfoEditor.CharacterInfo enemyCharacter = UFE.config.characters[enemyIndex];

        enemyPrefab = Instantiate(enemyCharacter.characterPrefab) as GameObject;

        // Uses the character's selection animation and falls back to the first idle clip of its
        // first move set.
        AnimationClip action = (enemyCharacter.selectionAnimation != null) ? enemyCharacter.selectionAnimation : enemyCharacter.moves[0].basicMoves.idle.clip1;

        if (enemyCharacter.animationType == MecanimControl.AnimationType.Legacy)
        {
            Animation legacyAnimation = enemyPrefab.GetComponent<Animation>();

            if (legacyAnimation == null)
            {
                legacyAnimation = enemyPrefab.AddComponent<Animation>();
            }

            // Legacy rigs loop the clip under the name Idle. This branch leaves the model's
            // position, rotation, scale and tag as the prefab has them.
            legacyAnimation.AddClip(action, "Idle");
            legacyAnimation.wrapMode = WrapMode.Loop;
            legacyAnimation.Play("Idle");
        }
        else
        {
            Animator selectionAnimator = enemyPrefab.GetComponent<Animator>();

            if (selectionAnimator == null)
            {
                selectionAnimator = enemyPrefab.AddComponent<Animator>();
            }

            // Mecanim rigs get an override of the MC_Controller asset in which the versus1 state
            // plays the chosen clip.
            AnimatorOverrideController animatorOverride = new AnimatorOverrideController();
            animatorOverride.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("MC_Controller");
            animatorOverride["versus1"] = action;

            selectionAnimator.avatar = enemyCharacter.avatar;
            selectionAnimator.applyRootMotion = enemyCharacter.applyRootMotion;
            selectionAnimator.runtimeAnimatorController = animatorOverride;
            selectionAnimator.Play("versus1");
            // Tags the model and places it at a fixed spot, turned -100 degrees and scaled by 7.4,
            // for the preview.
            enemyPrefab.tag = "Player2";
            enemyPrefab.transform.localPosition = new Vector3(4, 1f, -10f);
            enemyPrefab.transform.localRotation = Quaternion.Euler(0f, -100f, 0f);
            enemyPrefab.transform.localScale = new Vector3(7.4f, 7.4f, 7.4f);
            
           
        }


    }
    public void selectEnemy()
    {
        if (UFEBridge != null)
        {
        }
        else
        {
            InstantiateUFEBridge();
        }

        // Submits enemyIndex to the selection screen and then deactivates the bridge;
        // enableUFEBridge turns it back on.
        UFEBridge.GetComponent<CharacterSelectionScreen>().TrySelectCharacter(enemyIndex);
        disableUFEBridge();


    }
    public void selectMyPlayer()
    {
        if (UFEBridge != null)
        {
        }
        else
        {
            InstantiateUFEBridge();
        }

        // The player is picked from the current list before that list is replaced by UFE's
        // versus-mode list, which later enemy lookups then read.
        UFEBridge.GetComponent<CharacterSelectionScreen>().TrySelectCharacter(GameConstants.getCurrentPlayer());
       UFEBridge.GetComponent<CharacterSelectionScreen>().selectableCharacters = UFE.GetVersusModeSelectableCharacters();


    }
    /// <summary>
    /// Does not create a bridge, so it throws if UFEBridge is null.
    /// </summary>
    public void enableUFEBridge()
    {
        UFEBridge.SetActive(true);

    }
    public void disableUFEBridge()
    {
        UFEBridge.SetActive(false);


    }
    /// <summary>
    /// Per-player life totals, current life and rounds won, stored as public fields on the shared
    /// instance.
    /// </summary>
    public float player1TotalLifePoints;
    public float player2TotalLifePoints;
    public float player1LifePoints;
    public float player2LifePoints;
    public int player1WonRounds;
    public int player2WonRounds;
    public enum MenuState
    {
        MAIN_MENU,
        VERSUS_MENU,
        STAGE_MENU,
        FIGHT_MENU,
        MAP_MENU,
        WORLDMAP_MENU,
        NONE
    }
    /// <summary>
    /// Immediate-mode button panel. GUILayout works only during an OnGUI pass, so this must be
    /// called from one. Its Versus button starts player versus CPU directly, without setting state
    /// as versusMenuCalled does.
    /// </summary>
    public void OnGUIss()
    {
        if (GUILayout.Button("Main Menu"))
        {
            this.mainMenuCalled();
        }
        if (GUILayout.Button("Versus Menu"))
        {
            UFE.StartPlayerVersusCpu();
        }
        if (GUILayout.Button("<"))
        {
            enemyChangeIndexDown();
        }
        if (GUILayout.Button(">"))
        {
            enemyChangeIndexUp();
        }
        if (GUILayout.Button("Fight"))
        {
            selectEnemy();
        }
    }
}
