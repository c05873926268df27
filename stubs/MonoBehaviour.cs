// Stand-in for Unity's MonoBehaviour (UnityEngine is not rebuilt here): the empty base of the game's
// components. Unity calls their Awake and Start; here the program that hosts them does.
namespace UnityEngine
{
    public class MonoBehaviour
    {
    }
}
