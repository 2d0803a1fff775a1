using UnityEngine;

namespace Modules.Elementary
{
    /// <summary>
    /// A scene object that plain classes can reach; nothing calls a member of it yet.
    /// </summary>
    public class MonoHelper : MonoBehaviour
    {
    }
}
