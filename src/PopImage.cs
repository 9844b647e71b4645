/*
 * Cycles three textures, named from a store scene prefix, through a left and a right UITexture.
 * Init loads the first two, then timed Invokes start each side's Animator and repeat image swaps.
 * Both sides advance one shared index, so they take the three images in turn.
 */
using UnityEngine;

public class PopImage : MonoBehaviour {

	protected Transform mLeftImage;
	protected Transform mRightImage;
	protected Store.StoreType mStoreType;
	/// <summary>
	/// Stays empty for store types other than Spa, Nail and Studio, which gives the names "_1" to
	/// "_3".
	/// </summary>
	protected string mSence = string.Empty;
	protected string[] mImageArray;
	protected int mIndex = 2;

	void Awake()
	{
		mLeftImage = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Left").transform;
		mRightImage = WJUtils.FindGameObjectByNameInAllChildren(this.gameObject, "Right").transform;
		// Near-zero alpha hides both sides until their StartPlay call sets it to 1.
		mLeftImage.GetComponent<UITexture>().alpha = 0.01f;
		mRightImage.GetComponent<UITexture>().alpha = 0.01f;
	}

	public void InitImage(Store.StoreType storeType)
	{
		mStoreType = storeType;
		Init();
	}

	protected void ChangeImage(string imageName, bool Left)
	{
		if (Left)
		{
			mLeftImage.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Entities/Item/Texture/" + imageName);
			mLeftImage.GetComponent<UITexture>().MakePixelPerfect();
		}
		else
		{
			mRightImage.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("Entities/Item/Texture/" + imageName);
			mRightImage.GetComponent<UITexture>().MakePixelPerfect();
		}
	}

	protected void Init()
	{
		mImageArray = new string[3];

		if (mStoreType == Store.StoreType.Spa)
		{
			mSence = "P002";
		}
		else if (mStoreType == Store.StoreType.Nail)
		{
			mSence = "P007";
		}
		else if (mStoreType == Store.StoreType.Studio)
		{
			mSence = "P008";
		}
		mImageArray[0] = mSence + "_1";
		mImageArray[1] = mSence + "_2";
		mImageArray[2] = mSence + "_3";
		ChangeImage(mImageArray[0], true);
		ChangeImage(mImageArray[1], false);

		Invoke("StartPlayLeft", 0.5f);
		// Invoke and InvokeRepeating find methods by name, so renaming them breaks the schedule.
		// The right side starts about 1.97 seconds after the left.
		Invoke("StartPlayRight", 0.5f + 1.9665f);
	}

	protected void StartPlayLeft()
	{
		mLeftImage.GetComponent<UITexture>().alpha = 1f;
		mLeftImage.gameObject.GetComponent<Animator>().SetBool("Start", true);
		InvokeRepeating("ChangeLeft", 0.5f + 3.3f, 3.933f);
	}

	protected void StartPlayRight()
	{
		mRightImage.GetComponent<UITexture>().alpha = 1f;
		mRightImage.gameObject.GetComponent<Animator>().SetBool("Start", true);
		InvokeRepeating("ChangeRight", 0.5f + 3.3f, 3.933f);
	}

	protected void ChangeLeft()
	{
		ChangeImage(mImageArray[mIndex], true);
		// The index is shared with ChangeRight. The left side swaps at 4.3s to "_3", the right at
		// about 6.27s to "_1", then the left at about 8.23s to "_2".
		mIndex = (mIndex + 1) % 3;
	}

	protected void ChangeRight()
	{
		ChangeImage(mImageArray[mIndex], false);
		mIndex = (mIndex + 1) % 3;
	}
}
