// Stand-in for LunarConsolePlugin.LunarConsole: the in-game console component, which the game only switches on and off.
using UnityEngine;

namespace LunarConsolePlugin
{
    public class LunarConsole : MonoBehaviour
    {
    }
}
