// Stand-in for NGUI's UILabel: keeps the text it is given; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {

	public string text;
}
