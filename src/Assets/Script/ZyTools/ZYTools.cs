/*
 * Unity component that forwards game requests to a static Java class through AndroidJavaClass and
 * relays string-based replies to optional delegate fields. Every public method returns early in
 * the editor, so nothing native runs there and query methods return fixed defaults. Init,
 * RateWithTip and RateWithUrl pass this GameObject's name to the Java side. The private handlers
 * take the shape of messages delivered to a named GameObject, and each one forwards to its
 * matching delegate only if that delegate has been assigned.
 */
using UnityEngine;

public class ZYTools : MonoBehaviour {

	public delegate void CheckSecondReviewStatusCallback(bool isReviewStatus);

    private event CheckSecondReviewStatusCallback kCheckSecondReviewStatusCallback;

	public delegate void GetParamBackEvent(string msg);

	/// <summary>
	/// These are public fields, not events, so assigning one replaces any earlier handler, and
	/// leaving one null drops that reply silently.
	/// </summary>
	public GetParamBackEvent kOnGetParamBack;

	public delegate void GetParamErrorEvent(string errorMsg);

	public GetParamErrorEvent kOnGetParamError;

	public delegate void GetAdGiftEvent(string msg);

	public GetAdGiftEvent kOnGetAdGift;

	public delegate void RateBlockEvent();

    public RateBlockEvent kOnRateBlock;

    public RateBlockEvent kOnRateTipOkBlock;

    public RateBlockEvent kOnRateTipCancelBlock;

	public delegate void BigPicCloseEvent();

	public BigPicCloseEvent kOnBigPicClose;

	public delegate void BigPicOpenEvent();

	public BigPicOpenEvent kOnBigPicOpen;

	/// <summary>
	/// The null check lets a reply arrive before any handler is set without throwing.
	/// </summary>
	void GetParamBack(string msg){

		if(kOnGetParamBack != null){
			kOnGetParamBack(msg);
		}
	}

	void GetParamError(string errorMsg){

		if(kOnGetParamError != null){
			kOnGetParamError(errorMsg);
		}
	}

	void GetAdGift(string msg){

		if(kOnGetAdGift != null){
			kOnGetAdGift(msg);
		}
	}

    void RateBlock(){

        if(kOnRateBlock != null){
            kOnRateBlock();
        }
    }

    void RateTipOkBlock(){

        if(kOnRateTipOkBlock != null){
            kOnRateTipOkBlock ();
        }
    }

    void RateTipCancelBlock(){

        if(kOnRateTipCancelBlock != null){
            kOnRateTipCancelBlock ();
        }
    }

    void BigPicOpen(){

        if(kOnBigPicOpen != null){
            kOnBigPicOpen();
        }
    }

	void BigPicClose(){

        if(kOnBigPicClose != null){
            kOnBigPicClose();
        }
	}

    /// <summary>
    /// bool.Parse runs before the null check, so any string other than true or false (in any letter
    /// case) throws FormatException even with no subscriber.
    /// </summary>
    void OnSecondReviewCallback(string isReviewStatusStr){

        bool isReviewStatus = bool.Parse (isReviewStatusStr);

        if (kCheckSecondReviewStatusCallback != null) {
            kCheckSecondReviewStatusCallback (isReviewStatus);
        }
    }

	public void ReviewPort(){

        if (Application.isEditor)
            return;
	}

	/// <summary>
	/// The GameObject name comes first, ahead of zykey and zyChannel, giving the Java side a reply
	/// target.
	/// </summary>
	public void Init(string zykey,string zyChannel,string appId){

        if (Application.isEditor)
            return;

        // Each method builds its own handle to the same Java class instead of sharing a field.
        AndroidJavaClass obj = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");

        obj.CallStatic("Init",this.name,zykey,zyChannel);
	}

	public void InitAdsdk(){

        if (Application.isEditor)
            return;

        AndroidJavaClass obj = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");

        obj.CallStatic("InitAdSdk");
	}

	/// <summary>
	/// In the editor the result is string.Empty, so callers must treat an empty value as having no
	/// setting.
	/// </summary>
	public string GetParamOf(string key){

        if (Application.isEditor)
            return string.Empty;

        AndroidJavaClass obj = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");

        string value = obj.CallStatic<string>("GetParamOf",key);

        return value;
	}

    /// <summary>
    /// Returns false in the editor, so rating paths guarded by this never run there.
    /// </summary>
    public bool IsCanRate(){

        if (Application.isEditor)
        {
            return false;
        }
        
        AndroidJavaClass obj = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        
        bool isCanRate = obj.CallStatic<bool>("IsCanRate");
        
        return isCanRate;
    }

    public void RateWithTip(string title,string message,string yesButton,string noButton,string rateSuccessMessage){

        if (Application.isEditor)
        {
            return;
        }
        
        AndroidJavaClass obj = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
        
        // A fixed store package name sits between the button labels and the success message, so
        // every caller targets the same store.
        obj.CallStatic ("RateWithTip", this.name, title, message, yesButton, noButton, "com.bbk.appstore", rateSuccessMessage);
    }

    public void RateWithUrl(string rateSuccessMessage){
        
        if (Application.isEditor)
        {
            return;
        }
        
        AndroidJavaClass obj = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        
        obj.CallStatic("RateWithUrl",this.name,rateSuccessMessage);
    }

    public void ShowAdCircle()
    {
        if (Application.isEditor)
        {
            return;
        }
        
        AndroidJavaClass obj = new AndroidJavaClass ("com.zongyi.zysdk.unity.ZYSDKU3D");
        
        // The three float arguments are fixed here, and callers cannot change them.
        obj.CallStatic ("ShowAdCircle", 0.8f, 0.85f, 1.0f);
    }

    public void HideAdCircle()
    {
        if (Application.isEditor)
        {
            return;
        }
        
        AndroidJavaClass obj = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        
        obj.CallStatic("HideAdCircle");
    }

    public void ShowAdTriangle(){
        
        if (Application.isEditor) {
			return;
        }
        
        AndroidJavaClass obj = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        
        obj.CallStatic("ShowAdTriangle",1f);
    }

    public void HideAdTriangle(){
        
        if (Application.isEditor) {
			return;
        }
        
        AndroidJavaClass obj = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
        
        obj.CallStatic("HideAdTriangle");
    }

	public void ShowBigPic(){

        if (Application.isEditor) {
			return;
        }

        AndroidJavaClass obj = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");

        obj.CallStatic("ShowBigPic");

	}

	/// <summary>
	/// Unity calls this on focus changes; only regaining focus notifies Java, and losing focus
	/// sends nothing.
	/// </summary>
	void OnApplicationFocus(bool focus){

        if (Application.isEditor) {
			return;
        }

		if (focus) {

			AndroidJavaClass obj = new AndroidJavaClass("com.zongyi.zysdk.unity.ZYSDKU3D");
			
			obj.CallStatic("OnResume");
		}
	}

	/// <summary>
	/// Both branches call the callback immediately with false. The callback is never added to
	/// kCheckSecondReviewStatusCallback, so a later OnSecondReviewCallback does not reach it.
	/// </summary>
	public void CheckSecondReviewStatus(ZYTools.CheckSecondReviewStatusCallback callback){

        if (Application.isEditor) {

            if (callback != null) {
                callback (false);
            }

            return;
        }

        if (callback != null) {
            callback (false);
        }
	}

}
