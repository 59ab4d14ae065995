// Stand-in for the colour-picker asset's component: only its type is looked up.
using UnityEngine;

public class ColorPickerTester : MonoBehaviour
{
}
