// The yacht's rooms, in build order: room n is the scene of that name at build index n + 1.
// ExitDoor loads (YachtSceneNames)NextSceneNumber by name; MapControll finds the room of the
// active scene as (YachtSceneNames)(buildIndex - 1).

public enum YachtSceneNames
{
    LargeBedroom,
    Hall,
    Corridor,
    Dining,
    Pool,
    Kitchen,
    PartyDeck,
    CrewQuarters,
    CrewBath,
    Suite,
    SuiteBath,
    Bridge,
    CaptainsQuarters,
    CaptainsBath,
    PartyRoom,
    SeaFloor
}
