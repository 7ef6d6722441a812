/*
 * Drives the main, stage and level-selection menus, the in-game menu and the hint dialogs,
 * recording which one is open as a string in activeMenu. Buttons report an index through clicked,
 * and what that index means depends on activeMenu: it loads a scene by build index or by name, or
 * forwards the choice to the Hints object. setMenu switches among the four navigation menus.
 * hideMenus and exitMenus close everything, and loadLevel and loadLevelNum call exitMenus before
 * each load. All menu references except stageBG must be set, since hiding touches each one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Globalization;

public class MenuGUIController : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject stageMenu;
    public GameObject levelMansionMenu;
    public GameObject levelHorrorMenu;
    public GameObject inGameMenu;
    public GameObject hintRequester;
    public GameObject IAPMenu;
    public GameObject stageBG;
    /// <summary>
    /// Values used are None, Main, Stage, Mansion, Horror, InGame, HintRequester, HintPurchase and
    /// Congrat. With None or Congrat, clicked does nothing.
    /// </summary>
    public string activeMenu;
    /// <summary>
    /// Saved Level value, read when the main menu opens and used by the Play choice in clicked.
    /// </summary>
    private int lastLevel;
    private bool tempCursorPanelStatus;

    public MenuGUIController()
    {
        this.activeMenu = "None";
    }

    public virtual void Awake()
    {
        // Only the main scene looks up FonLevelSelect, and it starts hidden there.
        if (SceneManager.GetActiveScene().name == "main")
        {
            this.stageBG = GameObject.Find("FonLevelSelect");
            this.stageBG.SetActive(false);
        }
    }

    public virtual void showMainMenu()
    {
        // PlayerPrefs gives 0 when Level is unset, and clicked treats 0 as a new game.
        lastLevel = PlayerPrefs.GetInt("Level");
        setMenu("Main");
    }

    public virtual void mmPlayButton()
    {
    }

    public virtual void mmLevelSelect()
    {
        setMenu("Stage");
    }

    public virtual void mmTutorial()
    {
        loadLevel("Tutorial");
    }

    public virtual void mmMore()
    {
        GameObject.Find("GameFunctions").SendMessage("showOtherGames");
    }

    public virtual void stageMansion()
    {
        setMenu("Mansion");
    }

    public virtual void stageHorror()
    {
        setMenu("Horror");
    }

    public virtual void stagePrison()
    {
    }

    public virtual void backFromStageMenu()
    {
        setMenu("Main");
    }

    public virtual void backFromLevelSelection()
    {
        setMenu("Stage");
    }

    public virtual void levelSelected(string levString)
    {
        int level = int.Parse(levString, CultureInfo.InvariantCulture);
    }

    public virtual void setMenu(string menu)
    {
        // All four navigation menus are hidden first, so at most one is active afterwards. An
        // unknown name leaves all four hidden.
        this.activeMenu = menu;
        this.mainMenu.SetActive(false);
        this.stageMenu.SetActive(false);
        this.levelMansionMenu.SetActive(false);
        this.levelHorrorMenu.SetActive(false);
        if (this.activeMenu == "Main")
        {
            this.mainMenu.SetActive(true);
        }
        if (this.activeMenu == "Stage")
        {
            this.stageMenu.SetActive(true);
        }
        if (this.activeMenu == "Mansion")
        {
            this.levelMansionMenu.SetActive(true);
        }
        if (this.activeMenu == "Horror")
        {
            this.levelHorrorMenu.SetActive(true);
        }
    }

    public virtual void showInGameMenu()
    {
        this.hideMenus();
        this.activeMenu = "InGame";
        this.inGameMenu.SetActive(true);
        this.inGameMenu.SendMessage("showMenu", -1);
    }

    public virtual IEnumerator showHintRequester()
    {
        // activeMenu changes only after the half-second delay, so clicks during the delay still
        // follow the previous menu.
        yield return new WaitForSeconds(0.5f);
        this.activeMenu = "HintRequester";
        this.hintRequester.SetActive(true);
        this.hintRequester.SendMessage("showMenu", -1);
    }

    public virtual IEnumerator showHintPurchase()
    {
        yield return new WaitForSeconds(0.5f);
        this.activeMenu = "HintPurchase";
        this.IAPMenu.SetActive(true);
        this.IAPMenu.SendMessage("showMenu", -1);
    }

    public virtual void congratulationsScreenActive()
    {
        this.activeMenu = "Congrat";
    }

    public virtual void clicked(int num)
    {
        if (this.activeMenu == "Main")
        {
            if (0 == num)
            {
                // Play resumes the saved level: 0 loads build index 1, 1 to 13 load that index,
                // and 14 or more is capped at 13. For example, a saved 20 loads index 13.
                if (this.lastLevel == 0)
                {
                    loadLevelNum(1);
                }
                else
                {
                    if (this.lastLevel < 14)
                    {
                        loadLevelNum(this.lastLevel);
                    }
                    else
                    {
                        loadLevelNum(13);
                    }
                }
            }
            return;
        }
        if (this.activeMenu == "Mansion")
        {
            // Level buttons map to build indices by an offset: button 0 loads index 2 in Mansion
            // and index 14 in Horror.
            loadLevelNum(num + 2);
            return;
        }
        if (this.activeMenu == "Horror")
        {
            loadLevelNum(num + 14);
            return;
        }
        if (this.activeMenu == "InGame")
        {
            // 0 closes the menu, 1 returns to the main scene and 2 reloads the current scene by
            // name.
            if (0 == num)
            {
                exitMenus();
            }
            if (1 == num)
            {
                loadLevel("main");
            }
            if (2 == num)
            {
                loadLevel(SceneManager.GetActiveScene().name);
            }
            return;
        }
        if (this.activeMenu == "HintRequester")
        {
            // 0 accepts and 1 declines. Either way the menus close before the message reaches
            // Hints.
            if (0 == num)
            {
                exitMenus();
                GameObject.Find("Hints").SendMessage("hintsRequesterYes");
            }
            else
            {
                if (1 == num)
                {
                    exitMenus();
                    GameObject.Find("Hints").SendMessage("hintsRequesterNo");
                }
            }
            return;
        }
        if (this.activeMenu == "HintPurchase")
        {
            // 0 sends hints5 and 1 sends hints2. The menus close whatever the index.
            if (0 == num)
            {
                GameObject.Find("Hints").SendMessage("hints5");
            }
            if (1 == num)
            {
                GameObject.Find("Hints").SendMessage("hints2");
            }
            exitMenus();
        }
    }

    public virtual void loadLevel(string sceneName)
    {
        // Resetting activeMenu to None first means a click that arrives before the new scene takes
        // over does nothing.
        this.exitMenus();
        SceneManager.LoadScene(sceneName);
    }

    public virtual void loadLevelNum(int num)
    {
        this.exitMenus();
        SceneManager.LoadScene(num);
    }

    public virtual void exitMenus()
    {
        this.activeMenu = "None";
        this.hideMenus();
    }

    public virtual void hideMenus()
    {
        // stageBG may be unset outside the main scene, so it is the only menu checked for null.
        if (this.stageBG != null)
        {
            this.stageBG.SetActive(false);
        }
        this.mainMenu.SetActive(false);
        this.stageMenu.SetActive(false);
        this.levelMansionMenu.SetActive(false);
        this.levelHorrorMenu.SetActive(false);
        this.inGameMenu.SetActive(false);
        this.hintRequester.SetActive(false);
        this.IAPMenu.SetActive(false);
    }
}
