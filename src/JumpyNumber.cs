/*
 * Makes a label's number count step by step toward ResultValue. Each step moves by JumpyFactor of
 * the remaining gap, at least 1. A clock sound plays on each step.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class JumpyNumber : MonoBehaviour
{
    public int ResultValue = 0;
    public float TickTime = 0.1f;
    public float JumpyFactor = 0.2f;

    public string PrefixStr = string.Empty;
    public string SuffixStr = string.Empty;
    
    protected int mValue = 0;
    protected float mTickDelta = 0f;
    protected UILabel mValueLab = null;

    void Start()
    {
        mValueLab = GetComponent<UILabel>();
        
        // When the values differ, the text is written first by Update on its first step.
        if(ResultValue == mValue)
        {
            mValueLab.text = PrefixStr + mValue.ToString() + SuffixStr;
        }
    }
    
    void Update()
    {    
        mTickDelta += Time.deltaTime;
                
        // Steps at most once per frame; resetting to zero drops any time beyond TickTime.
        if (mTickDelta > TickTime)
        {
            mTickDelta = 0;
            
            if(ResultValue != mValue)
            {
                int deltaValue = (ResultValue - mValue);
                // From 0 to 100 with factor 0.2: steps of 20, then 16 (to 36), and so on; a gap of
                // 3 gives int(0.6) = 0, raised to 1.
                int changValue = Mathf.Max(1, (int)((Mathf.Abs(deltaValue) * JumpyFactor)));
                
                // Restores the sign: a gap of -10 gives a step of -2.
                changValue *= deltaValue/Mathf.Abs(deltaValue);
                
                mValue += changValue;
        
                mValueLab.text = PrefixStr + mValue.ToString() + SuffixStr;
                if(Common.IsPlaySoundEffect ("Common:clock")){
                    Common.PlaySoundEffect ("Common:clock");
                }
            }
        }    
    }
    
    /// <summary>
    /// mValueLab is set in Start, so calling this before Start runs has no label to write to.
    /// </summary>
    public void SetCurValue(int v){
        mValue = v;
        mValueLab.text = PrefixStr + mValue.ToString() + SuffixStr;
    }
}
