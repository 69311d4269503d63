/*
 * An empty Unity MonoBehaviour in the Share namespace, with a parameterless constructor.
 */
using Share;
using UnityEngine;

namespace Share
{
    public class GALRALOR : MonoBehaviour
    {

        public GALRALOR() { }

    }
}
