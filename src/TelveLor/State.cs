namespace TelveLor
{
    /// <summary>
    /// The user's login state for one circuit; the host app registers it as a scoped service.
    /// </summary>
    public class State
    {
        public bool IsUserLoggedIn { get; set; }
        public string Url { get; set; }
    }
}
