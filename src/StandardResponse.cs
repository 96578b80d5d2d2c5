/*
 * Response holding a Result text and an Error text.
 */
namespace GoToLightAPI
{
    public class StandardResponse
    {
        public string Result { get; set; }
        public string Error { get; set; }
    }
}
