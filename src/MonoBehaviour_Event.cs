/// <summary>
/// Receives a message from the game server.
/// </summary>
public interface MonoBehaviour_Event {
	void Event (MSG_TYPE _msg_type, MSG_paser _msg);
}

public enum MSG_TYPE { INVEN_ADD }

/// <summary>
/// The body of a message from the game server.
/// </summary>
public class MSG_paser {
}
