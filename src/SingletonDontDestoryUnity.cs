using UnityEngine;

/// <summary>
/// Base of the game's components that live for the whole run. The instance registers itself in its
/// Awake; Boolean_0 tells whether it exists yet.
/// </summary>
public class SingletonDontDestoryUnity<T> : MonoBehaviour where T : SingletonDontDestoryUnity<T>
{
    public static T Prop_0 { get; private set; }

    public static bool Boolean_0
    {
        get
        {
            return (Prop_0 != null);
        }
    }

    public virtual void Awake()
    {
        Prop_0 = (T)this;
    }
}
