// The example host: plays Unity's part on the engine stand-in. It loads Level1_menu, or the scene
// named as its argument, then reads one command a line until the input ends or "quit".
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.Load(args.Length > 0 ? args[0] : "Level1_menu");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string[] word = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			if (word[0] == "wait" && word.Length > 1) Engine.Run(float.Parse(word[1], CultureInfo.InvariantCulture));
			else if (word[0] == "send" && word.Length > 2) Send(word[1], word[2], word.Length > 3 ? word[3] : null);
			else if (word[0] == "swipe" && word.Length > 1) Swipe(word[1] == "left" ? -1 : 1);
			else if (word[0] == "click" && word.Length > 1) Click(line.Trim().Substring(6));
			else if (word[0] == "show") Show();
			else Console.WriteLine("commands: wait SECONDS | send OBJECT METHOD [VALUE] | swipe left|right | click TEXT | show | quit");
		}
		PlayerPrefs.Save();
	}

	static void Send(string objectName, string method, string value)
	{
		GameObject target = Engine.Find(objectName);
		if (target == null) Console.WriteLine("no object named " + objectName);
		else if (value == null) target.SendMessage(method);
		else if (int.TryParse(value, out int number)) target.SendMessage(method, number);
		else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float real)) target.SendMessage(method, real);
		else target.SendMessage(method, value);
	}

	// Press, drag and release, one frame each.
	public static void Swipe(int direction)
	{
		Input.mousePosition = new Vector3(0, 0);
		Input.held = true;
		Engine.Step();
		Input.mousePosition = new Vector3(direction * 100, 0);
		Engine.Step();
		Input.mousePosition = new Vector3(direction * 200, 0);
		Input.held = false;
		Engine.Step();
	}

	public static void Click(string text)
	{
		GUILayout.pressed = text;
		Engine.Step();
	}

	static void Show()
	{
		Console.WriteLine("time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
		foreach (GameObject root in Engine.Roots) Show(root.transform, "");
		foreach (string drawn in GUILayout.drawn) Console.WriteLine("gui: " + drawn);
	}

	static void Show(Transform t, string indent)
	{
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy) return;
		string line = indent + go.name + " " + t.position;
		if (go.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
		if (go.GetComponent<Image>() is Image image && image.enabled) line += " image " + image.sprite?.name + Tint(image.color);
		if (go.GetComponent<Slider>() is Slider slider) line += " " + slider.value + "/" + slider.maxValue;
		if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) line += (sprite.enabled ? "" : " hidden") + (sprite.flipX ? " flipped" : "") + Tint(sprite.color);
		if (go.GetComponent<MeshRenderer>() is MeshRenderer mesh) line += " texture offset " + mesh.material.mainTextureOffset.y.ToString("F2", CultureInfo.InvariantCulture);
		if (t.eulerAngles.x != 0 || t.eulerAngles.y != 0 || t.eulerAngles.z != 0) line += " rotation " + t.eulerAngles;
		Console.WriteLine(line);
		foreach (Transform child in t) Show(child, indent + "  ");
	}

	static string Tint(Color c) => c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1 ? "" : " " + c;
}
