/*
 * Builds a debug list with one TestBuutonUseItem button per _ItemNames value and toggles that
 * list's visibility. Start fills the label array and then instantiates the buttons under
 * ScrollMenu. OnEnable connects this object's Button, the use buttons' ClickEvent and
 * TestUsedItemOffButton.ClickAction to MenuOnOff. Picking an item or pressing the off button
 * therefore flips the menu's active state.
 */
using UnityEngine.UI;
using System.Linq;
using UnityEngine;

public class TestUsedItemMenu : MonoBehaviour {

    private Button _button;
    public GameObject Menu;
    public GameObject ButtonPref;
    public GameObject ScrollMenu;

    private string[] _namesArray;

    void OnEnable()
    {
        // The button is fetched here because OnEnable runs before Start, and the listener needs
        // it.
        _button = GetComponent<Button>();
        _button.onClick.AddListener(Click);
        TestBuutonUseItem.ClickEvent += MenuOnOff;
        TestUsedItemOffButton.ClickAction += MenuOnOff;
    }

    void OnDisable()
    {
        _button.onClick.RemoveAllListeners();
        TestBuutonUseItem.ClickEvent -= MenuOnOff;
        TestUsedItemOffButton.ClickAction -= MenuOnOff;
    }
    void Start()
    {

        InitNamesArray();

        InitMenu();
        _button = GetComponent<Button>();
    }

    void InitMenu()
    {
        // The count comes from the enum's names, and button i is given enum value i, so the enum
        // values must run from 0 without gaps.
        var itemCount = System.Enum.GetNames(typeof(_ItemNames)).Length;

        for (int i = 0; i < itemCount; i++)
        {
            var newMenButt = Instantiate(ButtonPref, Vector3.zero, Quaternion.identity) as GameObject;
            newMenButt.SetActive(true);
            // SetParent uses its default of keeping the world position.
            newMenButt.transform.SetParent(ScrollMenu.transform);

            // _namesArray must hold at least itemCount labels, or this index goes out of range.
            newMenButt.GetComponent<TestBuutonUseItem>().Init((_ItemNames)i, _namesArray[i]);


        }


    }

    public void Click()
    {
        MenuOnOff();
    }

    void MenuOnOff()
    {
        // Each call flips the menu, so two events in a row leave it unchanged.
        Menu.SetActive(!Menu.activeSelf); // off
    }


    void InitNamesArray()
    {
        // Labels are ordered by enum value. Forty-eight filler labels are appended after the
        // listed names to cover the later values.
        _namesArray = new[]
        {
            "none_default", "knife to cut fish", "key tp fishong box", "hook", "key ot exit Large badroom", " magnet, used in hall", "key to doors in 3Hall", "screwdriwer",
            "code Marie 070847", "pin to open box in coorridor", "keycard to open case in dining", "powerCable to TV in dining", " tv Remote", "scissors to get net in pool", "net", "tanning Oil", "key To Kitchen", "Yaht_zippo lighter ", "diving Mask", "Yaht_flippers",
            " key To Fridge in Kitchen", "Yaht_wax", "soup Pot", "Yaht_soupLadle", "key To Drawer On Kithcen", "knife to cut rope on pool", "Yaht_dagger", "Yaht_file to cut lock in party deck", "keyCard To CrewQuater", "box Cutter", "Yaht_hammer", "scissors to get Yaht_ladder in CrewRoom", "Yaht_ladder in crew room",
            "key To CrewBathroom", "Yaht_rebreather", "bobby Pin opens drawer InCrewBath", "Yaht_towel stops water in crew bath", "Yaht_alkaSeltzer plunge water drain", "wood Wedge open wind", "key to open Suite ", "Yaht_locket ", "Yaht_keyHardShaped", "Yaht_crowbar, opens box in suite", "Yaht_keyToBridge", "Yaht_coffeMug", "filledCoffeMug", "Yaht_scredriwerInBridge",
            "Yaht_fuse", "Yaht_wrench (to drain in captiains bath)", "key To Captains Bathroom", "Yaht_hammerInCaptainsQuaters", "metal Yaht_bar", "Yaht_keyToPartyRoom", "Yaht_keyToCaptainLocker", "Yaht_flashlight", "Yaht_stackOfDollars", "Yaht_keyCardInPartyRoom", "Yaht_boltCutters", "Yaht_razor", "Yaht_silverKey", "Yaht_wetSuit", "Yaht_soap", "Yaht_blueKey", "Yaht_axe", "Yaht_motor", "Yaht_oxigenTank"

        }
        .Concat(Enumerable.Repeat("not taken", 4))
        .Concat(Enumerable.Repeat("no taken", 12))
        .Concat(Enumerable.Repeat("not taken", 4))
        .Concat(Enumerable.Repeat("no taken", 12))
        .Concat(Enumerable.Repeat("not taken", 4))
        .Concat(Enumerable.Repeat("no taken", 12))
        .ToArray();

        // A shortfall is only printed, and InitMenu still runs afterward.
        if (System.Enum.GetNames(typeof(_ItemNames)).Length > _namesArray.Length)
        {
            print("!! Add names to test item menu !!");
        }
    }
}
