// Stand-in for the dfGUI UI library, not the library itself: a control holds its sprite name and passes a
// click on to the behaviours of its GameObject.
using UnityEngine;

public class dfControl : MonoBehaviour {

	/// <summary>A mouse press on this control, sent as OnMouseDown(control, args).</summary>
	public void Click() {
		gameObject.Send("OnMouseDown", this, new dfMouseEventArgs());
	}
}

public class dfSprite : dfControl {
	public string SpriteName;
}

public class dfMouseEventArgs {
}
