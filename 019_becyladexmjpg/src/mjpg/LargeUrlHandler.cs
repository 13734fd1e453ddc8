namespace be.cyladex.mjpg
{
    /// <summary>
    /// The camera's address is longer than the screens can hold (Camera.LargeUrlEvent).
    /// </summary>
    public delegate void LargeUrlHandler();
}
