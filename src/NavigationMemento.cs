/// <summary>
/// Holds one navigation state string, fixed when it is created.
/// </summary>
public class NavigationMemento
{
    private string state;

    public NavigationMemento(string state)
    {
        this.state = state;
    }

    public string GetState()
    {
        return state;
    }
}
