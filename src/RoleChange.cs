/*
 * Turns on only the rolePairs entry whose name matches the selected role key and stores it in
 * role; every other entry is turned off.
 */
using UnityEngine;

public class RoleChange : MonoBehaviour {
    public GameObject role;
    public GameObject[] rolePairs = new GameObject[0];

    public void Awake() {
        foreach (var item in rolePairs) {
            if (item.name != Singleton<GameProgressData>.Instance.SelectRoleKey) {
                item.gameObject.SetActive(false);
            } else {
                item.gameObject.SetActive(true);
                // If no name matches, role keeps whatever value it had before.
                role = item;
            }
        }
    }

}
