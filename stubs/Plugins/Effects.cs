// Stand-in for the MegaFiers mesh-modifier types (MegaModifiers, MegaBox3; Chris West) and the Standard
// Assets MotionBlur image effect, which the code only names or switches on and off.
using UnityEngine;

public class MegaModifiers : MonoBehaviour { }

public class MegaBox3 { }

public class MotionBlur : MonoBehaviour { }
