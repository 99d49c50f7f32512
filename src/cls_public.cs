/*
 * Holds the leaderboard endpoints, medal sprite names and static helpers that call into the
 * Android activity through JNI. Each helper acts only on Android; elsewhere ExitGame and
 * ShowAdmobFull do nothing and the getters return an empty string.
 */
using UnityEngine;

public class cls_public : MonoBehaviour {

    private string _top_one = "medal_one";
    private string _top_two = "medal_two";
    private string _top_three = "medal_three";
    public static string score_id  = "422";
    /// <summary>
    /// Static initializers run in textual order, so prefix is set before the URLs below are built
    /// from it.
    /// </summary>
    public static string prefix = "http://score.example:8089/sc/"; 
    public static string urlUpScore = prefix + "score.jsp?";
    public static string urlEditName = prefix + "editName.jsp";
    /// <summary>
    /// Ends with the page parameter, so callers append a page number, as the high score screen does
    /// with its current page.
    /// </summary>
    public static string urlTopPlayer = prefix +"GetDC?game_id=" + score_id + "&page=";
    /// <summary>
    /// Ends with the mark parameter, which the caller appends.
    /// </summary>
    public static string urlgetScore = prefix + "getDiem?game_id=" + score_id + "&mark=";
    
    public string Top_three { get { return _top_three; }  set { _top_three = value; }  }
    public string Top_two { get { return _top_two; }  set { _top_two = value; }  }
    public string Top_one { get { return _top_one; }  set { _top_one = value; }  }

    public static void ExitGame() {
        if (Application.platform == RuntimePlatform.Android ) {
            // Gets the running Unity activity and calls its Java method showDialogGame; what
            // happens next is up to the Java side.
            AndroidJavaClass _cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer") ;
            AndroidJavaObject _activity =  _cls.GetStatic<AndroidJavaObject>("currentActivity");
            _activity.Call("showDialogGame") ;
        }
    }
    public static void ShowAdmobFull() {
        if (Application.platform == RuntimePlatform.Android ) {
            print("abc");
            AndroidJavaClass _cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer") ;
            AndroidJavaObject _activity =  _cls.GetStatic<AndroidJavaObject>("currentActivity");
            _activity.Call("showFullAds");
            
        }
    }
    
    public static string getEmail () {
        string _email = string.Empty;
        if (Application.platform == RuntimePlatform.Android ) {
            AndroidJavaClass _cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer") ;
            AndroidJavaObject _activity =  _cls.GetStatic<AndroidJavaObject>("currentActivity");
            _email = _activity.Call<string>("getEmail");
        }
        return _email ;
    }
    public static string getName() {
    	string _name = string.Empty;
        if (Application.platform == RuntimePlatform.Android ) {
            AndroidJavaClass _cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer") ;
            AndroidJavaObject _activity =  _cls.GetStatic<AndroidJavaObject>("currentActivity");
            _name = _activity.Call<string>("getName");
        }
        return _name;
    }
}
