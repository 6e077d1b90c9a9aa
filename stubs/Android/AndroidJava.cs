// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass): the only class the game
// reaches is com.unity3d.player.UnityPlayer, whose currentActivity is the AndroidActivity stand-in.
namespace UnityEngine {

public class AndroidJavaObject {
	public virtual FieldType GetStatic<FieldType> (string fieldName) { return default(FieldType); }
	public virtual void Call (string methodName, params object[] args) {}
}

public class AndroidJavaClass : AndroidJavaObject {
	readonly string className;

	public AndroidJavaClass (string className) { this.className = className; }

	// Each time the game obtains the activity (once a scene, in AndroidPluginManager.Awake) it starts.
	public override FieldType GetStatic<FieldType> (string fieldName) {
		if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
			return (FieldType)(object)new AndroidActivity();
		return default(FieldType);
	}
}

}
