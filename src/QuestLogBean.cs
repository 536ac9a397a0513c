using System;

/// <summary>
/// The quest log's copy of a quest: its ID, name and description key.
/// </summary>
[Serializable]
public class QuestLogBean
{
    public int id;
    public string name;
    public string description;

    public QuestLogBean(int id, string name, string description)
    {
        this.id = id;
        this.name = name;
        this.description = description;
    }
}
