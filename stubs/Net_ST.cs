// Stand-in for the connection to the game server, which is not here. Nothing is sent, and it never
// answers a purchase by itself: only a test's own call to Receive delivers the server's message.
public class Net_ST {
	public static Net_ST I = new Net_ST ();
	public bool connected = true;
	MonoBehaviour_Event waiting;

	public bool IsConnect () {
		return connected;
	}

	// Sends the purchase request for an episode; answer waits for the server's reply.
	public void BuyEpisode (int episode, MonoBehaviour_Event answer) {
		waiting = answer;
	}

	// A message from the server reaches the waiting answer.
	public void Receive (MSG_TYPE type, MSG_paser msg) {
		waiting.Event (type, msg);
	}
}
