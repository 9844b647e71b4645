/*
 * Plain data holder that pairs a RadioSlider and a node with a mark name, index, type and value;
 * index and type stay -1 until set.
 */
using UnityEngine;

public class BarItem : MonoBehaviour {
    public RadioSlider userData;
    public GameObject node;
    public string markName;
    public int index = -1;
    public int type = -1;
    public float value;
}
