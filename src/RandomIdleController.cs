using UnityEngine;

public class RandomIdleController : MonoBehaviour {

    public bool isEnable
    {
        get
        {
            return isRun;
        }
        set
        {
            currentTime = 0;
            isRun = value;
        }
    }

    bool isRun = false;

    float currentTime = 0;

    public float intervalTime = 10;

    public string soundKey = string.Empty;

    public ED_Void OnTrigger;

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {

        if (!isRun)
            return;

        if (currentTime >= intervalTime)
        {
            isEnable = false;

            Common.PlaySoundEffect(soundKey);

            if (OnTrigger != null)
                OnTrigger();
        }

        // Setting isEnable resets currentTime to 0, which makes the trigger fire once per enable.
        currentTime = currentTime + Time.deltaTime;

    }

}
