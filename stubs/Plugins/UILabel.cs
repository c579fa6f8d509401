// Stand-in for NGUI's UILabel: the buttons' label, which the HUD looks up and does not read.
using UnityEngine;

public class UILabel : MonoBehaviour
{
}
