// Stand-in for iTween (outside code that no registry serves): FadeTo with the keys the game passes.
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>The target's images reach the alpha after the time, then oncomplete is sent to oncompletetarget.</summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		Hashtable a = new Hashtable();
		foreach (DictionaryEntry e in args) a[((string)e.Key).ToLowerInvariant()] = e.Value;
		float alpha = System.Convert.ToSingle(a["alpha"]), time = a["time"] == null ? 1 : System.Convert.ToSingle(a["time"]);
		Host.Schedule(time, () =>
		{
			if (!target) return;
			foreach (Image image in Images(target))
				image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
			if (a["oncomplete"] is string message) ((a["oncompletetarget"] as GameObject) ?? target).SendMessage(message);
		}, null);
	}

	static Image[] Images(GameObject target)
	{
		return new[] { target.transform }.Concat(target.transform.children).Select(t => t.GetComponent<Image>()).Where(i => i != null).ToArray();
	}
}
