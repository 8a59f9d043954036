// Stand-in for the NGUI widgets, which need Unity: the members that the scripts call. It draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
	public NGUIText.Alignment alignment;
}

public class UISprite : MonoBehaviour {
	public Color color = new Color (1f, 1f, 1f);
}

public static class NGUIText {
	public enum Alignment { Left, Center }
}

public class EventDelegate {
	public delegate void Callback ();
	Callback callback;

	public EventDelegate (Callback call) {
		callback = call;
	}

	public void Execute () {
		callback ();
	}
}

// Runs its onClick when clicked.
public class UIButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate> ();

	public void OnClick () {
		foreach (EventDelegate callback in onClick.ToArray ()) {
			callback.Execute ();
		}
	}
}

public class UIEventTrigger : UIButton {
}

public class SpringPanel : MonoBehaviour {
}

public class UICenterOnChild : MonoBehaviour {
	public GameObject centeredObject;

	// Once enabled it centers on a child of its own.
	void Update () {
		if (centeredObject == null && transform.childCount > 0) {
			CenterOn (transform.GetChild (0));
		}
	}

	public void CenterOn (Transform target) {
		centeredObject = target.gameObject;
	}
}
