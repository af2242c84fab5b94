using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class RaceTests
{
	readonly ITestOutputHelper o;
	public RaceTests(ITestOutputHelper o) { this.o = o; }

	[Fact]
	public void Scratch()
	{
		TestSupport.StartHost(2);
		TestSupport.Play("click CloseHelperBtn", "wait 5", "press 900 400");
		for (int i = 0; i < 70; i++)
		{
			TestSupport.Play("wait 1");
			string line = "t" + i + " P " + Fmt(GameObject.FindWithTag("Player"));
			foreach (GameObject go in Engine.SceneObjects().Where(g => g.tag == "NPC" && g.activeInHierarchy))
				line += " | " + go.name.Substring(0, 4) + Fmt(go);
			o.WriteLine(line);
		}
		o.WriteLine(TestSupport.Play("show"));
	}

	static string Fmt(GameObject g) => g == null ? "-" : string.Format("({0:0.0},{1:0.0})", g.transform.position.x, g.transform.position.y);
}
