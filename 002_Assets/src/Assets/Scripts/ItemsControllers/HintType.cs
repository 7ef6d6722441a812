// A yacht hint step is reached when its item is taken, or when it is used.
public enum HintType
{
    Take,
    Use
}
