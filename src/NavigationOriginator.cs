/// <summary>
/// Holds a current state string; CreateMemento snapshots it, and SaveState copies a memento's state
/// back into it.
/// </summary>
public class NavigationOriginator
{
    public string State
    {
        get;
        set;
    }

    public NavigationMemento CreateMemento()
    {
        return new NavigationMemento(State);
    }

    public void SaveState(NavigationMemento memento)
    {
        State = memento.GetState();
    }
}
