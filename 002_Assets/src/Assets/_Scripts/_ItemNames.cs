// The yacht's items, by number: StaticData keeps one slot (and one pref, name + "Used") for each,
// and the test menus label value i with their list's entry i.
// 66 - 92 are free slots ("no taken" in the test menus).
public enum _ItemNames
{
    none_default,                   // 0
    Yaht_knife,                     // knife to cut fish
    Yaht_keyToFishingBox,
    Yaht_hook,
    Yaht_keyToLargeBedroom,         // key to exit Large bedroom
    Yaht_magnet,                    // used in hall
    Yaht_keyTo3Hall,                // key to doors in 3Hall
    Yaht_screwdriwer,
    Yaht_codeMarie,                 // code Marie 070847
    Yaht_pin,                       // opens box in corridor
    Yaht_keycard,                   // opens case in dining
    Yaht_powerCable,                // to TV in dining
    Yaht_tvRemote,
    Yaht_scissors,                  // to get net in pool
    Yaht_net,
    Yaht_tanningOil,
    Yaht_keyToKitchen,
    Yaht_zippo,                     // lighter
    Yaht_divingMask,                // 18
    Yaht_flippers,                  // 19
    Yaht_keyToFridge,               // in Kitchen
    Yaht_wax,
    Yaht_soupPot,
    Yaht_soupLadle,
    Yaht_keyToDrawer,               // on Kitchen
    Yaht_knifeInPool,               // knife to cut rope on pool
    Yaht_dagger,
    Yaht_file,                      // to cut lock in party deck
    Yaht_keyCardToCrewQuater,
    Yaht_boxCutter,
    Yaht_hammer,
    Yaht_scissorsInCrewRoom,        // to get ladder in CrewRoom
    Yaht_ladder,                    // in crew room
    Yaht_keyToCrewBathroom,
    Yaht_rebreather,                // 34
    Yaht_bobbyPin,                  // opens drawer in CrewBath
    Yaht_towel,                     // stops water in crew bath
    Yaht_alkaSeltzer,               // plunge water drain
    Yaht_woodWedge,                 // open window
    Yaht_keyToSuite,
    Yaht_locket,
    Yaht_keyHardShaped,
    Yaht_crowbar,                   // opens box in suite
    Yaht_keyToBridge,
    Yaht_coffeMug,
    Yaht_filledCoffeMug,
    Yaht_scredriwerInBridge,
    Yaht_fuse,
    Yaht_wrench,                    // to drain in captain's bath
    Yaht_keyToCaptainsBathroom,
    Yaht_hammerInCaptainsQuaters,
    Yaht_bar,                       // metal bar
    Yaht_keyToPartyRoom,
    Yaht_keyToCaptainLocker,
    Yaht_flashlight,
    Yaht_stackOfDollars,
    Yaht_keyCardInPartyRoom,
    Yaht_boltCutters,
    Yaht_razor,
    Yaht_silverKey,
    Yaht_wetSuit,                   // 60
    Yaht_soap,
    Yaht_blueKey,
    Yaht_axe,
    Yaht_motor,
    Yaht_oxigenTank,                // 65
    Yaht_noTaken66, Yaht_noTaken67, Yaht_noTaken68, Yaht_noTaken69, Yaht_noTaken70,
    Yaht_noTaken71, Yaht_noTaken72, Yaht_noTaken73, Yaht_noTaken74, Yaht_noTaken75,
    Yaht_noTaken76, Yaht_noTaken77, Yaht_noTaken78, Yaht_noTaken79, Yaht_noTaken80,
    Yaht_noTaken81, Yaht_noTaken82, Yaht_noTaken83, Yaht_noTaken84, Yaht_noTaken85,
    Yaht_noTaken86, Yaht_noTaken87, Yaht_noTaken88, Yaht_noTaken89, Yaht_noTaken90,
    Yaht_noTaken91, Yaht_noTaken92,
    Yaht_stoneInSeaFloor,           // 93
    Yaht_fishingRod,
    Yaht_keyToJet,
    Yaht_goldenRing,
    Yaht_pictureOfMary              // 97
}
