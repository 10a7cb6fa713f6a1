// Stand-in for the Daikon Forge GUI (the df… controls): a small working replacement. Controls are
// scripts on GameObjects; a click or a new bar value is sent, by name, to the scripts that handle it.
using UnityEngine;

public class dfMouseEventArgs
{
}

public class dfControl : MonoBehaviour
{
	public bool IsVisible = true;
	public bool IsInteractive = true;
	public int ZOrder;

	// It can be seen when it and every control above it are visible, on an active object.
	public bool shown
	{
		get
		{
			for (var t = transform; t != null; t = t.parent)
				if (t.GetComponent<dfControl>() != null && !t.GetComponent<dfControl>().IsVisible)
					return false;
			return gameObject.activeInHierarchy;
		}
	}

	// Sends OnClick to the scripts on this control's object and on each object above it.
	public void Click()
	{
		if (!shown || !IsInteractive)
			return;
		var args = new dfMouseEventArgs();
		for (var t = transform; t != null; t = t.parent)
			Engine.send(t.gameObject, "OnClick", this, args);
	}
}

public class dfPanel : dfControl
{
}

public class dfButton : dfControl
{
	public string BackgroundSprite;
}

public class dfLabel : dfControl
{
	public string Text;
}

public class dfProgressBar : dfControl
{
	float current;

	// A change is sent as OnValueChanged to the scripts on the bar's object.
	public float Value
	{
		get { return current; }
		set
		{
			if (current == value)
				return;
			current = value;
			Engine.send(gameObject, "OnValueChanged", this, value);
		}
	}
}
