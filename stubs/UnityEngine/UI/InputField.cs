// Stand-in for Unity's UI InputField (UnityEngine.UI). This is a stand-in, not the engine: it
// only holds the text the player typed.
namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = string.Empty;
    }
}
