namespace be.cyladex.nbtfile.doip
{
    /// <summary>
    /// An object of the project file that the user names, such as an interface; the lists and
    /// the dialogs show it by its name.
    /// </summary>
    public abstract class NbtObject
    {
        public string Name { get; set; }
    }
}
