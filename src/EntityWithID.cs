/// <summary>
/// A named record with a stable identifier; the identifier is what gets saved and looked up.
/// </summary>
public class EntityWithID<T>
{
    public string name;
    public string identifier;

    public EntityWithID()
    {
    }

    public EntityWithID(string name, string identifier)
    {
        this.name = name;
        this.identifier = identifier;
    }
}
