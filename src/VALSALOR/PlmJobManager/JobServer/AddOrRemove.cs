namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// Whether the object group procedures add the objects to the groups or remove them
    /// (passed to the procedures as 1 or -1).
    /// </summary>
    public enum AddOrRemove
    {
        Add,
        Remove
    }
}
