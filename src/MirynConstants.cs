using UnityEngine;

public class MirynConstants
{
    public const string ANDROID_BUNDLE_VERSION = "1.2.2";
    public const string IOS_BUNDLE_VERSION = "1.2.2";

    public static string BUNDLE_VERSION
    {
        get
        {
#if UNITY_ANDROID
         return ANDROID_BUNDLE_VERSION;
#elif UNITY_IOS
            return IOS_BUNDLE_VERSION;
#else
            return ANDROID_BUNDLE_VERSION;
#endif
        }
    }

    public static int BUNDLE_VERSION_INT
    {
        get
        {
#if UNITY_ANDROID
            return ANDROID_APP_VERSION_INT;
#elif UNITY_IOS
            return IOS_APP_VERSION_INT;
#else
            return ANDROID_APP_VERSION_INT;
#endif
        }
    }
    
    
    public static int ANDROID_APP_VERSION_INT
    {
        get { return BuildUtil.GetConvertIntAppVersion(ANDROID_BUNDLE_VERSION); }
    }

    public static int IOS_APP_VERSION_INT
    {
        get { return BuildUtil.GetConvertIntAppVersion(IOS_BUNDLE_VERSION); }
    }
        
    
    public const int BUNDLE_CODE = 44;

    public const string TAG_MAIN = "Main";
    public const string TAG_SCENE_CONTROLLER = "SceneController";
    public const string TAG_PLAYER = "Player";
    public const string TAG_FOLLOWER = "Follower";
    public const string TAG_MINI_GAME_PLANT_FIELD = "MiniGamePlantField";
    public const string TAG_WARP_PORTAL = "WarpPortal";
    public const string TAG_NAVGROUND = "NavMeshGround";
    public const string TAG_FADER = "Fader";
    public const string TAG_GHOST = "Ghost";
    
    public const int LAYER_DEFAULT = 0;
    public const int LAYER_PLANT_FIELD = 11;
 
    public static readonly System.TimeSpan defaultTimeoutTimeSpan = System.TimeSpan.FromSeconds(30);
    public const int MAX_FRIEND_POINT = 100;
    public const int MIN_FRIEND_POINT = -100;
    
    public static Color NIGHT_NEON_LIGHT_COLOR = new Color(1, 1, 0.5f);
    public static TimeRange RANGE_OF_DAY_NIGHT = new TimeRange(6, 0, 19, 0);
    
    public const TextureFormat TEXTURE_FORMAT = TextureFormat.DXT1;
    public const string CDN_URL = "https://s3-ap-southeast-1.amazonaws.com/cdn.gamestudio.example/";
    
}
