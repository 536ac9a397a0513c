public class CharacterBean
{

    // Constructor
    public CharacterBean(string name)
    {
        // Stored as given; null or empty names are not rejected.
        this.Name = name;
    }

    // Fields With Property
    public string Name { get; set; }
}
