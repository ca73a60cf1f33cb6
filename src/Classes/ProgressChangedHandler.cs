namespace RENVABEX.Classes
{
    /// <summary>
    /// Reports the import's progress in percent.
    /// </summary>
    public delegate void ProgressChangedHandler(int progress);
}
