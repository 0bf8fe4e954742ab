using System;

/// <summary>
/// One crossed checkpoint. Numbers run on across sessions within a level.
/// </summary>
[Serializable]
public class Checkpoint
{
    public PersistedDateTime dateTime;
    public string levelID;
    public int number;
}
