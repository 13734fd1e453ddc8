namespace be.cyladex.mjpg
{
    /// <summary>
    /// The camera sends frames larger than a viewer takes (Camera.LargeImageEvent).
    /// </summary>
    public delegate void LargeImageHandler();
}
