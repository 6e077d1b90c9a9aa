/*
 * Exposes native functions linked into the app itself as methods on a lazily created
 * MonoBehaviour. Each Call method forwards its arguments unchanged to one extern function, and
 * CallIOSIsLoadInterstitial returns the native bool directly. Awake only logs, so no setup step is
 * needed before calls. The static strLog is shared across instances, as in the Android manager.
 */
using UnityEngine;

public class iOSPluginManager : MonoBehaviour 
{
    /// <summary>
    /// "__Internal" binds to symbols compiled into the app binary. Without an EntryPoint, the C#
    /// method name is the native symbol name, so renaming the method breaks the lookup when it is
    /// first called.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void iOSPluginShare(string strMessage, int nCharacter);
    /// <summary>
    /// EntryPoint pins the native symbol name, so the C# name could change without breaking the
    /// binding.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "IOSPluginFaceBook")]
    private static extern void IOSPluginFaceBook(string _picUrl, string _appUrl, string _name, string _caption, string _description);
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void connectGameCenter();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void IOSPluginInApp();
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void IOSPluginBuyCoin(int itemIndex);
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void IOSPluginOpenTapjoyOfferwall();
    
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void IOSPluginReview(string appID);
      
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "IOSPluginLoadInterstitial")]
    private static extern void IOSPluginLoadInterstitial();
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "IOSPluginShowInterstitial")]
    private static extern void IOSPluginShowInterstitial();
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "IOSPluginIsLoadInterstitial")]
    private static extern bool IOSPluginIsLoadInterstitial();
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "IOSPluginRemoveGADBanner")]
    private static extern void IOSPluginRemoveGADBanner();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void IOSPluginRestore();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void IOSPluginSendEMail();

    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void IOSPluginShowMessageBox(int type);
    
    /// <summary>
    /// Assigned only by GetInstance; Awake does not register itself here.
    /// </summary>
    private static iOSPluginManager _instance = null;

    public static string strLog = string.Empty;
    /// <summary>
    /// Creates the holder GameObject on first use and returns the same component afterwards.
    /// </summary>
    public static iOSPluginManager GetInstance()
    {
        if (_instance == null)
        {
            GameObject obj = new GameObject("iOSPluginManager");
            _instance = obj.AddComponent<iOSPluginManager>();
        }

        return _instance;
    }

    void Awake ()
    {
        Debug.Log("IOS Mgr Start !!");
    }

    //iOS Plugins
    public void CalliOSReview(string appID)
    {
        // The app ID string is handed straight to the native review function.
        IOSPluginReview(appID);
    }

    public void CalliOSShare (string strMessage, int nCharacter)         
    { 
        iOSPluginShare (strMessage, nCharacter);   
    } 

    public void CallIOSFaceBook(string _picUrl, string _appUrl, string _name, string _caption, string _description)     
    {
    } 

    public void CallIOSLoadInterstitial()
    {
        IOSPluginLoadInterstitial();   
    }

    public void CallIOSSInterstitial()
    {
        IOSPluginShowInterstitial();
    }

    public bool CallIOSIsLoadInterstitial()
    {
        // Returns the native answer on every call; nothing is cached on the managed side.
        return IOSPluginIsLoadInterstitial();
    }

    public void CallRemoveGADBanner()
    {
        Debug.Log("Unity CallRemoveGADBanner");
        IOSPluginRemoveGADBanner();
    }
    
    public void CallIOSInApp()           
    { 
        IOSPluginInApp();  
    } 
    
    public void CallIOSBuyCoin(int itemIndex)           
    { 
        // The index goes through as a plain int, whereas the Android purchase call takes an enum
        // item ID.
        IOSPluginBuyCoin(itemIndex);  
    } 
    
    public void CallIOSOpenTapjoyOfferwall()
    {
        IOSPluginOpenTapjoyOfferwall();
    }

    public void CallIOSRestore()
    { 
        IOSPluginRestore(); 
    } 

    public void CallIOSSendEMail()
    {
        IOSPluginSendEMail();
    }

    public void CallIOSShowMessageBox(int type)
    {
        // The message type crosses as a raw int, while the Android message box converts its enum
        // to a decimal string.
        IOSPluginShowMessageBox(type);
    }

    // iOS Log
    public void SetLog(string _strLog)
    { 
        // The previous strLog is logged, since the new value is stored only afterwards.
        Debug.Log("Set UnityLog : " + strLog);
        strLog = _strLog;
    }
}
