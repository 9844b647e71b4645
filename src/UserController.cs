/*
 * Role switcher that also places the chosen role and saves or loads its dress through the role's
 * ChooseAniRole. Awake runs the base selection first, so role is set before its components are
 * fetched. SetPosition moves this object onto a target and zeroes the role's local offset. Load
 * and save build a file path under persistentDataPath, log any failure and rethrow it.
 */
using UnityEngine;
using System;public class UserControlAI : RoleChange {
    public Transform target;
    public CustomAnimator characterAnimation;
    private QueenRole roleCtrl;

    private void Awake()
    {
        base.Awake();
        // roleCtrl is typed as QueenRole but is filled from the ChooseAniRole on the selected
        // role.
        roleCtrl = role.GetComponent<ChooseAniRole>();
        characterAnimation = role.GetComponent<CustomAnimator>();
    }

    public void SetPosition(Transform target) {
        this.transform.position = target.position;
        this.transform.rotation = target.rotation;
        // Zeroing the local transform makes the role sit exactly on the target.
        role.transform.localPosition=Vector3.zero;
        role.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    public void LoadDress(string name) {
        try
        {
            string path = Application.persistentDataPath + "/" + name;
            roleCtrl.LoadRolePList(path);
        }
        catch (System.Exception)
        {
            Debug.LogError("Load Error");
            throw;
        }
    }

    public void SaveDress(string name) {
        try
        {
            string path = Application.persistentDataPath + "/" + name;
            roleCtrl.SaveRolePList(path);
        }
        catch (System.Exception)
        {
            Debug.LogError("Save Error");
            throw;
        }
    }



}
