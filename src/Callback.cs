namespace GoToLightAPI
{
    /// <summary>
    /// Holds the endpoint and credentials for one named callback.
    /// </summary>
    public class Callback
    {
        public string CallbackName { get; set; }
        public string URL { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
