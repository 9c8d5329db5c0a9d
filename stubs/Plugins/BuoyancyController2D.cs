// Stand-in for Thinksquirrel Phys2D's BuoyancyController2D; the game only names the type.
using UnityEngine;

namespace ThinksquirrelSoftware.Phys2D
{
    public class BuoyancyController2D : MonoBehaviour
    {
    }
}
